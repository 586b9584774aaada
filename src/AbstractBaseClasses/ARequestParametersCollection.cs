using System;
using System.Reflection;
using torneTec.ExceptionLogger;
using torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess;
using torneTec.PlatformObjects.ECUDiagnostics2.ObjectAccess;

namespace torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses;

/// <summary>
/// Represents the base class for all non-unique named collections in ECU Diagnostics PlatformObject Extension.
/// Furthermore provides the possibility to sort the collections optionally with explorer like sorting algorithm.
/// </summary>
public abstract class ARequestParametersCollection<T> : ADuplicatedNamedItemCollection<T> where T : ARequestParameter
{
    #region Member variables

    /// <summary>
    /// The parameter changed listener.
    /// </summary>
    private readonly IParameterChangedListener parameterChangedListener;

    #endregion

    #region Construction and initialization

    /// <summary>
    /// Initializes a new instance of the <see cref="ARequestParametersCollection&lt;T&gt;"/> class.
    /// </summary>
    /// <param name="parameterChangedListener">The request parameter change listener.</param>
    protected ARequestParametersCollection(IParameterChangedListener parameterChangedListener)
    {
        this.parameterChangedListener = parameterChangedListener;
        // Sorting is enabled for every request parameter collection.
        SortItems = true;
    }
    #endregion

    #region Public methods

    /// <summary>
    /// Resets to default values.
    /// </summary>
    public void ResetToDefault()
    {
        IsValid();
        using (new DiagDeviceExtensionInnerCall())
        {
            var isReady = false;
            Exception exException = null;
            // After a KEY parameter has been written, the scan starts again from the first item.
            // The loop ends only when a full pass writes no KEY parameter.
            while (!isReady)
            {
                var hasKeyResent = false;
                for (var i = 0; i < Count; i++)
                {
                    var uidObject = Item(i);
                    // This check is outside the try block. An exception here ends the reset at
                    // once instead of being collected.
                    if (uidObject.IsReadOnly || uidObject.Value.Equals(uidObject.DefaultValue))
                    {
                        continue;
                    }

                    try
                    {
                        uidObject.Value = uidObject.DefaultValue;
                        if (uidObject.IsKEYParameter == false)
                        {
                            continue;
                        }

                        hasKeyResent = true;
                        break;
                    }
                    catch (Exception exception)
                    {
                        // Failures are logged, and the loop continues with the next parameter.
                        // Only the last exception is rethrown once all passes are done.
                        UnexpectedExceptionLogFactory.CreateLogger(MethodBase.GetCurrentMethod().DeclaringType?.Name).Error(exception);
                        exException = exception;
                    }
                }
                if (hasKeyResent == false)
                {
                    isReady = true;
                }
            }
            if (exException != null)
            {
                throw exException;
            }
        }
    }
    #endregion

    #region Object overrides

    /// <summary>
    /// Changes which are needed after a new parameter is added to the UID collection.
    /// </summary>
    /// <param name="parameter">The parameter which has been added to the UID collection.</param>
    protected override void ChangesAfterUpdate(T parameter)
    {
        // Together with ChangesBeforeUpdate, this keeps each parameter subscribed exactly once to
        // the listener.
        parameter.ParameterChangedEvent += parameterChangedListener.OnParameterChanged;
    }

    /// <summary>
    /// Changes which are needed before a parameter is added to the UID collection.
    /// </summary>
    /// <param name="parameter">The parameter which is about to be added to the UID collection.</param>
    protected override void ChangesBeforeUpdate(T parameter)
    {
        // Unsubscribing first stops a re-added parameter from holding the handler twice. For a
        // standard event, removing a handler that was never added does nothing.
        parameter.ParameterChangedEvent -= parameterChangedListener.OnParameterChanged;
    }
    #endregion
}
