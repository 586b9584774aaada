using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;

namespace torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses
{
    /// <summary>
    /// Base for items kept in AUniqueIdentifiableObjectCollection, which matches items by
    /// UniqueIdentifier. AddUniqueSuffix does nothing here, so unless a subclass overrides it,
    /// duplicate identifiers stay identical.
    /// </summary>
    [SuppressMessage("ExportedDataStructure", "FxCop1000: DoNotNameExportedMembersWithIntegers", Justification = "Data structures are designated for external usage, therefore automation names are specified.")]
    [SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1126:PrefixCallsCorrectly", Justification = "false positive")]
    public abstract class AUniqueIdentifiableObject : AECUDiagnostics2Object
    {

        #region Methods and Properties

        /// <summary>
        /// Gets a unique identifier, so that the underlying object within
        /// a collection object can be identified.
        /// </summary>
        [Browsable(false)]
        public abstract string UniqueIdentifier { get; }

        /// <summary>
        /// Adds the suffix to the unique name in case different objects have
        /// the identical unique name.
        /// Overwrite this method to make use of the suffix.
        /// </summary>
        /// <param name="suffix">
        /// The string to be added.
        /// </param>
        public virtual void AddUniqueSuffix(string suffix)
        {
        }
        #endregion
    }
}
