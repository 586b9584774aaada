/*
 * Holds one error text and hands it to COM automation clients. The public ErrorText getter calls
 * the inherited IsValid before returning the stored text. The explicit interface getter either
 * re-dispatches itself through m_STAInvoker when InvokeRequired is true, or reads ErrorText inside
 * an AutomationFlag scope that is disposed on return.
 */
using System;
using System.Runtime.InteropServices;

using torneTec.Common.Automation;
using torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses;
using torneTec.PlatformManagement.Automation;


namespace torneTec.PlatformObjects.ECUDiagnostics2
{
    /// <summary>
    /// Represents information about a parameter error.
    /// </summary>
    [ComVisible(true), ComDefaultInterface(typeof(IPmECUDiagnostics2ParameterErrorInformation)),
    ClassInterface(ClassInterfaceType.None),
    Guid("FEABBED5-C364-451E-8E35-DE039D161921"),
    System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class PmECUDiagnostics2ParameterErrorInformation : AECUDiagnostics2Object, IPmECUDiagnostics2ParameterErrorInformation
    {
        readonly string errorText;

        private STAInvoker m_STAInvoker = new STAInvoker();


        public PmECUDiagnostics2ParameterErrorInformation(string errorText)
        {
            this.errorText = errorText;
        }

        public string ErrorText
        {
            get
            {
                IsValid();
                return errorText;
            }
        }

        string IPmECUDiagnostics2ParameterErrorInformation.ErrorText
        {
            get
            {
                if (m_STAInvoker.InvokeRequired == true)
                {
                    // The string must equal the compiled name of this explicit accessor. If the
                    // interface or its namespace is renamed, CreateDelegate throws
                    // ArgumentException at run time instead of the build failing.
                    STAInvoker.STACallWrapper<string> myWrapper = (STAInvoker.STACallWrapper<string>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<string>), this, "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2ParameterErrorInformation.get_ErrorText");
                    return m_STAInvoker.Call<string>(myWrapper);
                }
                else
                    using (new AutomationFlag(true))
                    {
                        return ErrorText;
                    }
            }
        }
    }
}
