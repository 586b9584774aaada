namespace torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses
{
    using torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib;
    using torneTec.PlatformManagement.PlatformObjects;

    /// <summary>
    /// Base class for a collection of named objects.
    /// </summary>
    /// <typeparam name="T">Any type that is derived by <see cref="ANamedObject"/>.</typeparam>
    public abstract class ANamedCollection<T> : AUniqueIdentifiableObjectCollection<T>
        where T : ANamedObject
    {
        /// <summary>
        /// Implementation of <see cref="AUniqueIdentifiableObjectCollection{T}.UpdateCollectionItem(T, T)"/>.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="target">The target.</param>
        protected override void UpdateCollectionItem(T source, T target)
        {
            // Copies only the three names onto the existing target instance, so any other state of
            // the target item is left unchanged.
            target.UpdateValues(source.ShortName, source.LongName, source.Description);
        }
    }
}
