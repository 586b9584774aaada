/*
 * Holds a fixed floating-point range that the constructor converts once from arbitrary objects,
 * using a fallback when a bound cannot be converted. COM callers reach the limits through explicit
 * interface getters, which move onto the STA thread if needed and then hand off to the public
 * getters, and those call IsValid first.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses;
using torneTec.PlatformManagement.Automation;
using System.ComponentModel;
using torneTec.Common.Automation;
using static torneTec.Common.Automation.STAInvoker;
using torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess;
using torneTec.PlatformObjects.ECUDiagnostics2.ObjectAccess;
using torneTec.PlatformObjects.ECUDiagnostics2;

namespace torneTec.PlatformObjects.ECUDiagnostics2
{
  /// <summary>
  /// Class representing the PmECUDiagnostics2FloatingPointValueRestrictions object model
  /// </summary>
  [ComVisible(true)]
  [TypeConverter(typeof(ExpandableObjectConverter))]
  [ComDefaultInterface(typeof(IPmECUDiagnostics2FloatingPointValueRestrictions))]
  [ClassInterface(ClassInterfaceType.None)]
  [Guid("5ADFE0EE-D16C-4F9F-BAD5-708283A7EF38")]
  public class PmECUDiagnostics2FloatingPointValueRestrictions : AECUDiagnostics2Object, IPmECUDiagnostics2FloatingPointValueRestrictions
  {
    //Attributes
    private STAInvoker m_STAInvoker = new STAInvoker();

    /// <summary>
    /// Both limits are readonly and fixed at construction.
    /// </summary>
    private readonly double lowerLimit;
    private readonly double upperLimit;

    #region IPmECUDiagnostics2FloatingPointValueRestrictions Members

    double IPmECUDiagnostics2FloatingPointValueRestrictions.LowerLimit
    {
      [return: MarshalAs(UnmanagedType.Struct)]
      get
      {
        // Off the STA thread, the getter re-enters itself through the invoker, and the upper limit
        // follows the same pattern.
        if (m_STAInvoker.InvokeRequired)
        {
          STACallWrapper<double> callWrapper = () => ((IPmECUDiagnostics2FloatingPointValueRestrictions)this).LowerLimit;
          return m_STAInvoker.Call(callWrapper);
        }
        else
        {
          using (new AutomationFlag(true))
          return LowerLimit;
        }
      }
    }

    double IPmECUDiagnostics2FloatingPointValueRestrictions.UpperLimit
    {
      [return: MarshalAs(UnmanagedType.Struct)]
      get
      {
        if (m_STAInvoker.InvokeRequired)
        {
          STACallWrapper<double> callWrapper = () => ((IPmECUDiagnostics2FloatingPointValueRestrictions)this).UpperLimit;
          return m_STAInvoker.Call(callWrapper);
        }
        else
        {
          using (new AutomationFlag(true))
          return UpperLimit;
        }
      }
    }

    #endregion IPmECUDiagnostics2FloatingPointValueRestrictions Members

    /// <summary>
    /// class constructor
    /// </summary>
    public PmECUDiagnostics2FloatingPointValueRestrictions(object lowerLimit, object upperLimit)
    {
      // Convert.ChangeType uses the current culture, so a string such as "1.5" is parsed by local
      // rules. Any failure, including null, a non-numeric string or an unconvertible type, falls
      // back to double.MinValue, the most negative finite double. For example, 5 becomes 5.0,
      // while "abc" becomes double.MinValue.
      try
      {
        this.lowerLimit = (double)Convert.ChangeType(lowerLimit, typeof(double));
      }
      catch (Exception)
      {
        this.lowerLimit = double.MinValue;
      }

      try
      {
        // The same fallback applies to the upper bound, which becomes double.MaxValue. Nothing
        // checks that lower is at most upper.
        this.upperLimit = (double)Convert.ChangeType(upperLimit, typeof(double));
      }
      catch (Exception)
      {
        this.upperLimit = double.MaxValue;
      }
    }

    #region Properties

    /// <summary>
    /// Gets the lower limit
    /// </summary>
    public double LowerLimit
    {
      get
      {
        IsValid();

        return this.lowerLimit;
      }
    }

    /// <summary>
    /// Gets the upper limit
    /// </summary>
    public double UpperLimit
    {
      get
      {
        IsValid();

        return this.upperLimit;
      }
    }

    #endregion
  }
}
