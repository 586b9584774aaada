using System;
using System.ComponentModel;
using torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib;
using torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess;
using torneTec.PlatformObjects.ECUDiagnostics2.ObjectAccess;

namespace torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses;

/// <summary>
/// Represents the base class for a unique named diagnostic communication object.
/// </summary>
public abstract class ANamedObject : AUniqueIdentifiableObject
{
    #region Member variables

    /// <summary>
    /// The description.
    /// </summary>
    protected string description = string.Empty;

    /// <summary>
    /// The long name.
    /// </summary>
    protected string longName = string.Empty;

    /// <summary>
    /// The short name.
    /// </summary>
    protected string shortName = string.Empty;

    #endregion

    #region Construction and initialization

    /// <summary>
    /// Initializes a new instance of the <see cref="ANamedObject"/> class.
    /// </summary>
    /// <param name="newShortName">The short name.</param>
    /// <param name="newLongName">The long name.</param>
    /// <param name="newDescription">The description.</param>
    protected ANamedObject(string newShortName, string newLongName, string newDescription)
    {
        // Values are stored without null checks. A null description makes DisplayDescription
        // throw, because the conversion starts with Trim.
        shortName = newShortName;
        longName = newLongName;
        description = newDescription;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ANamedObject"/> class.
    /// </summary>
    protected ANamedObject()
    {
        shortName = string.Empty;
        longName = string.Empty;
        description = string.Empty;
    }

    #endregion

    #region Convenience constants

    /// <summary>
    /// A new line.
    /// </summary>
    private static readonly string newLine = Environment.NewLine;

    /// <summary>
    /// Two new lines.
    /// </summary>
    private static readonly string twoNewLines = newLine + newLine;

    #endregion

    #region Public properties

    /// <summary>
    /// Gets the description.
    /// </summary>
    /// <value>The description.</value>
    [Browsable(false)]
    public string Description
    {
        get
        {
            // Every getter calls IsValid first and then reads inside a
            // DiagDeviceExtensionInnerCall scope. The using block disposes that scope once the
            // value has been read, so new getters should follow the same order.
            IsValid();
            using (new DiagDeviceExtensionInnerCall())
            {
                return description;
            }
        }
    }

    /// <summary>
    /// Gets the formatted description for display in the user interface.
    /// </summary>
    /// <value>The display description.</value>
    [Browsable(false)]
    public string DisplayDescription => ConvertHTMLDescription(description);

    /// <summary>
    /// Gets the name for display.
    /// </summary>
    /// <value>The display name.</value>
    [Browsable(false)]
    public virtual string DisplayName
    {
        get
        {
            IsValid();
            using (new DiagDeviceExtensionInnerCall())
            {
                // The choice follows the global StaticDisplayDefaultsHelper setting. Any value
                // other than ShortName falls back to the long name. Subclasses can override this,
                // as AParametrizedService does.
                return (StaticDisplayDefaultsHelper.DisplayNameType == DisplayNameFlags.ShortName) ? ShortName : LongName;
            }
        }
    }

    /// <summary>
    /// Gets the name (does not change from short name to long name and vice versa).
    /// </summary>
    /// <value>The name.</value>
    [Browsable(false)]
    public string LongName
    {
        get
        {
            IsValid();
            using (new DiagDeviceExtensionInnerCall())
            {
                return longName;
            }
        }
    }

    /// <summary>
    /// Gets the short name (the long name is changed to the short name and vice versa).
    /// </summary>
    /// <value>The short name.</value>
    [Browsable(false)]
    public string ShortName
    {
        get
        {
            IsValid();
            using (new DiagDeviceExtensionInnerCall())
            {
                return shortName;
            }
        }
    }
    #endregion

    #region Public methods

    /// <summary>
    /// Returns a <see cref="string"/> that represents the current <see cref="Object"/>.
    /// </summary>
    /// <returns>A <see cref="string"/> that represents the current <see cref="Object"/>.</returns>
    public override string ToString()
    {
        // Goes through DisplayName, so the text follows the global short/long setting and any
        // override, and it also runs the IsValid check.
        return DisplayName;
    }

    #endregion

    #region Internal methods

    /// <summary>
    /// Updates all values.
    /// </summary>
    /// <param name="shortName">The short name.</param>
    /// <param name="longName">The long name.</param>
    /// <param name="description">The description.</param>
    public void UpdateValues(string shortName, string longName, string description)
    {
        // Assigns the fields directly without calling IsValid. Callers can therefore refresh an
        // object without passing the check the getters perform.
        this.description = description;
        this.longName = longName;
        this.shortName = shortName;
    }
    #endregion

    #region HTML conversion

    /// <summary>
    /// Converts a HTML description into a part of a tooltip description.
    /// </summary>
    /// <param name="description">The description.</param>
    /// <returns>The converted description.</returns>
    private static string ConvertHTMLDescription(string description) =>
        description.Trim().Replace("<br />", newLine).Replace("<br/>", newLine).Replace("<br>", newLine)
                   .Replace("<p>", string.Empty).Replace("</p>", twoNewLines).Replace("<i>", string.Empty)
                   .Replace("<b>", string.Empty).Replace("<u>", string.Empty).Replace("<sub>", string.Empty)
                   .Replace("<sup>", string.Empty).Replace("</i>", string.Empty).Replace("</b>", string.Empty)
                   .Replace("</u>", string.Empty).Replace("</sub>", string.Empty).Replace("</sup>", string.Empty)
                   .Replace("<ul>", twoNewLines).Replace("</ul>", twoNewLines).Replace("<ol>", twoNewLines)
                   .Replace("</ol>", twoNewLines).Replace("<li>", "- ").Replace("</li>", newLine)
                   .Replace("&quot;", "\"").Replace("&auml;", "ä").Replace("&Auml;", "Ä").Replace("&ouml;", "ö")
                   .Replace("&Ouml;", "Ö").Replace("&uuml;", "ü").Replace("&Uuml;", "Ü").Replace("&szlig;", "ß");
    #endregion
}
