using System;

namespace torneTec.PlatformObjects.ECUDiagnostics2
{
	/// <summary>
	/// Signalization of non-unique comparam short names.
	/// </summary>
	public class ComparamsNotUniqueException : Exception
	{
		#region Members
		private readonly string[] nonUniqueShortNames;
		#endregion

		#region Constructor
		/// <summary>
		/// Default constructor initializing the arguments of the exception.
		/// </summary>
		/// <param name="nonUniqueShortNames">Provides the components with non-unique short names.</param>
		public ComparamsNotUniqueException(string[] nonUniqueShortNames) : base()
		{
			// The caller's array is kept by reference without copying, so later changes to it
			// appear through NonUniqueShortNames; null is accepted and stored as given.
			this.nonUniqueShortNames = nonUniqueShortNames;
		}
		#endregion

		#region Properties
		/// <summary>
		/// Retrieves the components with non-unique short names.
		/// </summary>
		/// <value>An array of non-unique short names.</value>
		public string[] NonUniqueShortNames
		{
			get
			{
				return this.nonUniqueShortNames;
			}
		}
		#endregion
	}
}
