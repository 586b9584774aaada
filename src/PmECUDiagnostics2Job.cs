/*
 * Exposes one diagnostic job to COM automation clients. Each explicit interface member checks the
 * STA invoker and, when the call arrives on the wrong thread, re-enters the same interface member
 * through it; otherwise it holds an AutomationFlag and forwards to the public member of the same
 * name. The public members call IsValid() first and then read base-class data inside a
 * DiagDeviceExtensionInnerCall scope. Input parameters are built lazily on first read and
 * refreshed by asking DiagComsAccess to recompute them whenever a parameter changes, while Execute
 * hands the job to DiagComsAccess on the job's logical link.
 */
using torneTec.Common.Automation;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses;
using torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess;
using torneTec.PlatformObjects.ECUDiagnostics2.ObjectAccess;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace torneTec.PlatformObjects.ECUDiagnostics2
{
    /// <summary>
    /// ClassInterfaceType.None together with ComDefaultInterface means COM clients see no generated
    /// class interface, only IPmECUDiagnostics2Job, so every automation call goes through the
    /// explicit members below; the expandable converter lets property grids show the nested
    /// properties.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("4147535D-5652-4DFA-8C39-937E165C5C1F")]
    [ComDefaultInterface(typeof(IPmECUDiagnostics2Job))]
    [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class PmECUDiagnostics2Job : ADiagComObject, IPmECUDiagnostics2Job
    {
        /// <summary>
        /// Hides the base member so that reads made from .NET code also pass through IsValid() and
        /// the inner-call scope; the COM Description member forwards here.
        /// </summary>
        public new string Description
        {
            get
            {
                IsValid();
                using (new DiagDeviceExtensionInnerCall())
                    return base.Description;
            }
        }


        /// <summary>
        /// Decides per call, through InvokeRequired, whether an automation call must be marshalled
        /// to the STA thread before any work is done.
        /// </summary>
        private torneTec.Common.Automation.STAInvoker m_STAInvoker = new torneTec.Common.Automation.STAInvoker();
        /// <summary>
        /// Stays null until InputParameters is first read; Valid and UpdateValues only touch the
        /// collection once it exists, so a job that is never asked for its parameters never loads
        /// them.
        /// </summary>
        private PmECUDiagnostics2RequestParameters inputParameters = null;


        public PmECUDiagnostics2Job(string shortName, string longName, string description, string semantic,
            string[] functionalClassesNames, IDiagComsAccess diagComsAccess)
            :base(shortName, longName, description, semantic, functionalClassesNames, diagComsAccess)
        {
            inputParameters = null;
        }

        string IPmECUDiagnostics2Job.Description
        {
            get
            {
                // On the wrong thread the same interface property is queued through the invoker,
                // and that second entry then takes the else branch on the right thread.
                if (m_STAInvoker.InvokeRequired)
                {
                    // The cast to the interface makes the lambda run this explicit implementation
                    // rather than the public property, so the AutomationFlag branch still applies
                    // once the call is on the STA thread.
                    STAInvoker.STACallWrapper<string> d = () => ((IPmECUDiagnostics2Job)this).Description;
                    return m_STAInvoker.Call<string>(d);
                }
                else
                {
                    // The flag stays set while the public getter runs and is disposed as the
                    // return value leaves the using block.
                    using (AutomationFlag af = new torneTec.Common.Automation.AutomationFlag(true))
                        return Description;
                }
            }
        }

        IPmECUDiagnostics2FunctionalClasses IPmECUDiagnostics2Job.FunctionalClasses
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<torneTec.PlatformManagement.Automation.IPmECUDiagnostics2FunctionalClasses> d = () => ((IPmECUDiagnostics2Job)this).FunctionalClasses;
                    return m_STAInvoker.Call<IPmECUDiagnostics2FunctionalClasses>(d);
                }
                else
                {
                    using (AutomationFlag af = new torneTec.Common.Automation.AutomationFlag(true))
                        return FunctionalClasses;
                }
            }
        }

        /// <summary>
        /// Returns the lazily built collection, so the first read from COM can start a full
        /// parameter load through DiagComsAccess.
        /// </summary>
        IPmECUDiagnostics2RequestParameters IPmECUDiagnostics2Job.InputParameters
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<torneTec.PlatformManagement.Automation.IPmECUDiagnostics2RequestParameters> d = () => ((IPmECUDiagnostics2Job)this).InputParameters;
                    return m_STAInvoker.Call<IPmECUDiagnostics2RequestParameters>(d);
                }
                else
                {
                    using (AutomationFlag af = new torneTec.Common.Automation.AutomationFlag(true))
                        return InputParameters;
                }
            }
        }

        IPmECUDiagnostics2ActiveLogicalLink IPmECUDiagnostics2Job.LogicalLink
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<torneTec.PlatformManagement.Automation.IPmECUDiagnostics2ActiveLogicalLink> d = () => ((IPmECUDiagnostics2Job)this).LogicalLink;
                    return m_STAInvoker.Call<IPmECUDiagnostics2ActiveLogicalLink>(d);
                }
                else
                {
                    using (AutomationFlag af = new torneTec.Common.Automation.AutomationFlag(true))
                        return LogicalLink;
                }
            }
        }

        string IPmECUDiagnostics2Job.LongName
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<string> d = () => ((IPmECUDiagnostics2Job)this).LongName;
                    return m_STAInvoker.Call<string>(d);
                }
                else
                {
                    using (AutomationFlag af = new torneTec.Common.Automation.AutomationFlag(true))
                        return LongName;
                }
            }
        }


        string IPmECUDiagnostics2Job.Semantic
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<string> d = () => ((IPmECUDiagnostics2Job)this).Semantic;
                    return m_STAInvoker.Call<string>(d);
                }
                else
                {
                    using (AutomationFlag af = new torneTec.Common.Automation.AutomationFlag(true))
                        return Semantic;
                }
            }
        }

        string IPmECUDiagnostics2Job.ShortName
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<string> d = () => ((IPmECUDiagnostics2Job)this).ShortName;
                    return m_STAInvoker.Call<string>(d);
                }
                else
                {
                    using (AutomationFlag af = new torneTec.Common.Automation.AutomationFlag(true))
                        return ShortName;
                }
            }
        }

        /// <summary>
        /// The job itself runs on the STA thread; the concrete response collection from the public
        /// Execute is returned to COM as its interface.
        /// </summary>
        IPmECUDiagnostics2JobResponses IPmECUDiagnostics2Job.Execute()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<torneTec.PlatformManagement.Automation.IPmECUDiagnostics2JobResponses> d = () => ((IPmECUDiagnostics2Job)this).Execute();
                return m_STAInvoker.Call<IPmECUDiagnostics2JobResponses>(d);
            }
            else
            {
                using (AutomationFlag af = new torneTec.Common.Automation.AutomationFlag(true))
                    return Execute();
            }
        }


        /// <summary>
        /// Has no COM counterpart in this class and is used only from .NET code.
        /// </summary>
        public new string DisplayName
        {
            get
            {
                IsValid();
                using (new DiagDeviceExtensionInnerCall())
                    return base.DisplayName;
            }
        }

        public PmECUDiagnostics2FunctionalClasses FunctionalClasses
        {
            get
            {
                IsValid();
                using (new DiagDeviceExtensionInnerCall())
                    return base.FunctionalClasses;
            }
        }

        public PmECUDiagnostics2RequestParameters InputParameters
        {
            get
            {
                IsValid();
                using (new DiagDeviceExtensionInnerCall())
                {
                    // Only the first read loads; later reads return the same cached instance,
                    // which UpdateValues refreshes in place.
                    if(inputParameters == null)
                        LoadInputParameters();

                    return inputParameters;
                }
            }
        }

        /// <summary>
        /// Only the getter checks validity and opens the inner-call scope; the setter writes
        /// straight to the base.
        /// </summary>
        public new PmECUDiagnostics2ActiveLogicalLink LogicalLink
        {
            get
            {
                IsValid();
                using (new DiagDeviceExtensionInnerCall())
                    return base.LogicalLink;
            }
            set
            {
                base.LogicalLink = value;
            }
        }

        public new string LongName
        {
            get
            {
                IsValid();
                using (new DiagDeviceExtensionInnerCall())
                    return base.LongName;
            }
        }

        public new string Semantic
        {
            get
            {
                IsValid();
                using (new DiagDeviceExtensionInnerCall())
                    return base.Semantic;
            }
        }

        public new string ShortName
        {
            get
            {
                IsValid();
                using (new DiagDeviceExtensionInnerCall())
                    return base.ShortName;
            }
        }

        public override bool Valid
        {
            get
            {
                return base.Valid;
            }
            set
            {
                // Invalidating the job also invalidates the loaded parameter collection, so values
                // handed out earlier follow the job's state.
                if (inputParameters != null)
                    inputParameters.Valid = value;
                base.Valid = value;
            }
        }


        /// <summary>
        /// Reads the base field logicalLink directly, so the link must be set before execution.
        /// </summary>
        public PmECUDiagnostics2JobResponses Execute()
        {
            IsValid();
            using (new DiagDeviceExtensionInnerCall())
            {
                // Runs before the job is handed off, so a link that is not ready stops the call
                // before DiagComsAccess is reached.
                logicalLink.CheckInExecutableState();
                return DiagComsAccess.ExecuteJob(logicalLink.ShortName, this);
            }
        }


        /// <summary>
        /// Snapshots the current parameters, asks DiagComsAccess to recompute them for the changed
        /// path, and merges the returned values into the existing collection. An empty path, as
        /// sent by LoadInputParameters, means a full refresh with no comparison afterwards.
        /// </summary>
        protected override void OnParametersUpdated(string parameterPath)
        {
            List<torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses.ARequestParameter> oldParameters = new List<torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses.ARequestParameter>();
            object oldValue = null;
            // Requires inputParameters to be non-null; on the first load it is still empty, so
            // oldParameters stays empty and oldValue stays null.
            foreach(PmECUDiagnostics2RequestParameter p in inputParameters)
            {
                oldParameters.Add(p);
                // Remembers the value of the changed parameter before the refresh, so it can be
                // compared with the value the device returns.
                if(p.Path.Equals(parameterPath))
                {
                    oldValue = p.Value;
                }
            }

            List<PmECUDiagnostics2RequestParameter> readInputParameters = new List<PmECUDiagnostics2RequestParameter>();
            DiagComsAccess.RequestParametersChanged(logicalLink.ShortName, shortName, parameterPath, torneTec.PlatformObjects.ECUDiagnostics2.Helpers.DiagDeviceExtension2Constants.DiagComTypes.Job, oldParameters, out readInputParameters);
            inputParameters.UpdateValues(readInputParameters, true);
            // Skipped for the empty path of a full refresh, where there is no single parameter to
            // compare.
            if(parameterPath.Length > 0)
            {
                // Looks up the changed parameter again after the merge and compares its new value
                // with the old one, using the device's internal data type.
                PmECUDiagnostics2RequestParameter inputRequestParameter = inputParameters.Item(parameterPath);
                CheckValuesMatch(inputRequestParameter.Value, oldValue, inputRequestParameter.DeviceInternalDataType);
            }
        }


        /// <summary>
        /// Copies the other job's data into this instance while keeping this object's identity. A
        /// null link on the other job leaves the current link unchanged. The parameters are
        /// reloaded only if they were already loaded, so a collection that was never read stays
        /// lazy.
        /// </summary>
        public void UpdateValues(PmECUDiagnostics2Job job)
        {
            UpdateValues(job, true);
            logicalLink = job.LogicalLink ?? logicalLink;
            if (inputParameters != null)
                LoadInputParameters();
        }


        /// <summary>
        /// Creates the sorted collection only once and then refreshes it in place, so references
        /// that clients already hold see the new values.
        /// </summary>
        protected void LoadInputParameters()
        {
            if(inputParameters == null)
                inputParameters = new PmECUDiagnostics2RequestParameters(this) { SortItems = true };
            OnParametersUpdated(string.Empty);
        }
    }
}
