/*
 * Exposes one diagnostics request parameter to COM callers and to .NET code through two layers
 * over ARequestParameter. Each explicit IPmECUDiagnostics2RequestParameter member first asks the
 * per-instance STAInvoker whether the call must be moved. If so, it wraps a re-entry into the same
 * member in a delegate and hands it to the invoker; otherwise it reads or writes the public member
 * inside an AutomationFlag scope. Most public members are declared with new and call IsValid()
 * before touching the inherited value. Because the class has no class interface
 * (ClassInterfaceType.None), COM clients reach it only through the interface layer.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

using torneTec.PlatformManagement.Automation;

using torneTec.Common.Automation;

using torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib;

using torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses;

using torneTec.PlatformObjects.ECUDiagnostics2.ObjectAccess;

namespace torneTec.PlatformObjects.ECUDiagnostics2
{
  /// <summary>
  /// Implements the IPmECUDiagnostics2RequestParameter
  /// </summary>
  [Guid("3E2BD243-83F7-43F0-A4CC-E3B192207AF8")]
  [ClassInterface(ClassInterfaceType.None)]
  [ComDefaultInterface(typeof(IPmECUDiagnostics2RequestParameter))]
  [ComVisible(true)]
  [TypeConverter(typeof(ExpandableObjectConverter))]
  public class PmECUDiagnostics2RequestParameter : ARequestParameter, IPmECUDiagnostics2RequestParameter
  {
    /// <summary>
    /// Returns the default value
    /// </summary>
    object IPmECUDiagnostics2RequestParameter.DefaultValue
    {
      // Every interface member here follows this getter pattern. When InvokeRequired is true, the
      // delegate below calls this same interface getter again through m_STAInvoker, and the value
      // that call produces is returned unchanged. When it is false, the public DefaultValue is
      // read directly. The check therefore runs again inside the dispatched call, and its direct
      // branch is the one that finally reads the value.
      get
      {
        if(true == m_STAInvoker.InvokeRequired)
        {
          // The cast to the interface makes the delegate re-enter this explicit implementation
          // rather than the public property, so the second pass still goes through the
          // AutomationFlag scope below.
          STAInvoker.STACallWrapper<object> CallRunner = delegate() { return ((IPmECUDiagnostics2RequestParameter)this).DefaultValue; };
          return m_STAInvoker.Call<object>(CallRunner);
        }
        // The using block keeps the AutomationFlag alive only while the public getter runs and
        // disposes it on return or on an exception. The public DefaultValue then calls IsValid()
        // before reading the inherited value.
        using(AutomationFlag Flag = new AutomationFlag(true)) return DefaultValue;
      }
    }

    /// <summary>
    /// Returns the Description
    /// </summary>
    string IPmECUDiagnostics2RequestParameter.Description
    {
      get
      {
        if(true == m_STAInvoker.InvokeRequired)
        {
          STAInvoker.STACallWrapper<string> CallRunner = delegate() { return ((IPmECUDiagnostics2RequestParameter)this).Description; };
          return m_STAInvoker.Call<string>(CallRunner);
        }
        using(AutomationFlag Flag = new AutomationFlag(true)) return Description;
      }
    }
    /// <summary>
    /// Returns the IsKEYParameter
    /// </summary>
    bool IPmECUDiagnostics2RequestParameter.IsKEYParameter
    {
      get
      {
        if(true == m_STAInvoker.InvokeRequired)
        {
          STAInvoker.STACallWrapper<bool> CallRunner = delegate() { return ((IPmECUDiagnostics2RequestParameter)this).IsKEYParameter; };
          return m_STAInvoker.Call<bool>(CallRunner);
        }
        // IsKEYParameter has no new member in this class, so this resolves to the inherited
        // property, and no IsValid() call runs on this path.
        using(AutomationFlag Flag = new AutomationFlag(true)) return IsKEYParameter;
      }
    }
    /// <summary>
    /// Returns if the parameter is readonly
    /// </summary>
    bool IPmECUDiagnostics2RequestParameter.IsReadOnly
    {
      get
      {
        if(true == m_STAInvoker.InvokeRequired)
        {
          STAInvoker.STACallWrapper<bool> CallRunner = delegate() { return ((IPmECUDiagnostics2RequestParameter)this).IsReadOnly; };
          return m_STAInvoker.Call<bool>(CallRunner);
        }
        using(AutomationFlag Flag = new AutomationFlag(true)) return IsReadOnly;
      }
    }

    /// <summary>
    /// Returns the LongName
    /// </summary>
    string IPmECUDiagnostics2RequestParameter.LongName
    {
      get
      {
        if(true == m_STAInvoker.InvokeRequired)
        {
          STAInvoker.STACallWrapper<string> CallRunner = delegate() { return ((IPmECUDiagnostics2RequestParameter)this).LongName; };
          return m_STAInvoker.Call<string>(CallRunner);
        }
        using(AutomationFlag Flag = new AutomationFlag(true)) return LongName;
      }
    }
    /// <summary>
    /// Returns the path of the item within the tree
    /// </summary>
    string IPmECUDiagnostics2RequestParameter.Path
    {
      get
      {
        if(true == m_STAInvoker.InvokeRequired)
        {
          STAInvoker.STACallWrapper<string> CallRunner = delegate() { return ((IPmECUDiagnostics2RequestParameter)this).Path; };
          return m_STAInvoker.Call<string>(CallRunner);
        }
        using(AutomationFlag Flag = new AutomationFlag(true)) return Path;
      }
    }

    /// <summary>
    /// Returns the value radix
    /// </summary>
    ECUDiagnosticsRadixType IPmECUDiagnostics2RequestParameter.Radix
    {
      get
      {
        if(true == m_STAInvoker.InvokeRequired)
        {
          STAInvoker.STACallWrapper<ECUDiagnosticsRadixType> CallRunner = delegate() { return ((IPmECUDiagnostics2RequestParameter)this).Radix; };
          return m_STAInvoker.Call<ECUDiagnosticsRadixType>(CallRunner);
        }
        // Radix is likewise not redeclared here, so the inherited property answers without an
        // IsValid() call from this class.
        using(AutomationFlag Flag = new AutomationFlag(true)) return Radix;
      }
    }

    /// <summary>
    /// Returns the Semantic
    /// </summary>
    string IPmECUDiagnostics2RequestParameter.Semantic
    {
      get
      {
        if(true == m_STAInvoker.InvokeRequired)
        {
          STAInvoker.STACallWrapper<string> CallRunner = delegate() { return ((IPmECUDiagnostics2RequestParameter)this).Semantic; };
          return m_STAInvoker.Call<string>(CallRunner);
        }
        using(AutomationFlag Flag = new AutomationFlag(true)) return Semantic;
      }
    }
    /// <summary>
    /// Returns the ShortName
    /// </summary>
    string IPmECUDiagnostics2RequestParameter.ShortName
    {
      get
      {
        if(true == m_STAInvoker.InvokeRequired)
        {
          STAInvoker.STACallWrapper<string> CallRunner = delegate() { return ((IPmECUDiagnostics2RequestParameter)this).ShortName; };
          return m_STAInvoker.Call<string>(CallRunner);
        }
        using(AutomationFlag Flag = new AutomationFlag(true)) return ShortName;
      }
    }
    /// <summary>
    /// Returns the parameter type
    /// </summary>
    ECUDiagnosticsParameterType IPmECUDiagnostics2RequestParameter.Type
    {
      get
      {
        if(true == m_STAInvoker.InvokeRequired)
        {
          STAInvoker.STACallWrapper<ECUDiagnosticsParameterType> CallRunner = delegate() { return ((IPmECUDiagnostics2RequestParameter)this).Type; };
          return m_STAInvoker.Call<ECUDiagnosticsParameterType>(CallRunner);
        }
        using(AutomationFlag Flag = new AutomationFlag(true)) return Type;
      }
    }

    /// <summary>
    /// Returns the unit
    /// </summary>
    string IPmECUDiagnostics2RequestParameter.Unit
    {
      get
      {
        if(true == m_STAInvoker.InvokeRequired)
        {
          STAInvoker.STACallWrapper<string> CallRunner = delegate() { return ((IPmECUDiagnostics2RequestParameter)this).Unit; };
          return m_STAInvoker.Call<string>(CallRunner);
        }
        using(AutomationFlag Flag = new AutomationFlag(true)) return Unit;
      }
    }
    /// <summary>
    /// Returns the Validity
    /// </summary>
    ECUDiagnosticsValidityType IPmECUDiagnostics2RequestParameter.Validity
    {
      get
      {
        if(true == m_STAInvoker.InvokeRequired)
        {
          STAInvoker.STACallWrapper<ECUDiagnosticsValidityType> CallRunner = delegate() { return ((IPmECUDiagnostics2RequestParameter)this).Validity; };
          return m_STAInvoker.Call<ECUDiagnosticsValidityType>(CallRunner);
        }
        // Validity also comes straight from the inherited member, with no IsValid() call from this
        // class.
        using(AutomationFlag Flag = new AutomationFlag(true)) return Validity;
      }
    }

    /// <summary>
    /// Returns the value
    /// </summary>
    object IPmECUDiagnostics2RequestParameter.Value
    {
      get
      {
        if(true == m_STAInvoker.InvokeRequired)
        {
          STAInvoker.STACallWrapper<object> CallRunner = delegate() { return ((IPmECUDiagnostics2RequestParameter)this).Value; };
          // Call<object> hands back whatever the dispatched delegate returned, so the caller gets
          // the same value the direct branch would give.
          return m_STAInvoker.Call<object>(CallRunner);
        }

        using(AutomationFlag Flag = new AutomationFlag(true)) return Value;
      }
      // The setter follows the getter pattern but uses STACallWrapperVoid, whose delegate takes
      // the new value as its parameter. The value is passed as the second argument to
      // m_STAInvoker.Call, so the delegate reads paramValue rather than the outer value.
      set
      {
        if(true == m_STAInvoker.InvokeRequired)
        {
          STAInvoker.STACallWrapperVoid<object> CallRunner = delegate(object paramValue) { ((IPmECUDiagnostics2RequestParameter)this).Value = paramValue; };
          m_STAInvoker.Call(CallRunner, value);
          // Returning here keeps the direct assignment below from running a second time in this
          // call after the dispatched call has already stored the value.
          return;
        }
        // The assignment goes to the public Value, whose setter calls IsValid() before storing
        // into base.Value.
        using(AutomationFlag Flag = new AutomationFlag(true)) Value = value;
      }
    }
    /// <summary>
    /// Returns the ValueRestrictions
    /// </summary>
    object IPmECUDiagnostics2RequestParameter.ValueRestrictions
    {
      get
      {
        if(true == m_STAInvoker.InvokeRequired)
        {
          STAInvoker.STACallWrapper<object> CallRunner = delegate() { return ((IPmECUDiagnostics2RequestParameter)this).ValueRestrictions; };
          return m_STAInvoker.Call<object>(CallRunner);
        }
        // Reads through the public ValueRestrictions, which adds a DiagDeviceExtensionInnerCall
        // scope around the inherited read.
        using(AutomationFlag Flag = new AutomationFlag(true)) return ValueRestrictions;
      }
    }

    #region member variables
    /// <summary>
    /// Created once per instance and shared by every interface member of this object. Each member
    /// asks it whether a call must be dispatched before doing any work.
    /// </summary>
    private STAInvoker m_STAInvoker = new STAInvoker();
    #endregion

    #region ctor

    /// <summary>
    /// Ctor
    /// </summary>
    /// <param name="shortName">short name</param>
    /// <param name="longName">longname</param>
    /// <param name="description">description</param>
    /// <param name="path">path</param>
    /// <param name="semantic">semnatic</param>
    /// <param name="type">parameter type</param>
    /// <param name="deviceInternalType">device internal type</param>
    /// <param name="unit">unit</param>
    /// <param name="value">value</param>
    /// <param name="defaultValue">default value</param>
    /// <param name="readOnly">readonly</param>
    /// <param name="keyParameter">keyparameter</param>
    /// <param name="valueRestrictions">valuerestrictions</param>
    /// <param name="radix">value radix</param>
    /// <param name="validity">validity</param>
    /// <param name="diagnosticsSettings">diagnostics settings</param>
    /// <param name="errorText">parameter error text</param>
    public PmECUDiagnostics2RequestParameter(string shortName, string longName, string description, string path, string semantic,
      ECUDiagnosticsParameterType type, DataTypes deviceInternalType,
      string unit, object value, object defaultValue, bool readOnly, bool keyParameter, AECUDiagnostics2Object valueRestrictions,
      DisplayModeFlags radix, ECUDiagnosticsValidityType validity, PmECUDiagnostics2DiagnosticsSettings diagnosticsSettings, string errorText) : base(shortName, longName, description, path, semantic,
      type, deviceInternalType, unit, value, defaultValue, readOnly, keyParameter, valueRestrictions, radix, validity, diagnosticsSettings, errorText)
    {
    }
    #endregion ctor

    #region properties

    /// <summary>
    /// Returns the default value
    /// </summary>
    public new object DefaultValue
    {
      get
      {
        // IsValid() runs before the inherited read, so whatever it enforces applies before any
        // value leaves the object. Every public new member below keeps the same order.
        IsValid();
        return base.DefaultValue;
      }
    }

    /// <summary>
    /// Returns the Description
    /// </summary>
    public new string Description
    {
      get
      {
        IsValid();
        return base.Description;
      }
    }

    /// <summary>
    /// Returns if the parameter is readonly
    /// </summary>
    public new bool IsReadOnly
    {
      get
      {
        IsValid();
        return base.IsReadOnly;
      }
    }

    /// <summary>
    /// Returns the LongName
    /// </summary>
    public new string LongName
    {
      get
      {
        IsValid();
        return base.LongName;
      }
    }
    /// <summary>
    /// Returns the path of the item within the tree
    /// </summary>
    public new string Path
    {
      get
      {
        IsValid();
        return base.Path;
      }
    }

    /// <summary>
    /// Returns the Semantic
    /// </summary>
    public new string Semantic
    {
      get
      {
        IsValid();
        return base.Semantic;
      }
    }
    /// <summary>
    /// Returns the ShortName
    /// </summary>
    public new string ShortName
    {
      get
      {
        IsValid();
        return base.ShortName;
      }
    }
    /// <summary>
    /// Returns the parameter type
    /// </summary>
    public new ECUDiagnosticsParameterType Type
    {
      get
      {
        IsValid();
        return base.Type;
      }
    }

    /// <summary>
    /// Returns the unit
    /// </summary>
    public new string Unit
    {
      get
      {
        IsValid();
        return base.Unit;
      }
    }

    /// <summary>
    /// Returns the value
    /// </summary>
    public new object Value
    {
      get
      {
        IsValid();
        return base.Value;
      }
      set
      {
        // Validation runs before the write as well, so base.Value is not assigned until IsValid()
        // has returned.
        IsValid();
        base.Value = value;
      }
    }
    /// <summary>
    /// Returns the ValueRestrictions
    /// </summary>
    public new object ValueRestrictions
    {
      get
      {
        IsValid();
        // The DiagDeviceExtensionInnerCall is held only for the inherited read and is disposed
        // when that read returns or throws. IsValid() runs outside this scope.
        using(new DiagDeviceExtensionInnerCall()) return base.ValueRestrictions;
      }
    }
    #endregion properties
  }
}
