using torneTec.PlatformObjects.ECUDiagnostics2.ObjectAccess;

namespace torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses;

/// <summary>
/// Parameterized service.
/// </summary>
public class AParametrizedService : ANamedObject
{
    #region Member variables

    /// <summary>
    /// The parametrized service selector.
    /// </summary>
    private IParameterizedServiceSelector parameterizedServiceSelector;

    /// <summary>
    /// Indicates whether the specified service was selected.
    /// </summary>
    private bool selected;

    /// <summary>
    /// The unique name.
    /// </summary>
    private string uniqueName;

    /// <summary>
    /// This is kept separately from the names so that DisplayName ignores the global short/long
    /// name setting.
    /// </summary>
    private string displayName;
    #endregion

    #region Construction and initialization

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="shortName">The short name.</param>
    /// <param name="longName">The long name.</param>
    /// <param name="uniqueName">The unique name.</param>
    /// <param name="description">The description.</param>
    /// <param name="displayName">Name would be shown in UI.</param>
    /// <param name="selected">True if selected.</param>
    protected AParametrizedService(string shortName, string longName, string uniqueName, string description, string displayName, bool selected)
        : base(shortName, longName, description)
    {
        // Construction uses the same update path as later refreshes from the collection, so both
        // set the same fields.
        UpdateValues(shortName, longName, uniqueName, description, displayName, selected);
        this.displayName = displayName;
    }

    #endregion

    #region Public properties

    /// <summary>
    /// Is True when the ParametrizedService is selected.
    /// </summary>
    public bool IsSelected
    {
        get
        {
            IsValid();
            using (new DiagDeviceExtensionInnerCall())
            {
                return selected;
            }
        }
        set
        {
            IsValid();
            using (new DiagDeviceExtensionInnerCall())
            {
                selected = value;
            }
        }
    }

    /// <summary>
    /// The unique identifier (unique name ).
    /// </summary>
    public override string UniqueIdentifier
    {
        get
        {
            IsValid();
            using (new DiagDeviceExtensionInnerCall())
            {
                return uniqueName;
            }
        }
    }

    /// <summary>
    /// Gets the name shown in the user interface.
    /// </summary>
    public override string DisplayName
    {
        get
        {
            IsValid();
            using (new DiagDeviceExtensionInnerCall())
            {
                // The overridden getter returns this stored name, so ToString shows it too.
                return displayName;
            }
        }
    }

    /// <summary>
    /// Sets or returns the uniqeName of the parameterized service.
    /// </summary>
    public string UniqueName
    {
        get
        {
            IsValid();
            using (new DiagDeviceExtensionInnerCall())
            {
                return uniqueName;
            }
        }
    }
    #endregion

    #region Public methods

    /// <summary>
    /// Selects the parameterized service in the device when it is not already selected.
    /// </summary>
    public void Select()
    {
        // The selector is asked only when the flag is not already set.
        // SetParametrizedServiceSelector must have been called first, or this call fails on a null
        // selector.
        if (!IsSelected)
        {
            parameterizedServiceSelector.SelectParametrizedService(UniqueName);
        }
        // Set directly, without IsValid. If the selector throws, this line is not reached and the
        // flag stays unchanged.
        selected = true;
    }
    #endregion

    #region Internal methods

    /// <summary>
    /// Sets the parent.
    /// </summary>
    /// <param name="parent">The parent.</param>
    public void SetParametrizedServiceSelector(IParameterizedServiceSelector parent)
    {
        // The owning collection calls this for every item it adds, so Select can delegate back to
        // it.
        parameterizedServiceSelector = parent;
    }

    /// <summary>
    /// Updates all values.
    /// </summary>
    /// <param name="shortName">The short name.</param>
    /// <param name="longName">The long name.</param>
    /// <param name="uniqueName">The unique name.</param>
    /// <param name="description">The description.</param>
    /// <param name="selected">True if selected.</param>
    /// <param name="displayName">Name to show in UI.</param>
    public void UpdateValues(string shortName, string longName, string uniqueName, string description, string displayName, bool selected)
    {
        // The base update handles only the three names. The fields specific to this class are set
        // afterwards.
        UpdateValues(shortName, longName, description);
        this.uniqueName = uniqueName;
        this.selected = selected;
        this.displayName = displayName;
    }
    #endregion
}
