/*
 * Three COM-visible types wrap diagnostic parameter data: a response parameter, a sorted
 * collection of the request parameters echoed in a response, and the item type of that collection.
 * Every explicit interface member first asks its instance's own STAInvoker whether the call must
 * be marshalled; if so, it wraps a call to the same interface member and returns what
 * m_STAInvoker.Call yields. Otherwise it reads the public or inherited member while an
 * AutomationFlag(true) object is alive in a using block. On the response parameter, the public
 * getters call IsValid before returning the AParameter value, so reads through its interface
 * members also get that check. A request parameter can be turned into a response request parameter
 * by the constructor that copies its properties.
 */
namespace torneTec.PlatformObjects.ECUDiagnostics2;

using torneTec.Common.Automation;
using torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses;
using torneTec.PlatformObjects.ECUDiagnostics2.Helpers;
using torneTec.PlatformObjects.ECUDiagnostics2.ObjectAccess;
using DataTypes = torneTec.PlatformManagement.Automation.ECUDiagnosticsParameterType;
using ECUDiagDataTypes = torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib.DataTypes;

/// <summary>
/// COM exposes this class only through IPmECUDiagnostics2ResponseParameter, because
/// ClassInterfaceType.None suppresses the generated class interface. The ExpandableObjectConverter
/// lets a property grid expand an instance into its properties.
/// </summary>
[System.Runtime.InteropServices.Guid("BF943E2D-386B-4275-A8EB-14384B6F2E70")]
[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
[System.Runtime.InteropServices.ComDefaultInterface(typeof(IPmECUDiagnostics2ResponseParameter))]
[System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
[System.Runtime.InteropServices.ComVisible(true)]
public class PmECUDiagnostics2ResponseParameter : AParameter, IPmECUDiagnostics2ResponseParameter
{
    #region Members

    /// <summary>
    /// Set once by the constructor and never replaced; ErrorInformation hands out this same
    /// reference.
    /// </summary>
    readonly PmECUDiagnostics2ParameterErrorInformation errorInformation;
    /// <summary>
    /// Each parameter instance owns its own invoker, which the explicit interface getters below use
    /// to decide whether a call has to be marshalled.
    /// </summary>
    STAInvoker m_STAInvoker = new STAInvoker();
    #endregion

    #region Constructors

    /// <summary>
    /// Every argument except errorInformation goes to AParameter in the same relative order;
    /// errorInformation is kept only in this class.
    /// </summary>
    public PmECUDiagnostics2ResponseParameter(string shortName, string longName, string description, string path, string semantic, DataTypes type, ECUDiagDataTypes deviceInternalType, string unit, object value, PmECUDiagnostics2ParameterErrorInformation errorInformation, ECUDiagnosticsValidityType validityType, AECUDiagnostics2Object valueRestrictions, DisplayModeFlags radix, string errorText) : base(shortName, longName, description, path, semantic, type, deviceInternalType, unit, value, validityType, valueRestrictions, radix, errorText)
    {
        this.errorInformation = errorInformation;
    }
    #endregion

    #region Properties

    /// <summary>
    /// When InvokeRequired is true, the lambda calls this same interface getter again, so the value
    /// is produced by the second branch once the call arrives where InvokeRequired is false. Inside
    /// the class, the simple name Description binds to the public property declared below, which
    /// hides the base one, so the read also goes through IsValid.
    /// </summary>
    string IPmECUDiagnostics2ResponseParameter.Description
    {
        get
        {
            if (m_STAInvoker.InvokeRequired)
            {
                // The lambda captures this, so the wrapper reads the same instance no matter which
                // thread runs it.
                STAInvoker.STACallWrapper<string> d = new(() => ((IPmECUDiagnostics2ResponseParameter)this).Description);
                return m_STAInvoker.Call(d);
            }

            // The flag object exists only for the duration of the read and is disposed when the
            // using block exits, including when the getter throws.
            using (new AutomationFlag(true))
            {
                return Description;
            }
        }
    }

    /// <summary>
    /// Same marshal-then-read pattern as Description; the concrete error-information object is
    /// returned through its interface type.
    /// </summary>
    IPmECUDiagnostics2ParameterErrorInformation IPmECUDiagnostics2ResponseParameter.ErrorInformation
    {
        get
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<IPmECUDiagnostics2ParameterErrorInformation> d = new(() => ((IPmECUDiagnostics2ResponseParameter)this).ErrorInformation);
                return m_STAInvoker.Call(d);
            }

            using (new AutomationFlag(true))
            {
                return ErrorInformation;
            }
        }
    }

    string IPmECUDiagnostics2ResponseParameter.LongName
    {
        get
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<string> d = new(() => ((IPmECUDiagnostics2ResponseParameter)this).LongName);
                return m_STAInvoker.Call(d);
            }

            using (new AutomationFlag(true))
            {
                return LongName;
            }
        }
    }

    string IPmECUDiagnostics2ResponseParameter.Path
    {
        get
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<string> d = new(() => ((IPmECUDiagnostics2ResponseParameter)this).Path);
                return m_STAInvoker.Call(d);
            }

            using (new AutomationFlag(true))
            {
                return Path;
            }
        }
    }

    /// <summary>
    /// No public Radix is declared in this class, so Radix here resolves to the AParameter member,
    /// and this class adds no IsValid call before it. The constructor received the radix as
    /// DisplayModeFlags, but the value is exposed here as ECUDiagnosticsRadixType.
    /// </summary>
    ECUDiagnosticsRadixType IPmECUDiagnostics2ResponseParameter.Radix
    {
        get
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<ECUDiagnosticsRadixType> d = new(() => ((IPmECUDiagnostics2ResponseParameter)this).Radix);
                return m_STAInvoker.Call(d);
            }

            using (new AutomationFlag(true))
            {
                return Radix;
            }
        }
    }

    string IPmECUDiagnostics2ResponseParameter.Semantic
    {
        get
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<string> d = new(() => ((IPmECUDiagnostics2ResponseParameter)this).Semantic);
                return m_STAInvoker.Call(d);
            }

            using (new AutomationFlag(true))
            {
                return Semantic;
            }
        }
    }

    string IPmECUDiagnostics2ResponseParameter.ShortName
    {
        get
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<string> d = new(() => ((IPmECUDiagnostics2ResponseParameter)this).ShortName);
                return m_STAInvoker.Call(d);
            }

            using (new AutomationFlag(true))
            {
                return ShortName;
            }
        }
    }

    ECUDiagnosticsParameterType IPmECUDiagnostics2ResponseParameter.Type
    {
        get
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<ECUDiagnosticsParameterType> d = new(() => ((IPmECUDiagnostics2ResponseParameter)this).Type);
                return m_STAInvoker.Call(d);
            }

            using (new AutomationFlag(true))
            {
                return Type;
            }
        }
    }

    string IPmECUDiagnostics2ResponseParameter.Unit
    {
        get
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<string> d = new(() => ((IPmECUDiagnostics2ResponseParameter)this).Unit);
                return m_STAInvoker.Call(d);
            }

            using (new AutomationFlag(true))
            {
                return Unit;
            }
        }
    }

    /// <summary>
    /// Validity resolves to the AParameter member because this class declares none, so no IsValid
    /// call is added by this class.
    /// </summary>
    ECUDiagnosticsValidityType IPmECUDiagnostics2ResponseParameter.Validity
    {
        get
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<ECUDiagnosticsValidityType> d = new(() => ((IPmECUDiagnostics2ResponseParameter)this).Validity);
                return m_STAInvoker.Call(d);
            }

            using (new AutomationFlag(true))
            {
                return Validity;
            }
        }
    }

    /// <summary>
    /// Value binds to the public Value below, so this interface read is checked by IsValid before
    /// the stored value is returned.
    /// </summary>
    object IPmECUDiagnostics2ResponseParameter.Value
    {
        get
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<object> d = new(() => ((IPmECUDiagnostics2ResponseParameter)this).Value);
                return m_STAInvoker.Call(d);
            }

            using (new AutomationFlag(true))
            {
                return Value;
            }
        }
    }

    /// <summary>
    /// ValueRestrictions comes from AParameter and is handed to COM clients as a plain object. It
    /// holds whatever AECUDiagnostics2Object the constructor received.
    /// </summary>
    object IPmECUDiagnostics2ResponseParameter.ValueRestrictions
    {
        get
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<object> d = new(() => ((IPmECUDiagnostics2ResponseParameter)this).ValueRestrictions);
                return m_STAInvoker.Call(d);
            }

            using (new AutomationFlag(true))
            {
                return ValueRestrictions;
            }
        }
    }

    #endregion

    #region Public Members

    /// <summary>
    /// Gets the description of the value.
    /// </summary>
    /// <exception cref="ECUDiagnosticsException"> If this this object is invalid. </exception>
    /// 
    public string Description
    {
        get
        {
            // The result of IsValid is ignored; the call is made only for its side effect, so it
            // must stay before the return.
            IsValid();
            // base.Description is named explicitly, because a plain Description here would call
            // this property again and recurse.
            return base.Description;
        }
    }

    /// <summary>
    /// Gets the error information.
    /// </summary>
    /// <exception cref="ECUDiagnosticsException"> If this this object is invalid. </exception>
    /// 
    public PmECUDiagnostics2ParameterErrorInformation ErrorInformation
    {
        get
        {
            // The validity check runs before the DiagDeviceExtensionInnerCall scope is opened, so
            // an invalid object fails without entering that scope.
            IsValid();
            // The scope object is disposed when the using block exits, which happens after the
            // field has been read and the return value fixed.
            using (new DiagDeviceExtensionInnerCall())
            {
                return errorInformation;
            }
        }
    }

    /// <summary>
    /// Gets the long name of the value.
    /// </summary>
    /// <exception cref="ECUDiagnosticsException"> If this this object is invalid. </exception>
    /// 
    public string LongName
    {
        get
        {
            IsValid();
            return base.LongName;
        }
    }

    /// <summary>
    /// Gets the path of the value.
    /// </summary>
    /// <exception cref="ECUDiagnosticsException"> If this this object is invalid. </exception>
    /// 
    public string Path
    {
        get
        {
            IsValid();
            return base.Path;
        }
    }

    /// <summary>
    /// Gets the semantic of the value.
    /// </summary>
    /// <exception cref="ECUDiagnosticsException"> If this this object is invalid. </exception>
    /// 
    public string Semantic
    {
        get
        {
            IsValid();
            return base.Semantic;
        }
    }

    /// <summary>
    /// Gets the short name of the value.
    /// </summary>
    /// <exception cref="ECUDiagnosticsException"> If this this object is invalid. </exception>
    /// 
    public string ShortName
    {
        get
        {
            IsValid();
            return base.ShortName;
        }
    }

    /// <summary>
    /// Gets the data type  of the value.
    /// </summary>
    /// <exception cref="ECUDiagnosticsException"> If this this object is invalid. </exception>
    /// 
    public DataTypes Type
    {
        get
        {
            IsValid();
            // Returns the type given to the constructor as DataTypes, an alias of
            // ECUDiagnosticsParameterType, so the interface getter needs no conversion.
            return base.Type;
        }
    }

    /// <summary>
    /// Gets the unit of the parameter if it is a scalled value.
    /// </summary>
    /// <exception cref="ECUDiagnosticsException"> If this this object is invalid. </exception>
    /// 
    public string Unit
    {
        get
        {
            IsValid();
            return base.Unit;
        }
    }

    /// <summary>
    /// Gets the value of the parameter.
    /// </summary>
    /// <exception cref="ECUDiagnosticsException"> If this object is invalid. </exception>
    /// 
    public object Value
    {
        get
        {
            IsValid();
            return base.Value;
        }
    }

    /// <summary>
    /// This property is write-only and has no interface counterpart. Unlike the getters, it neither
    /// calls IsValid nor marshals through the STAInvoker.
    /// </summary>
    public object ValueWithoutRangeCheck
    {
        set
        {
            // The right-hand value is the setter's implicit argument, and this.value is the
            // inherited field. The argument is converted with the stored parameter type and
            // device-internal data type before it replaces the field.
            this.value = DiagDeviceExtension2Constants.ConvertParameterValue(value, this.type, this.deviceInternalDataType);
        }
    }
    #endregion
}

