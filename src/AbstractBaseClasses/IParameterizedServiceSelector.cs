namespace torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses
{
    /// <summary>
    /// Selects one parametrized service of a collection.
    /// </summary>
    public interface IParameterizedServiceSelector
    {
        /// <summary>Selects the parametrized service with the given unique name.</summary>
        /// <param name="uniqueName">The unique name of the service.</param>
        void SelectParametrizedService(string uniqueName);
    }
}
