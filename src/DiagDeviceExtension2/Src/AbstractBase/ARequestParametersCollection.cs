/*
 * Holds a service's request parameters in a collection that gives items sharing a unique
 * identifier numeric suffixes, with sorting turned on. Each parameter that enters the collection
 * during an update gets the listener's OnParameterChanged handler attached, and the override that
 * runs before an update detaches that same handler. ResetToDefault returns every writable
 * parameter to its default value, one pass at a time.
 */
using System;
using torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess;
using torneTec.PlatformObjects.ECUDiagnostics2.Helpers;

namespace torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses
{
    public abstract class ARequestParametersCollection : ADuplicatedNamedItemCollection
    {
        #region private data members
        /// <summary>
        /// Receives change notifications from every parameter. It is dereferenced each time a
        /// handler is attached or detached, so it must be set before any items are added.
        /// </summary>
        private IParameterChangedListener parameterChangedListener;
        #endregion

        #region constructors
        /// <summary>
        /// <see cref="ARequestParametersCollection"/> constructor.
        /// </summary>
        /// <param name="parameterChangedListener">Listener on changing parameter values.</param>
        /// <param name="platformCookie">Platform cookie to assign collection items to corresponding platform.</param>
        protected ARequestParametersCollection(IParameterChangedListener parameterChangedListener, int platformCookie)
            : base(platformCookie)
        {
            this.parameterChangedListener = parameterChangedListener;
            // Makes the base update sort the items, which happens once after all items have been
            // added.
            this.SortItems = true;
        }
        #endregion

        #region System methods
        /// <summary>
        /// A special CheckEncode method that may be called by outer 
        /// APlatformCollection objects systemmethod; resets to default 
        /// </summary>
        public void ResetToDefault()
        {
            // Works in passes. A changed key parameter ends the current pass at once and starts a
            // new pass over all items, and the loop finishes only after a full pass changes no key
            // parameter. Example: with A (key) and B both off their defaults, pass one resets A
            // and breaks; pass two skips A, resets B and ends the loop.
            bool finished = false;
            while (!finished)
            {
                bool keyParamChanged = false;
                for (int i = 0; i < this.Count; i++)
                {
                    var obj = this.Item(i);
                    if (obj is ARequestParameter)
                    {
                        ARequestParameter variable = obj as ARequestParameter;
                        if (!variable.IsReadOnly)
                        {
                            // Parameters already at their default are skipped, so only real
                            // changes are written and can restart a pass.
                            if (!variable.Value.Equals(variable.DefaultValue))
                            {
                                variable.Value = variable.DefaultValue;
                                if (variable.IsKEYParameter)
                                {
                                    keyParamChanged = true;
                                    break;
                                }
                            }
                        }
                    }
                }
                if (!keyParamChanged)
                {
                    finished = true;
                }
            }
        }
        #endregion
        protected override void ChangesAfterUpdate(AUniqueIdentifiableObject uniqueObject)
        {
            ARequestParameter reqParam = uniqueObject as ARequestParameter;
            // Creates a new delegate on each call. The removal in ChangesBeforeUpdate still
            // matches it, because delegates built from the same target and method compare equal.
            reqParam.ParameterChangedEvent += new torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess.ParameterChanged(parameterChangedListener.OnParameterChanged);
        }

        protected override void ChangesBeforeUpdate(AUniqueIdentifiableObject uniqueObject)
        {
            // Detaches the handler that ChangesAfterUpdate attaches, so a parameter that goes
            // through both does not collect duplicate subscriptions.
            ARequestParameter reqParam = uniqueObject as ARequestParameter;
            //dispose old parameter
            reqParam.ParameterChangedEvent -= new torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess.ParameterChanged(parameterChangedListener.OnParameterChanged);
        }
    }
}
