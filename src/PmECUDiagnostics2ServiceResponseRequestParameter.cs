using torneTec.PlatformManagement.Automation;
using torneTec.PlatformManagement.PlatformObjects;
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;


namespace torneTec.PlatformObjects.ECUDiagnostics2
{
  using Common = torneTec.Common;

  #region classes

  /// <summary>
  ///  This class specifies a parameter that is generated based on a service request.
  /// </summary>
  [ComVisible(true)]
  [TypeConverterAttribute(typeof(ExpandableObjectConverter))]
  [ComDefaultInterface(typeof(IPmECUDiagnostics2ServiceResponseRequestParameter))]
  [ClassInterface(ClassInterfaceType.None)]
  [Guid("BDF08E4F-EA09-494B-A2EC-11A8EB43A48C")]
  public class PmECUDiagnostics2ServiceResponseRequestParameter : torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses.AParameter, torneTec.PlatformManagement.Automation.IPmECUDiagnostics2ServiceResponseRequestParameter
  {
    #region private_field_members
    /// <summary>
    /// These are copied once in either constructor and never changed. Unlike the response
    /// parameter, this class carries no error information or DTC.
    /// </summary>
    private readonly int bitLength;
    private readonly int bitPosition;
    private readonly int bytePosition;

    #endregion private_field_members

    /// <summary>
    /// Each instance has its own invoker. Each explicit getter uses it to move the read to the STA
    /// thread when InvokeRequired is true.
    /// </summary>
    private Common.Automation.STAInvoker m_STAInvoker = new Common.Automation.STAInvoker();

