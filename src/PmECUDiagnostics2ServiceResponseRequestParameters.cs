/*
 * Holds the request parameters of an ECU diagnostics service response as a collection built on
 * ADuplicatedNamedItemCollection, and exposes it to COM. The explicit interface members for Count,
 * Contains, GetEnumerator and Item use the same thread check as the response parameter. When
 * invocation is required, they wrap themselves in a delegate for m_STAInvoker.Call; otherwise they
 * call the base collection inside an AutomationFlag scope. The constructor turns on sorting, and
 * UniqueObjectCompare supplies the order: byte position, then bit position, then Path.
 */
using System;
using System.Collections.Generic;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses;
using torneTec.Common.Automation;
using static torneTec.Common.Automation.STAInvoker;

namespace torneTec.PlatformObjects.ECUDiagnostics2 
{
	/// <summary>Implements the torneTec.PlatformManagement.Automation.IPmECUDiagnostics2ServiceResponseRequestParameters interface</summary>
	[System.Runtime.InteropServices.ComVisible(true)]
	[System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
	[System.Runtime.InteropServices.ComDefaultInterface(typeof(IPmECUDiagnostics2ServiceResponseRequestParameters))]
	[System.Runtime.InteropServices.Guid("78BC0228-EB1A-4824-99E4-C492896F6483")]
	public class PmECUDiagnostics2ServiceResponseRequestParameters : ADuplicatedNamedItemCollection<PmECUDiagnostics2ServiceResponseRequestParameter>, IPmECUDiagnostics2ServiceResponseRequestParameters
	{
		#region interface IPmECUDiagnostics2ServiceResponseRequestParameters
		
		/// <summary>Implements the torneTec.PlatformManagement.Automation.IPmECUDiagnostics2ServiceResponseRequestParameters.Count property</summary>
		int IPmECUDiagnostics2ServiceResponseRequestParameters.Count
		{
			get
			{
				if (this.m_STAInvoker.InvokeRequired)
				{
					STACallWrapper<int> callWrapperDelegate =
						(STACallWrapper<int>)(Delegate.CreateDelegate(typeof(STACallWrapper<int>),
																		this,
																		"torneTec.PlatformManagement.Automation.IPmECUDiagnostics2ServiceResponseRequestParameters.get_Count"));
					return this.m_STAInvoker.Call(callWrapperDelegate);
				}
				else
				{
					using (AutomationFlag af = new AutomationFlag(true))
					return this.Count;
				}
			}
		}

		/// <summary>Implements the torneTec.PlatformManagement.Automation.IPmECUDiagnostics2ServiceResponseRequestParameters.Contains method</summary>
		bool IPmECUDiagnostics2ServiceResponseRequestParameters.Contains(object Item)
		{
			// STACallWrapper<bool, object> lists the result type first and the argument type
			// second. The Item argument is handed to Call together with the delegate, so it
			// reaches Contains unchanged.
			if (this.m_STAInvoker.InvokeRequired)
			{
				STACallWrapper<bool, object> callWrapperDelegate =
					(STACallWrapper<bool, object>)(Delegate.CreateDelegate(typeof(STACallWrapper<bool, object>),
																			this,
																			"torneTec.PlatformManagement.Automation.IPmECUDiagnostics2ServiceResponseRequestParameters.Contains"));
				return this.m_STAInvoker.Call(callWrapperDelegate, Item);
			}
			else
			{
				// Inside the class, this.Contains resolves to the base collection's method, not to
				// this explicit one, so the call does not recurse.
				using (AutomationFlag af = new AutomationFlag(true))
				return this.Contains(Item);
			}
		}

		/// <summary>Implements the torneTec.PlatformManagement.Automation.IPmECUDiagnostics2ServiceResponseRequestParameters.GetEnumerator method</summary>
		/// <returns>torneTec.PlatformManagement.Automation.IPmECUDiagnostics2ServiceResponseRequestParameters.GetEnumerator method</returns>
		System.Collections.IEnumerator IPmECUDiagnostics2ServiceResponseRequestParameters.GetEnumerator()
		{
			if (this.m_STAInvoker.InvokeRequired)
			{
				STACallWrapper<System.Collections.IEnumerator> callWrapperDelegate =
					(STACallWrapper<System.Collections.IEnumerator>)(Delegate.CreateDelegate(typeof(STACallWrapper<System.Collections.IEnumerator>),
																								this,
																								"torneTec.PlatformManagement.Automation.IPmECUDiagnostics2ServiceResponseRequestParameters.GetEnumerator"));
				return this.m_STAInvoker.Call(callWrapperDelegate);
			}
			else
			{
				// Returns the base collection's non-generic enumerator through the interface.
				using (AutomationFlag af = new AutomationFlag(true))
				return this.GetEnumerator();
			}
		}

		/// <summary>Implements the torneTec.PlatformManagement.Automation.IPmECUDiagnostics2ServiceResponseRequestParameters.Item method</summary>
		IPmECUDiagnostics2ServiceResponseRequestParameter IPmECUDiagnostics2ServiceResponseRequestParameters.Item(object Index)
		{
			if (this.m_STAInvoker.InvokeRequired)
			{
				STACallWrapper<IPmECUDiagnostics2ServiceResponseRequestParameter, object> callWrapperDelegate =
					(STACallWrapper<IPmECUDiagnostics2ServiceResponseRequestParameter, object>)(Delegate.CreateDelegate(typeof(STACallWrapper<IPmECUDiagnostics2ServiceResponseRequestParameter, object>),
																															this,
																															"torneTec.PlatformManagement.Automation.IPmECUDiagnostics2ServiceResponseRequestParameters.Item"));
				return this.m_STAInvoker.Call(callWrapperDelegate, Index);
			}
			else
			{
				// Index is typed object and passed untouched to the base Item method, which
				// decides how it is interpreted. The result is returned through the
				// IPmECUDiagnostics2ServiceResponseRequestParameter interface.
				using (AutomationFlag af = new AutomationFlag(true))
				return this.Item(Index);
			}
		}

		#endregion

		/// <summary>Automation STA invoker</summary>
		private STAInvoker m_STAInvoker = new STAInvoker();

		/// <summary>
		/// Constructor
		/// </summary>
		public PmECUDiagnostics2ServiceResponseRequestParameters()
			: base()
		{
			// Enables ordering in the base collection; the UniqueObjectCompare override below
			// supplies the comparison.
			base.SortItems = true;
		}

		/// <summary>
		/// Unique ObjectCompare operation
		/// </summary>
		/// <param name="x">x</param>
		/// <param name="y">y</param>
		/// <returns></returns>
		protected override int UniqueObjectCompare( PmECUDiagnostics2ServiceResponseRequestParameter x, PmECUDiagnostics2ServiceResponseRequestParameter y )
		{
			// Orders by BytePosition, then BitPosition, then Path. For example, x at byte 2 bit 3
			// and y at byte 2 bit 5 gives -1. Zero comes back only when byte, bit and Path all
			// match; string.Compare is culture-sensitive and places a null Path before any string.
			if( x.BytePosition == y.BytePosition )
			{
				if( x.BitPosition == y.BitPosition )
				{
					return string.Compare( x.Path, y.Path );
				}
				if( x.BitPosition > y.BitPosition )
				{
					return 1;
				}
				return -1;
			}
			// When the byte positions differ, they decide the result alone, and neither bit
			// position nor Path is compared; byte 4 against byte 2 gives 1.
			if( x.BytePosition > y.BytePosition )
			{
				return 1;
			}
			return -1;
		}
	}
}
