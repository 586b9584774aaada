/*
 * Holds a fixed unsigned 64-bit lower and upper limit and exposes them to automation clients. The
 * constructor converts each object argument with Convert.ChangeType. If an argument is null or its
 * conversion throws, the lower limit becomes ulong.MinValue and the upper limit becomes
 * ulong.MaxValue. The explicit interface getters go through m_STAInvoker when InvokeRequired is
 * true; otherwise they call the public getters inside an AutomationFlag scope, and those getters
 * call IsValid before returning the readonly fields.
 */
using System;
using System.Runtime.InteropServices;
using torneTec.Common.Automation;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses;
using System.ComponentModel;

namespace torneTec.PlatformObjects.ECUDiagnostics2
{
    /// <summary>
    /// Defines the value restrictions for an unsigned integer value.
    /// </summary>
    [Guid("C96146F2-597B-4865-87B2-45E5325EAEA7"), ComVisible(true), ComDefaultInterface(typeof(IPmECUDiagnostics2UnsignedIntegerValueRestrictions))]
    [ClassInterface(ClassInterfaceType.None), TypeConverter(typeof(ExpandableObjectConverter))]
    public class PmECUDiagnostics2UnsignedIntegerValueRestrictions : AECUDiagnostics2Object, IPmECUDiagnostics2UnsignedIntegerValueRestrictions
    {
        #region fields

        /// <summary>
        /// The STA invoker.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();

        /// <summary>
        /// The lower limit.
        /// </summary>
        private readonly ulong lowerLimit;

        /// <summary>
        /// The upper limit.
        /// </summary>
        private readonly ulong upperLimit;

        #endregion

        /// <summary>
        /// Creates a new instance of the <see cref="PmECUDiagnostics2UnsignedIntegerValueRestrictions"/>.
        /// </summary>
        /// <param name="lowerLimit">The lower limit.</param>
        /// <param name="upperLimit">The upper limit.</param>
        public PmECUDiagnostics2UnsignedIntegerValueRestrictions(object lowerLimit, object upperLimit)
        {
            // Any exception from the conversion leaves the lower limit at 0. For example, "abc"
            // gives a FormatException and -1 gives an OverflowException, and both end as 0, while
            // "42" becomes 42. The two limits are converted independently, and nothing orders them
            // against each other.
            try
            {
                if (lowerLimit == null)
                {
                    this.lowerLimit = ulong.MinValue;
                }
                else
                {
                    this.lowerLimit = (ulong)Convert.ChangeType(lowerLimit, typeof(ulong));
                }
            }
            catch (Exception) { this.lowerLimit = ulong.MinValue; }

            // Null or a failed conversion gives ulong.MaxValue, so a missing bound leaves the
            // range open at the top. Convert rounds a double half to even, so 2.5 becomes 2.
            try
            {
                if (upperLimit == null)
                {
                    this.upperLimit = ulong.MaxValue;
                }
                else
                {
                    this.upperLimit = (ulong)Convert.ChangeType(upperLimit, typeof(ulong));
                }
            }
            catch (Exception) { this.upperLimit = ulong.MaxValue; }
        }

        #region Automation method implementations

        /// <summary>
        /// Gets the lower limit value.
        /// </summary>
        ulong IPmECUDiagnostics2UnsignedIntegerValueRestrictions.LowerLimit
        {
            get
            {
                // When InvokeRequired is true, the lambda calls this member again through the
                // invoker.
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<ulong> callWrapper = () => ((IPmECUDiagnostics2UnsignedIntegerValueRestrictions)this).LowerLimit;
                    return m_STAInvoker.Call(callWrapper);
                }
                else
                {
                    // Disposal of the AutomationFlag is guaranteed by the using block, even if
                    // IsValid throws in the public getter.
                    using (AutomationFlag autFlag = new AutomationFlag(true))
                    {
                        return LowerLimit;
                    }
                }
            }
        }

        /// <summary>
        /// Gets the upper limit value.
        /// </summary>
        ulong IPmECUDiagnostics2UnsignedIntegerValueRestrictions.UpperLimit
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<ulong> callWrapper = () => ((IPmECUDiagnostics2UnsignedIntegerValueRestrictions)this).UpperLimit;
                    return m_STAInvoker.Call(callWrapper);
                }
                else
                {
                    using (AutomationFlag autFlag = new AutomationFlag(true))
                    {
                        return UpperLimit;
                    }
                }
            }
        }

        #endregion Automation method implementations

        #region properties

        /// <summary>
        /// Gets the lower limit value.
        /// </summary>
        public ulong LowerLimit
        {
            get
            {
                // IsValid runs before the readonly field is returned.
                IsValid();
                return lowerLimit;
            }
        }

        /// <summary>
        /// Gets the upper limit value.
        /// </summary>
        public ulong UpperLimit
        {
            get
            {
                IsValid();
                return upperLimit;
            }
        }

        #endregion properties
    }
}
