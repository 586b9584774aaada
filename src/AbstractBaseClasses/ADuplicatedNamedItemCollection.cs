namespace torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses
{
    using PlatformManagement.PlatformObjects;
    using System;

    /// <summary>
    /// Abstract base class for named collection with short names that could be duplicated.
    /// </summary>
    /// <typeparam name="T">Any Type that is derived by <see cref="ANamedObject"/>.</typeparam>
    /// <seealso cref="ANamedCollection{T}" />
    public abstract class ADuplicatedNamedItemCollection<T> : ANamedCollection<T> where T : ANamedObject
    {
        /// <summary>
        /// Gets a value indicating whether the <see cref="ADuplicatedNamedItemCollection{T}"/> is unique identifiable.
        /// </summary>
        /// <value>The unique identifiable flag.</value>
        /// <remarks>
        /// Enable identifying the object over <see cref="ANamedObject.UniqueIdentifier"/> and <see cref="ANamedCollection{T}.Item(System.Object)"/>.
        /// </remarks>
        protected override bool IsUniqueIdentifiable
        {
            get
            {
                // Always true for every derived collection; according to the remarks, this enables
                // lookup by UniqueIdentifier instead of by short name.
                return true;
            }
        }
    }
}