    #region  constructors 
    /// <summary>
    /// Initializes a new instance of the <see cref="PmECUDiagnostics2ServiceResponseRequestParameter" /> class.
    /// </summary>
    /// <param name="shortName">Short name.</param>
    /// <param name="longName">Long name.</param>
    /// <param name="description">Description.</param>
    /// <param name="path">Path.</param>
    /// <param name="semantic">Semantic.</param>
    /// <param name="type">Parameter type.</param>
    /// <param name="deviceInternalType">Parameter device internal data type.</param>
    /// <param name="unit">Unit.</param>
    /// <param name="value">Value.</param>
    /// <param name="bitPosition">Bit position.</param>
    /// <param name="bytePosition">Byte position.</param>
    /// <param name="bitLength">Bit length.</param>
    /// <param name="validityType">Validity.</param>
    /// <param name="valueRestrictions">Value restrictions.</param>
    /// <param name="radix">Radix.</param>
    /// <param name="errorText">Error text.</param>
    public PmECUDiagnostics2ServiceResponseRequestParameter(string shortName, string longName, string description, string path, string semantic, ECUDiagnosticsParameterType type, Common.InterfaceDefinitions.DiagnosticInterfacesLib.DataTypes deviceInternalType, string unit, object value, int bitPosition, int bytePosition, int bitLength, ECUDiagnosticsValidityType validityType, torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses.AECUDiagnostics2Object valueRestrictions, Common.InterfaceDefinitions.DiagnosticInterfacesLib.DisplayModeFlags radix, string errorText)
      : base(shortName, longName, description, path, semantic, type, deviceInternalType, unit, value, validityType, valueRestrictions, radix, errorText)
    {
      // The values are stored as given, with no range check. Bit position and byte position are
      // kept as separate values and never combined here.
      this.bitPosition = bitPosition;
      this.bytePosition = bytePosition;
      this.bitLength = bitLength;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="PmECUDiagnostics2ServiceResponseRequestParameter" /> class.
    /// </summary>
    /// <param name="requestParameter">Correspondning request parameter.</param>
    public PmECUDiagnostics2ServiceResponseRequestParameter( PmECUDiagnostics2ServiceRequestParameter requestParameter )
      : base( requestParameter.ShortName, requestParameter.LongName, requestParameter.Description, requestParameter.Path, requestParameter.Semantic,
        requestParameter.Type, requestParameter.DeviceInternalDataType, requestParameter.Unit, requestParameter.Value, requestParameter.Validity, null, requestParameter.RadixInternal, requestParameter.ErrorText)
    {
      // This constructor builds the response-side copy of a request parameter. A null
      // requestParameter throws NullReferenceException while the base arguments are evaluated,
      // before this body runs. Objects built this way always have null value restrictions, and
      // their radix comes from RadixInternal. The ints are copied, so later changes to
      // requestParameter's positions do not reach this object.
      this.bitPosition = requestParameter.BitPosition;
      this.bytePosition = requestParameter.BytePosition;
      this.bitLength = requestParameter.BitLength;
    }
    #endregion constructors

    #region IPmECUDiagnostics2ServiceResponseRequestParameter Struktur
    /// <summary>
    /// Gets the bit length.
    /// </summary>
    /// <value>
    /// The bit length.
    /// </value>
    int IPmECUDiagnostics2ServiceResponseRequestParameter.BitLength
    {
      // The lambda calls this same explicit getter through the interface cast. The invoker runs it
      // on its own thread, where InvokeRequired is false, so the read falls through to the flagged
      // branch. Because the lambda is compiled, renaming the property is checked at build time.
      get
      {
        if( m_STAInvoker.InvokeRequired )
        {
          Common.Automation.STAInvoker.STACallWrapper<int> getter = () => ( (IPmECUDiagnostics2ServiceResponseRequestParameter)this ).BitLength;
          return m_STAInvoker.Call( getter );
        }
        // this.BitLength is the public property, not the explicit one, so the call does not
        // recurse.
        using( new Common.Automation.AutomationFlag( true ) )  //< prevent change events, all collection have their own ..
          return this.BitLength;
      }
    }

    /// <summary>
    /// Gets the bit position.
    /// </summary>
    /// <value>
    /// The bit position.
    /// </value>
    int IPmECUDiagnostics2ServiceResponseRequestParameter.BitPosition
    {
      get
      {
        if( m_STAInvoker.InvokeRequired )
        {
          Common.Automation.STAInvoker.STACallWrapper<int> getter = () => ( (IPmECUDiagnostics2ServiceResponseRequestParameter)this ).BitPosition;
          return m_STAInvoker.Call( getter );
        }
        using( new Common.Automation.AutomationFlag( true ) )  //< prevent change events, all collection have their own ..
          return this.BitPosition;
      }
    }

    /// <summary>
    /// Gets the byte position.
    /// </summary>
    /// <value>
    /// The byte position.
    /// </value>
    int IPmECUDiagnostics2ServiceResponseRequestParameter.BytePosition
    {
      get
      {
        if( m_STAInvoker.InvokeRequired )
        {
          Common.Automation.STAInvoker.STACallWrapper<int> getter = () => ( (IPmECUDiagnostics2ServiceResponseRequestParameter)this ).BytePosition;
          return m_STAInvoker.Call( getter );
        }
        using( new Common.Automation.AutomationFlag( true ) )  //< prevent change events, all collection have their own ..
          return this.BytePosition;
      }
    }

    /// <summary>
    /// Gets the description of the parameter.
    /// </summary>
    /// <value>
    /// The parameter description.
    /// </value>
    string IPmECUDiagnostics2ServiceResponseRequestParameter.Description
    {
      // Description, LongName, Path, Semantic, ShortName, Type, Unit, Validity and Value come from
      // the AParameter base. The base is set from the constructor arguments or from the copied
      // request parameter.
      get
      {
        if( m_STAInvoker.InvokeRequired )
        {
          Common.Automation.STAInvoker.STACallWrapper<string> getter = () => ( (IPmECUDiagnostics2ServiceResponseRequestParameter)this ).Description;
          return m_STAInvoker.Call( getter );
        }
        using( new Common.Automation.AutomationFlag( true ) )  //< prevent change events, all collection have their own ..
          return this.Description;
      }
    }

    /// <summary>
    /// Gets the long name of the parameter.
    /// </summary>
    /// <value>
    /// The parameter long name.
    /// </value>
    string IPmECUDiagnostics2ServiceResponseRequestParameter.LongName
    {
      get
      {
        if( m_STAInvoker.InvokeRequired )
        {
          Common.Automation.STAInvoker.STACallWrapper<string> getter = () => ( (IPmECUDiagnostics2ServiceResponseRequestParameter)this ).LongName;
          return m_STAInvoker.Call( getter );
        }
        using( new Common.Automation.AutomationFlag( true ) )  //< prevent change events, all collection have their own ..
          return this.LongName;
      }
    }

    /// <summary>
    /// Gets the diagnostic path.
    /// </summary>
    /// <value>
    /// The diagnostic path.
    /// </value>
    string IPmECUDiagnostics2ServiceResponseRequestParameter.Path
    {
      get
      {
        if( m_STAInvoker.InvokeRequired )
        {
          Common.Automation.STAInvoker.STACallWrapper<string> getter = () => ( (IPmECUDiagnostics2ServiceResponseRequestParameter)this ).Path;
          return m_STAInvoker.Call( getter );
        }
        using( new Common.Automation.AutomationFlag( true ) )  //< prevent change events, all collection have their own ..
          return this.Path;
      }
    }

    /// <summary>
    /// Gets the radix of the service request parameters. The radix specifies the numbering system (HEX, DEC, IEEE_FLOAT_ SINGLE, IEEE_FLOAT_ DOUBLE, BIN, OCT, CHAR, or STRING).
    /// </summary>
    /// <value>
    /// The parameter radix. Supported values:
    /// <para>
    /// ECUDiagnosticsRadixType_BIN,
    /// ECUDiagnosticsRadixType_CHARACTER,
    /// ECUDiagnosticsRadixType_DECIMAL,
    /// ECUDiagnosticsRadixType_HEXADECIMAL,
    /// ECUDiagnosticsRadixType_IEEE_FLOAT_DOUBLE,
    /// ECUDiagnosticsRadixType_IEEE_FLOAT_SINGLE,
    /// ECUDiagnosticsRadixType_OCTAL,
    /// ECUDiagnosticsRadixType_STRING
    /// </para>
    /// </value>
    ECUDiagnosticsRadixType IPmECUDiagnostics2ServiceResponseRequestParameter.Radix
    {
      // The base received a DisplayModeFlags radix, taken from RadixInternal in the copy
      // constructor. This getter returns the base Radix as ECUDiagnosticsRadixType without
      // converting it here.
      get
      {
        if( m_STAInvoker.InvokeRequired )
        {
          Common.Automation.STAInvoker.STACallWrapper<ECUDiagnosticsRadixType> getter = () => ( (IPmECUDiagnostics2ServiceResponseRequestParameter)this ).Radix;
          return m_STAInvoker.Call( getter );
        }
        using( new Common.Automation.AutomationFlag( true ) )  //< prevent change events, all collection have their own ..
          return this.Radix;
      }
    }

    /// <summary>
    /// Gets the semantic of the parameter.
    /// </summary>
    /// <value>
    /// The parameter semantic.
    /// </value>
    string IPmECUDiagnostics2ServiceResponseRequestParameter.Semantic
    {
      get
      {
        if( m_STAInvoker.InvokeRequired )
        {
          Common.Automation.STAInvoker.STACallWrapper<string> getter = () => ( (IPmECUDiagnostics2ServiceResponseRequestParameter)this ).Semantic;
          return m_STAInvoker.Call( getter );
        }
        using( new Common.Automation.AutomationFlag( true ) )  //< prevent change events, all collection have their own ..
          return this.Semantic;
      }
    }

    /// <summary>
    /// Gets the short name of the parameter.
    /// </summary>
    /// <value>
    /// The parameter short name.
    /// </value>
    string IPmECUDiagnostics2ServiceResponseRequestParameter.ShortName
    {
      get
      {
        if( m_STAInvoker.InvokeRequired )
        {
          Common.Automation.STAInvoker.STACallWrapper<string> getter = () => ( (IPmECUDiagnostics2ServiceResponseRequestParameter)this ).ShortName;
          return m_STAInvoker.Call( getter );
        }
        using( new Common.Automation.AutomationFlag( true ) )  //< prevent change events, all collection have their own ..
          return this.ShortName;
      }
    }

    /// <summary>
    /// Gets the type of the parameter.
    /// </summary>
    /// <value>
    /// The parameter type. Supported values:
    /// <para>
    /// ECUDiagnosticsParameterType_BINARY,
    /// ECUDiagnosticsParameterType_FILE,
    /// ECUDiagnosticsParameterType_NUMERICAL,
    /// ECUDiagnosticsParameterType_STRING,
    /// ECUDiagnosticsParameterType_UNKNOWN.
    /// </para>
    /// </value>
    ECUDiagnosticsParameterType IPmECUDiagnostics2ServiceResponseRequestParameter.Type
    {
      get
      {
        if( m_STAInvoker.InvokeRequired )
        {
          Common.Automation.STAInvoker.STACallWrapper<ECUDiagnosticsParameterType> getter = () => ( (IPmECUDiagnostics2ServiceResponseRequestParameter)this ).Type;
          return m_STAInvoker.Call( getter );
        }
        using( new Common.Automation.AutomationFlag( true ) )  //< prevent change events, all collection have their own ..
          return this.Type;
      }
    }

    /// <summary>
    /// Gets the unit of the parameter. If no unit is defined, an empty string is returned. If numerical enumerations are defined for this parameter, then the unit is determined based on the enumeration that has been selected for this parameter.
    /// </summary>
    /// <value>
    /// The parameter unit.
    /// </value>
    string IPmECUDiagnostics2ServiceResponseRequestParameter.Unit
    {
      get
      {
        if( m_STAInvoker.InvokeRequired )
        {
          Common.Automation.STAInvoker.STACallWrapper<string> getter = () => ( (IPmECUDiagnostics2ServiceResponseRequestParameter)this ).Unit;
          return m_STAInvoker.Call( getter );
        }
        using( new Common.Automation.AutomationFlag( true ) )  //< prevent change events, all collection have their own ..
          return this.Unit;
      }
    }

    /// <summary>
    /// Gets the validity of the parameter value.
    /// </summary>
    /// <value>
    /// Validity of the parameter value. Supported values:
    /// <para>
    /// ECUDiagnosticsValidityType_INVALID,
    /// ECUDiagnosticsValidityType_UNCHECKED,
    /// ECUDiagnosticsValidityType_UNDEFINED,
    /// ECUDiagnosticsValidityType_VALID.
    /// </para>
    /// </value>
    ECUDiagnosticsValidityType IPmECUDiagnostics2ServiceResponseRequestParameter.Validity
    {
      get
      {
        if( m_STAInvoker.InvokeRequired )
        {
          Common.Automation.STAInvoker.STACallWrapper<ECUDiagnosticsValidityType> getter = () => ( (IPmECUDiagnostics2ServiceResponseRequestParameter)this ).Validity;
          return m_STAInvoker.Call( getter );
        }
        using( new Common.Automation.AutomationFlag( true ) )  //< prevent change events, all collection have their own ..
          return this.Validity;
      }
    }
    /// <summary>
    /// Gets the value of the parameter.
    /// </summary>
    /// <value>
    /// Value of the service request parameter. Supported data types:
    /// <para>
    /// Byte,
    /// Int16,
    /// Int32,
    /// Int64,
    /// SByte,
    /// Single.
    /// </para>
    /// </value>
    object IPmECUDiagnostics2ServiceResponseRequestParameter.Value
    {
      get
      {
        if( m_STAInvoker.InvokeRequired )
        {
          Common.Automation.STAInvoker.STACallWrapper<object> getter = () => ( (IPmECUDiagnostics2ServiceResponseRequestParameter)this ).Value;
          return m_STAInvoker.Call( getter );
        }
        using( new Common.Automation.AutomationFlag( true ) )  //< prevent change events, all collection have their own ..
          return this.Value;
      }
    }
    #endregion IPmECUDiagnostics2ServiceResponseRequestParameter Struktur

    #region public properties
    /// <summary>
    /// Gets the bit length.
    /// </summary>
    /// <value>
    /// The bit length.
    /// </value>
    public int BitLength
    {
      // The public getters read the fields directly. They neither marshal to the STA thread nor
      // raise the automation flag.
      get
      {
        return this.bitLength;
      }
    }

    /// <summary>
    /// Gets the bit position.
    /// </summary>
    /// <value>
    /// The bit position.
    /// </value>
    public int BitPosition
    {
      get
      {
        return this.bitPosition;
      }
    }

    /// <summary>
    /// Gets the byte position.
    /// </summary>
    /// <value>
    /// The byte position.
    /// </value>
    public int BytePosition
    {
      get
      {
        return this.bytePosition;
      }
    }

    #endregion public properties
  }
  #endregion classes
}
