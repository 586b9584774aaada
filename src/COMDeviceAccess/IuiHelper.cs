namespace torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess
{
    /// <summary>
    /// State of the user interface of the platform.
    /// </summary>
    public interface IuiHelper
    {
        /// <summary>Gets or sets a value indicating whether the property grid is opened in a wizard page.</summary>
        bool PropertyGridOpenedInWizardPage { get; set; }
    }
}
