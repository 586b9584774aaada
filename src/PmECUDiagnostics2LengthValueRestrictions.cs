/*
 * Holds a minimum and maximum length restriction, converted from loosely typed values at
 * construction and then fixed. A value that cannot be converted falls back to int.MaxValue for the
 * maximum and 0 for the minimum. The COM members marshal to the STA thread and forward to the
 * public getters, which call IsValid() before returning the stored number.
 */
using torneTec.Common.Automation;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses;
using System;
using System.Runtime.InteropServices;

namespace torneTec.PlatformObjects.ECUDiagnostics2
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("AE1BE577-CFCF-499C-BDC7-0D4BD48F9567")]
    [ComDefaultInterface(typeof(IPmECUDiagnostics2LengthValueRestrictions))]
    [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class PmECUDiagnostics2LengthValueRestrictions : AECUDiagnostics2Object, IPmECUDiagnostics2LengthValueRestrictions
    {
        /// <summary>
        /// Follows the same pattern as the minimum: re-entry through the invoker when needed,
        /// otherwise the public getter is called under an AutomationFlag.
        /// </summary>
        int IPmECUDiagnostics2LengthValueRestrictions.MaximumLength
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<int> d = () => ((IPmECUDiagnostics2LengthValueRestrictions)this).MaximumLength;
                    return m_STAInvoker.Call<int>(d);
                }
                else
                {
                    using (AutomationFlag af = new torneTec.Common.Automation.AutomationFlag(true))
                        return MaximumLength;
                }
            }
        }

        int IPmECUDiagnostics2LengthValueRestrictions.MinimumLength
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<int> d = () => ((IPmECUDiagnostics2LengthValueRestrictions)this).MinimumLength;
                    return m_STAInvoker.Call<int>(d);
                }
                else
                {
                    using (AutomationFlag af = new torneTec.Common.Automation.AutomationFlag(true))
                        return MinimumLength;
                }
            }
        }


        private readonly int maximumLength;
        private readonly int minimumLenght;
        private torneTec.Common.Automation.STAInvoker m_STAInvoker = new torneTec.Common.Automation.STAInvoker();

        /// <summary>
        /// Convert.ChangeType rounds non-integral values, so 3.7 becomes 4. Null, text such as
        /// "abc", or a value beyond the int range throws, and that throw is what selects the
        /// fallback.
        /// </summary>
        public PmECUDiagnostics2LengthValueRestrictions(object maximumLenght, object minimumLength)
        {
            try
            {
                maximumLength = (int)Convert.ChangeType(maximumLenght, typeof(int));
            }
            catch (Exception)
            {
                // An unreadable maximum leaves the length unbounded above.
                maximumLength = int.MaxValue;
            }

            try
            {
                minimumLenght = (int)Convert.ChangeType(minimumLength, typeof(int));
            }
            catch (Exception)
            {
                // An unreadable minimum allows zero length.
                minimumLenght = 0;
            }
        }

        public int MaximumLength
        {
            get
            {
                IsValid();
                return maximumLength;
            }
        }

        public int MinimumLength
        {
            get
            {
                IsValid();
                return minimumLenght;
            }
        }
    }
}