/// <summary>
/// Represents a collection of request parameters of a response.
/// </summary>
[System.Runtime.InteropServices.Guid("4978A26C-5B0C-483D-922B-49075958E5E8")]
[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
[System.Runtime.InteropServices.ComDefaultInterface(typeof(IPmECUDiagnostics2ResponseRequestParameters))]
[System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
[System.Runtime.InteropServices.ComVisible(true)]
public class PmECUDiagnostics2ResponseRequestParameters : ADuplicatedNamedItemCollection<PmECUDiagnostics2ResponseRequestParameter>, IPmECUDiagnostics2ResponseRequestParameters
{
    /// <summary>
    /// The collection has its own invoker, separate from those of the items it holds.
    /// </summary>
    private STAInvoker m_STAInvoker = new STAInvoker();
    public PmECUDiagnostics2ResponseRequestParameters() : base()
    {
        // Turns on the base collection's SortItems option when the collection is built, before any
        // item can be added.
        this.SortItems = true;
    }

    /// <summary>
    /// Count binds to the collection's own Count, so this explicit member only adds marshalling and
    /// the automation flag.
    /// </summary>
    int IPmECUDiagnostics2ResponseRequestParameters.Count
    {
        get
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<int> d = new(() => ((IPmECUDiagnostics2ResponseRequestParameters)this).Count);
                return m_STAInvoker.Call(d);
            }

            using (new AutomationFlag(true))
            {
                return Count;
            }
        }
    }

    /// <summary>
    /// The wrapper is built from this explicit method as a method group, and Call receives Item
    /// separately, so the argument travels with the marshalled call.
    /// </summary>
    bool IPmECUDiagnostics2ResponseRequestParameters.Contains(object Item)
    {
        if (m_STAInvoker.InvokeRequired)
        {
            STAInvoker.STACallWrapper<bool, object> d = new(((IPmECUDiagnostics2ResponseRequestParameters)this).Contains);
            return m_STAInvoker.Call(d, Item);
        }

        using (new AutomationFlag(true))
        {
            // The simple name Contains cannot reach the explicit interface method, so it binds to
            // the base collection's Contains.
            return Contains(Item);
        }
    }

    /// <summary>
    /// The enumerator is created on whichever side runs the unmarshalled branch, and that object is
    /// returned to the caller.
    /// </summary>
    System.Collections.IEnumerator IPmECUDiagnostics2ResponseRequestParameters.GetEnumerator()
    {
        if (m_STAInvoker.InvokeRequired)
        {
            STAInvoker.STACallWrapper<System.Collections.IEnumerator> d = new(((IPmECUDiagnostics2ResponseRequestParameters)this).GetEnumerator);
            return m_STAInvoker.Call(d);
        }

        using (new AutomationFlag(true))
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// The parameter is named Item, the same as the method, so the lookup on the direct path needs
    /// the this qualifier.
    /// </summary>
    IPmECUDiagnostics2ResponseRequestParameter IPmECUDiagnostics2ResponseRequestParameters.Item(object Item)
    {
        if (m_STAInvoker.InvokeRequired)
        {
            // The method group refers to this explicit interface member, so a marshalled call
            // re-enters it with the same key.
            STAInvoker.STACallWrapper<IPmECUDiagnostics2ResponseRequestParameter, object> d = new(((IPmECUDiagnostics2ResponseRequestParameters)this).Item);
            return m_STAInvoker.Call(d, Item);
        }

        using (new AutomationFlag(true))
        {
            // A bare Item would name the object parameter, which cannot be invoked, so this.Item
            // is required. Explicit interface members are not reachable through this, so the call
            // goes to the base collection's Item, and its result is returned as
            // IPmECUDiagnostics2ResponseRequestParameter.
            return this.Item(Item);
        }
    }
}

/// <summary>
/// Represents a request parameter of a response.
/// </summary>
[System.Runtime.InteropServices.Guid("C69D27FD-BC73-471D-B741-96109CC99381")]
[System.Runtime.InteropServices.ComDefaultInterface(typeof(IPmECUDiagnostics2ResponseRequestParameter))]
[System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
[System.Runtime.InteropServices.ComVisible(true)]
public class PmECUDiagnostics2ResponseRequestParameter : AParameter, IPmECUDiagnostics2ResponseRequestParameter
{
    /// <summary>
    /// Per-instance invoker used only by the explicit interface getters of this item type.
    /// </summary>
    private STAInvoker m_STAInvoker = new STAInvoker();

    /// <summary>
    /// The parameters come in a different order from AParameter's: valueRestrictions, radix,
    /// validity are passed on as validity, valueRestrictions, radix. A call that swaps two
    /// arguments of the same type, such as the strings, still compiles, so the positions must be
    /// watched.
    /// </summary>
    public PmECUDiagnostics2ResponseRequestParameter(string shortName, string longName, string description, string path, string semantic, DataTypes type, ECUDiagDataTypes deviceInternalType, string unit, object value, AECUDiagnostics2Object valueRestrictions, DisplayModeFlags radix, ECUDiagnosticsValidityType validity, string errorText) : base(shortName, longName, description, path, semantic, type, deviceInternalType, unit, value, validity, valueRestrictions, radix, errorText)
    {
    }

    /// <summary>
    /// Each property of requestParameter is read once, at construction, and passed to the main
    /// constructor, with null for the value restrictions and RadixInternal as the radix. A null
    /// requestParameter throws NullReferenceException while those arguments are evaluated, before
    /// any constructor body runs.
    /// </summary>
    public PmECUDiagnostics2ResponseRequestParameter(PmECUDiagnostics2RequestParameter requestParameter) : this(requestParameter.ShortName, requestParameter.LongName, requestParameter.Description, requestParameter.Path, requestParameter.Semantic,
        requestParameter.Type, requestParameter.DeviceInternalDataType, requestParameter.Unit, requestParameter.Value, null, requestParameter.RadixInternal, requestParameter.Validity, requestParameter.ErrorText)
    {
    }

    /// <summary>
    /// This class declares no public properties of its own, so Description and the other simple
    /// names in these getters resolve to the AParameter members. No IsValid call is added here, in
    /// contrast to the response parameter.
    /// </summary>
    string IPmECUDiagnostics2ResponseRequestParameter.Description
    {
        get
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<string> d = new(() => ((IPmECUDiagnostics2ResponseRequestParameter)this).Description);
                return m_STAInvoker.Call(d);
            }

            using (new AutomationFlag(true))
            {
                return Description;
            }
        }
    }

    string IPmECUDiagnostics2ResponseRequestParameter.LongName
    {
        get
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<string> d = new(() => ((IPmECUDiagnostics2ResponseRequestParameter)this).LongName);
                return m_STAInvoker.Call(d);
            }

            using (new AutomationFlag(true))
            {
                return LongName;
            }
        }
    }

    string IPmECUDiagnostics2ResponseRequestParameter.Path
    {
        get
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<string> d = new(() => ((IPmECUDiagnostics2ResponseRequestParameter)this).Path);
                return m_STAInvoker.Call(d);
            }

            using (new AutomationFlag(true))
            {
                return Path;
            }
        }
    }

    /// <summary>
    /// The radix is read from AParameter as ECUDiagnosticsRadixType. For instances copied from a
    /// request parameter, it was taken from that parameter's RadixInternal.
    /// </summary>
    ECUDiagnosticsRadixType IPmECUDiagnostics2ResponseRequestParameter.Radix
    {
        get
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<ECUDiagnosticsRadixType> d = new(() => ((IPmECUDiagnostics2ResponseRequestParameter)this).Radix);
                return m_STAInvoker.Call(d);
            }

            using (new AutomationFlag(true))
            {
                return Radix;
            }
        }
    }

    string IPmECUDiagnostics2ResponseRequestParameter.Semantic
    {
        get
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<string> d = new(() => ((IPmECUDiagnostics2ResponseRequestParameter)this).Semantic);
                return m_STAInvoker.Call(d);
            }

            using (new AutomationFlag(true))
            {
                return Semantic;
            }
        }
    }

    string IPmECUDiagnostics2ResponseRequestParameter.ShortName
    {
        get
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<string> d = new(() => ((IPmECUDiagnostics2ResponseRequestParameter)this).ShortName);
                return m_STAInvoker.Call(d);
            }

            using (new AutomationFlag(true))
            {
                return ShortName;
            }
        }
    }

    ECUDiagnosticsParameterType IPmECUDiagnostics2ResponseRequestParameter.Type
    {
        get
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<ECUDiagnosticsParameterType> d = new(() => ((IPmECUDiagnostics2ResponseRequestParameter)this).Type);
                return m_STAInvoker.Call(d);
            }

            using (new AutomationFlag(true))
            {
                return Type;
            }
        }
    }

    string IPmECUDiagnostics2ResponseRequestParameter.Unit
    {
        get
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<string> d = new(() => ((IPmECUDiagnostics2ResponseRequestParameter)this).Unit);
                return m_STAInvoker.Call(d);
            }

            using (new AutomationFlag(true))
            {
                return Unit;
            }
        }
    }

    /// <summary>
    /// Returns the validity passed to the constructor, which the copy constructor takes from
    /// requestParameter.Validity.
    /// </summary>
    ECUDiagnosticsValidityType IPmECUDiagnostics2ResponseRequestParameter.Validity
    {
        get
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<ECUDiagnosticsValidityType> d = new(() => ((IPmECUDiagnostics2ResponseRequestParameter)this).Validity);
                return m_STAInvoker.Call(d);
            }

            using (new AutomationFlag(true))
            {
                return Validity;
            }
        }
    }

    /// <summary>
    /// Same marshal-then-read pattern as the other getters; the AParameter value is handed out as a
    /// plain object, and for a copied request parameter it is the value read from
    /// requestParameter.Value at construction.
    /// </summary>
    object IPmECUDiagnostics2ResponseRequestParameter.Value
    {
        get
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<object> d = new(() => ((IPmECUDiagnostics2ResponseRequestParameter)this).Value);
                return m_STAInvoker.Call(d);
            }

            using (new AutomationFlag(true))
            {
                return Value;
            }
        }
    }
}
