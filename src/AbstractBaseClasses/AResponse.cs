using System;
using torneTec.PlatformManagement.Automation;

namespace torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses;

/// <summary>
/// Represents the base of a diagnostic communication response.
/// </summary>
public abstract class AResponse : AUniqueIdentifiableObject
{
    #region Member variables

    /// <summary>
    /// The error information.
    /// </summary>
    protected PmECUDiagnostics2ErrorInformation errorInformation;

    /// <summary>
    /// The response time stamp.
    /// </summary>
    protected DateTime responseTimeStamp;

    /// <summary>
    /// The response type.
    /// </summary>
    protected ECUDiagnosticsResponseType responseType;

    /// <summary>
    /// The unique name.
    /// </summary>
    protected string uniqueName;

    #endregion

    #region Construction and initialization

    /// <summary>
    /// Initializes a new instance of the <see cref="AResponse"/> class.
    /// </summary>
    protected AResponse()
    {
        // The timestamp and response type keep their type defaults here.
        errorInformation = null;
        uniqueName = string.Empty;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="AResponse"/> class.
    /// </summary>
    /// <param name="responseTimeStamp">The response time stamp.</param>
    /// <param name="responseType">The response type.</param>
    /// <param name="errorInformation">The error information.</param>
    protected AResponse(DateTime responseTimeStamp, ECUDiagnosticsResponseType responseType, PmECUDiagnostics2ErrorInformation errorInformation)
    {
        this.responseTimeStamp = responseTimeStamp;
        this.responseType = responseType;
        this.errorInformation = errorInformation;
        // Default DateTime.ToString depends on the current culture and drops milliseconds.
        // Responses at 10:00:00.100 and 10:00:00.900 therefore get the same name until
        // AddUniqueSuffix separates them.
        uniqueName = responseTimeStamp.ToString();
    }
    #endregion

    #region Public properties

    /// <summary>
    /// Gets or sets the error information.
    /// </summary>
    /// <value>The error information.</value>
    public PmECUDiagnostics2ErrorInformation ErrorInformation
    {
        get => errorInformation;
        set => errorInformation = value;
    }

    /// <summary>
    /// Gets the response time stamp.
    /// </summary>
    /// <value>The response time stamp.</value>
    public DateTime ResponseTimeStamp => responseTimeStamp;

    /// <summary>
    /// Gets or sets the type.
    /// </summary>
    /// <value>The type.</value>
    public ECUDiagnosticsResponseType ResponseType
    {
        get => responseType;
        set => responseType = value;
    }

    /// <summary>
    /// Gets the underlying uid.
    /// </summary>
    /// <value>The uid.</value>
    public override string UniqueIdentifier => uniqueName;

    #endregion

    #region Object overrides

    /// <summary>
    /// Adds the specified suffix to the unique identifier.
    /// </summary>
    /// <param name="suffix">The suffix.</param>
    public override void AddUniqueSuffix(string suffix)
    {
        // Only the identifier changes; ResponseTimeStamp keeps its original value.
        uniqueName += suffix;
    }

    /// <summary>
    /// Adds the error information.
    /// </summary>
    /// <param name="errorMessage">The message.</param>
    protected void AddErrorInformation(string errorMessage)
    {
        // The existing object is reused and only its text is replaced. Anyone holding a reference
        // to it sees the new message.
        if (errorInformation != null)
        {
            errorInformation.ErrorText = errorMessage;
        }
        else
        {
            errorInformation = new PmECUDiagnostics2ErrorInformation(errorMessage);
        }
    }
    #endregion
}
