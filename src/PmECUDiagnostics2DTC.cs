using torneTec.Common.Automation;
using torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses;
using torneTec.PlatformManagement.Automation;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace torneTec.PlatformObjects.ECUDiagnostics2
{
    /// <summary>
    /// A class describing a DTC object for DiagDevice2.
    /// </summary>
    [ComVisible(true)]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [ComDefaultInterface(typeof(IPmECUDiagnostics2DTC))]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("278E5CEE-49B1-421B-A25F-C685D170E26E")]
    public class PmECUDiagnostics2DTC : ANamedObject, IPmECUDiagnostics2DTC
    {
        #region member variables

        #region local variables

        /// <summary>
        /// Holds the parameters callers see; entries added through AddResponseParameter are merged
        /// into it on the next read of Parameters.
        /// </summary>
        private readonly PmECUDiagnostics2ResponseParameters dtcParameters; //prepared DTC parameters for the user interface
        private readonly Dictionary<string, object> extendedParameters; //map, which contains key object pairs, which are set by the user
        /// <summary>
        /// Pending entries from AddResponseParameter; Parameters empties this list after merging
        /// it, so each entry is merged only once.
        /// </summary>
        private readonly List<PmECUDiagnostics2ResponseParameter> parameters; //parameters, which are so far collected, but not set in dtcParameters yet
        private string displayTroubleCode;
        private int dtcNumber;
        private int level;
        private string text;
        private STAInvoker m_STAInvoker = new STAInvoker();

        #endregion
        #endregion

        #region constructors

        /// <summary>
        /// Creates an object of type PmECUDiagnostics2DTC.
        /// </summary>
        public PmECUDiagnostics2DTC()
        {
            // -1 marks the number and level as not set yet; the other constructor and UpdateValues
            // overwrite both.
            dtcNumber = -1;
            level = -1;
            parameters = new List<PmECUDiagnostics2ResponseParameter>();
            dtcParameters = new PmECUDiagnostics2ResponseParameters();
            text = string.Empty;
            // Only this constructor sets an empty string here; after the other constructor the
            // display trouble code stays null until UpdateValues assigns it.
            displayTroubleCode = string.Empty;
            // Both constructors leave DTCValue null; only the setter assigns it.
            DTCValue = null;
            extendedParameters = new Dictionary<string, object>();
        }

        /// <summary>
        /// Creates an object of type PmECUDiagnostics2DTC.
        /// </summary>
        /// <param name="shortName">The short name describing the PmECUDiagnostics2DTC.</param>
        /// <param name="longName">The long name describing the PmECUDiagnostics2DTC.</param>
        /// <param name="description">A more detailed description of the PmECUDiagnostics2DTC.</param>
        /// <param name="text">The text of the DTC.</param>
        /// <param name="dtcNumber">The number of the DTC.</param>
        /// <param name="level">The level of the DTC.</param>
        /// <param name="parameters">The response parameters of the DTC.</param>
        public PmECUDiagnostics2DTC(string shortName, string longName, string description, string text,
                                    int dtcNumber, int level, PmECUDiagnostics2ResponseParameters parameters)
            : base(shortName, longName, description)
        {
            this.text = text;
            this.dtcNumber = dtcNumber;
            this.level = level;
            this.parameters = new List<PmECUDiagnostics2ResponseParameter>();
            // The caller's parameters object is stored directly and becomes the target of later
            // merges in Parameters.
            dtcParameters = parameters;
            DTCValue = null;
            extendedParameters = new Dictionary<string, object>();
        }

        #endregion

        #region IPmDTC

        //The following region is only used for automation. One can find the COM ready interface content
        //here. The access modifier for each member is "private", because users that use .NET interfaces,
        //can see all non automation members, which is not preferred. Meanwhile, COM users only can see the
        //public .NET part of the API. Because of that, the due to COM needed democracy doublings of properties
        //and methods is possible. The similarity between the interface and implementation properties and methods,
        //which are automation-relevant, is given due to simplicity purposes.

        #region properties

        /// <summary>
        /// The class interface IPmECUDiagnostics2DTC.DTCNumber property. <see href="T=PmECUDiagnostics2DTC/P=torneTec.PlatformManagement.Automation.IPmECUDiagnostics2DTC.DTCNumber" />
        /// </summary>
        int IPmECUDiagnostics2DTC.DTCNumber
        {
            get
            {
                // A call arriving off the invoker's thread is sent back through STAInvoker. The
                // delegate binds this explicit interface getter by its compiled name
                // ("namespace.interface.get_Property"), so renaming the interface, its namespace
                // or the property without updating the string makes Delegate.CreateDelegate fail
                // at runtime.
                if (m_STAInvoker.InvokeRequired)
                {
                    // The string must match the declaring interface's full name exactly; every
                    // getter in this region follows the same pattern.
                    STAInvoker.STACallWrapper<int> call = (STAInvoker.STACallWrapper<int>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<int>), this, "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2DTC.get_DTCNumber");
                    return m_STAInvoker.Call<int>(call);
                }
                // Marks the read as an automation access for the duration of the using block; the
                // flag is released even if the getter throws.
                using (new AutomationFlag(true))
                {
                    return this.DTCNumber;
                }
            }
        }

        /// <summary>
        /// The class interface IPmECUDiagnostics2DTC.Description property. <see href="T=PmECUDiagnostics2DTC/P=torneTec.PlatformManagement.Automation.IPmECUDiagnostics2DTC.Description" />
        /// </summary>
        string IPmECUDiagnostics2DTC.Description
        {
            get
            {
                // Same thread check and re-dispatch as DTCNumber; only the target property
                // differs.
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<string> call = (STAInvoker.STACallWrapper<string>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<string>), this, "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2DTC.get_Description");
                    return m_STAInvoker.Call<string>(call);
                }
                using (new AutomationFlag(true))
                {
                    return this.Description;
                }
            }
        }

        /// <summary>
        /// The class interface IPmECUDiagnostics2DTC.DisplayTroubleCode property. <see href="T=PmECUDiagnostics2DTC/P=torneTec.PlatformManagement.Automation.IPmECUDiagnostics2DTC.DisplayTroubleCode" />
        /// </summary>
        string IPmECUDiagnostics2DTC.DisplayTroubleCode
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<string> call = (STAInvoker.STACallWrapper<string>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<string>), this, "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2DTC.get_DisplayTroubleCode");
                    return m_STAInvoker.Call<string>(call);
                }
                using (new AutomationFlag(true))
                {
                    return this.DisplayTroubleCode;
                }
            }
        }

        /// <summary>
        /// The class interface IPmECUDiagnostics2DTC.Level property. <see href="T=PmECUDiagnostics2DTC/P=torneTec.PlatformManagement.Automation.IPmECUDiagnostics2DTC.Level" />
        /// </summary>
        int IPmECUDiagnostics2DTC.Level
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<int> call = (STAInvoker.STACallWrapper<int>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<int>), this, "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2DTC.get_Level");
                    return m_STAInvoker.Call<int>(call);
                }
                using (new AutomationFlag(true))
                {
                    return this.Level;
                }
            }
        }

        /// <summary>
        /// The class interface IPmECUDiagnostics2DTC.LongName property. <see href="T=PmECUDiagnostics2DTC/P=torneTec.PlatformManagement.Automation.IPmECUDiagnostics2DTC.LongName" />
        /// </summary>
        string IPmECUDiagnostics2DTC.LongName
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<string> call = (STAInvoker.STACallWrapper<string>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<string>), this, "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2DTC.get_LongName");
                    return m_STAInvoker.Call<string>(call);
                }
                using (new AutomationFlag(true))
                {
                    return this.LongName;
                }
            }
        }

        /// <summary>
        /// The class interface IPmECUDiagnostics2DTC.Parameters property. <see href="T=PmECUDiagnostics2DTC/P=torneTec.PlatformManagement.Automation.IPmECUDiagnostics2DTC.Parameters" />
        /// </summary>
        IPmECUDiagnostics2ResponseParameters IPmECUDiagnostics2DTC.Parameters
        {
            get
            {
                // Re-dispatched like the other getters, so any merge of pending parameters in
                // Parameters also runs on the invoker's thread.
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<IPmECUDiagnostics2ResponseParameters> call = (STAInvoker.STACallWrapper<IPmECUDiagnostics2ResponseParameters>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<IPmECUDiagnostics2ResponseParameters>), this, "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2DTC.get_Parameters");
                    return m_STAInvoker.Call<IPmECUDiagnostics2ResponseParameters>(call);
                }
                using (new AutomationFlag(true))
                {
                    return this.Parameters;
                }
            }
        }

        /// <summary>
        /// The class interface IPmECUDiagnostics2DTC.ShortName property. <see href="T=PmECUDiagnostics2DTC/P=torneTec.PlatformManagement.Automation.IPmECUDiagnostics2DTC.ShortName" />
        /// </summary>
        string IPmECUDiagnostics2DTC.ShortName
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<string> call = (STAInvoker.STACallWrapper<string>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<string>), this, "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2DTC.get_ShortName");
                    return m_STAInvoker.Call<string>(call);
                }
                using (new AutomationFlag(true))
                {
                    return this.ShortName;
                }
            }
        }

        /// <summary>
        /// The class interface IPmECUDiagnostics2DTC.Text property. <see href="T=PmECUDiagnostics2DTC/P=torneTec.PlatformManagement.Automation.IPmECUDiagnostics2DTC.Text" />
        /// </summary>
        string IPmECUDiagnostics2DTC.Text
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<string> call = (STAInvoker.STACallWrapper<string>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<string>), this, "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2DTC.get_Text");
                    return m_STAInvoker.Call<string>(call);
                }
                using (new AutomationFlag(true))
                {
                    return this.Text;
                }
            }
        }
        #endregion

        #endregion

        #region properties

        /// <summary>
        /// Gets/Sets the number of the DTC.
        /// </summary>
        public int DTCNumber
        {
            get
            {
                return dtcNumber;
            }
            set
            {
                dtcNumber = value;
            }
        }

        /// <summary>
        /// Gets/Sets the value of the DTC.
        /// </summary>
        public object DTCValue
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the display trouble code of the DTC.
        /// </summary>
        public string DisplayTroubleCode
        {
            get
            {
                return displayTroubleCode;
            }
        }

        /// <summary>
        /// Gets a list of the names of the required extended parameters, so that the values
        /// can be requested with GetExtendedParameterValue(...).
        /// </summary>
        public string[] ExtendedParameterNames
        {
            get
            {
                // The array is sized from the key count and filled in dictionary enumeration
                // order, which is not guaranteed to match insertion order. With no extended
                // parameters this returns an empty array, not null.
                string[] extendedParameterNames = new string[extendedParameters.Keys.Count];
                int i = 0;
                foreach (string key in extendedParameters.Keys)
                {
                    extendedParameterNames[i] = key;
                    i++;
                }
                return extendedParameterNames;
            }
        }

        /// <summary>
        /// Gets the level of the DTC.
        /// </summary>
        public int Level
        {
            get
            {
                return level;
            }
        }

        /// <summary>
        /// Gets the response parameters of the service response.
        /// </summary>
        public PmECUDiagnostics2ResponseParameters Parameters
        {
            get
            {
                //clear the current list, if necassary
                if (parameters.Count > 0)
                {
                    dtcParameters.UpdateValues(parameters, true, null);
                    parameters.Clear();
                }

                return dtcParameters;
            }
        }

        /// <summary>
        /// Gets the text of the DTC.
        /// </summary>
        public string Text
        {
            get
            {
                return text;
            }
        }

        /// <summary>
        /// Gets a unique identifier of the DTC.
        /// </summary>
        public override string UniqueIdentifier
        {
            get
            {
                // The short name serves as the identifier, so two DTCs with the same short name
                // cannot be told apart by it.
                return shortName;
            }
        }

        #endregion

        #region public methods

        /// <summary>
        /// Adds an extended parameter, which should occour additionally to the PmECUDiagnostics2DTC, if a SetDTCPushEvent occours.
        /// </summary>
        /// <param name="identifier">The unique identifier of the extended parameter.</param>
        /// <param name="value">The value of the extended parameter.</param>
        public void AddExtendedParameter(string identifier, object value)
        {
            // The indexer assignment replaces the value of an existing identifier instead of
            // throwing as Add would, so the last value wins. A null identifier throws
            // ArgumentNullException.
            extendedParameters[identifier] = value;
        }

        /// <summary>
        /// Adds a response parameter to the DTC.
        /// </summary>
        /// <param name="responseParameter">The PmECUDiagnostics2ResponseParameter to add.</param>
        /// <remarks>Calling this function several times add up the corresponding parameters in one PmECUDiagnostics2ResponseParameters object.</remarks>
        public void AddResponseParameter(PmECUDiagnostics2ResponseParameter responseParameter)
        {
            //add parameter to the internal list of parameters
            parameters.Add(responseParameter);
        }

        /// <summary>
        /// Gets the value of the extended parameter with the name extendedParameterName.
        /// </summary>
        /// <param name="extendedParameterName">The name of the parameter.</param>
        /// <returns>The value of the extended parameter.</returns>
        public object GetExtendedParameterValue(string extendedParameterName)
        {
            // An unknown name throws KeyNotFoundException; valid names come from
            // ExtendedParameterNames.
            return extendedParameters[extendedParameterName];
        }

        /// <summary>
        /// Updates the values of the PmECUDiagnostics2DTC.
        /// </summary>
        /// <param name="shortName">The new short name.</param>
        /// <param name="longName">The new long name.</param>
        /// <param name="description">The new description.</param>
        /// <param name="text">The new text.</param>
        /// <param name="dtcNumber">The new number.</param>
        /// <param name="level">The new level.</param>
        /// <param name="displayTroubleCode">The new display trouble code.</param>
        public void UpdateValues(string shortName, string longName, string description, string text,
                                 int dtcNumber, int level, string displayTroubleCode)
        {
            // The base overload updates the names and description. Parameters, extended parameters
            // and DTCValue are left untouched.
            UpdateValues(shortName, longName, description);
            this.text = text;
            this.dtcNumber = dtcNumber;
            this.level = level;
            this.displayTroubleCode = displayTroubleCode;
        }
        #endregion
    }
}
