/*
 * Holds one flash data block: its names and description, a data file path, a late-binding flag
 * fixed at construction, and optional links to a logical link and a flash session. COM clients use
 * the explicit IPmECUDiagnostics2FlashDataBlock members. Those pass through m_STAInvoker when it
 * is required, then forward to the public members, which run IsValid and read inside a
 * DiagDeviceExtensionInnerCall scope. UpdateValues refreshes an existing block from a newer one
 * and keeps the current link and session when the newer block has none.
 */
using System;
using torneTec.Common.Automation;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses;
using torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess;
using torneTec.PlatformObjects.ECUDiagnostics2.ObjectAccess;

namespace torneTec.PlatformObjects.ECUDiagnostics2
{
 [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
 [System.Runtime.InteropServices.ComDefaultInterface(typeof(IPmECUDiagnostics2FlashDataBlock))]
 [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
 [System.Runtime.InteropServices.Guid("EB3D657F-6575-42E7-91B5-CDE809CE0056")]
 [System.Runtime.InteropServices.ComVisible(true)]
 public class PmECUDiagnostics2FlashDataBlock : ANamedObject, IPmECUDiagnostics2FlashDataBlock
 {
  #region Implementation details

  /// <summary>
  /// Data file path; it can be replaced later only when lateBound is true (see the DataFile
  /// setter).
  /// </summary>
  private string dataFile;
  private readonly bool lateBound;
  /// <summary>
  /// Null until set through LogicalLink or taken over by UpdateValues.
  /// </summary>
  private PmECUDiagnostics2ActiveLogicalLink logicalLink = null;

  /// <summary>
  /// Each explicit interface member asks this per-instance invoker whether the call must be routed
  /// through it instead of running directly.
  /// </summary>
  private torneTec.Common.Automation.STAInvoker m_STAInvoker = new torneTec.Common.Automation.STAInvoker();

  /// <summary>
  /// When InvokeRequired is true, the getter and setter re-enter this same explicit member through
  /// m_STAInvoker. Otherwise they forward to the public DataFile inside an AutomationFlag(true)
  /// scope, which is disposed on exit even if an exception is thrown. Every explicit member in this
  /// class follows this two-branch pattern.
  /// </summary>
  string IPmECUDiagnostics2FlashDataBlock.DataFile
  {
   get
   {
    if (m_STAInvoker.InvokeRequired)
    {
     torneTec.Common.Automation.STAInvoker.STACallWrapper<string> _stfInvoker = new torneTec.Common.Automation.STAInvoker.STACallWrapper<string> (
                    () => ((IPmECUDiagnostics2FlashDataBlock)this).DataFile );
     return m_STAInvoker.Call<string>(_stfInvoker);
    }
    using ( torneTec.Common.Automation.AutomationFlag a = new torneTec.Common.Automation.AutomationFlag (true) )
    {
      // Simple member access on this cannot reach an explicit interface implementation, so this
      // binds to the public DataFile and does not recurse.
      return this.DataFile;
    }
   }
   set
   {
    if (m_STAInvoker.InvokeRequired)
    {
     torneTec.Common.Automation.STAInvoker.STACallWrapperVoid<string> _stfInvoker = new torneTec.Common.Automation.STAInvoker.STACallWrapperVoid<string> (
                    v => ((IPmECUDiagnostics2FlashDataBlock)this).DataFile = v );
     // The wrapper gets the value as its argument, so the re-entered call assigns the same value;
     // the return then skips the direct branch.
     m_STAInvoker.Call<string>(_stfInvoker, value);
     return;
    }
    using ( torneTec.Common.Automation.AutomationFlag a = new torneTec.Common.Automation.AutomationFlag (true) )
    {
      this.DataFile = value;
    }
   }
  }

  string IPmECUDiagnostics2FlashDataBlock.Description
  {
   get
   {
    if (m_STAInvoker.InvokeRequired)
    {
     torneTec.Common.Automation.STAInvoker.STACallWrapper<string> _stfInvoker = new torneTec.Common.Automation.STAInvoker.STACallWrapper<string> (
                    () => ((IPmECUDiagnostics2FlashDataBlock)this).Description );
     return m_STAInvoker.Call<string>(_stfInvoker);
    }
    using ( torneTec.Common.Automation.AutomationFlag a = new torneTec.Common.Automation.AutomationFlag (true) )
    {
      return this.Description;
    }
   }
  }

  bool IPmECUDiagnostics2FlashDataBlock.Latebound
  {
   get
   {
    if (m_STAInvoker.InvokeRequired)
    {
     torneTec.Common.Automation.STAInvoker.STACallWrapper<bool> _stfInvoker = new torneTec.Common.Automation.STAInvoker.STACallWrapper<bool> (
                    () => ((IPmECUDiagnostics2FlashDataBlock)this).Latebound );
     return m_STAInvoker.Call<bool>(_stfInvoker);
    }
    using ( torneTec.Common.Automation.AutomationFlag a = new torneTec.Common.Automation.AutomationFlag (true) )
    {
      return this.Latebound;
    }
   }
  }

  string IPmECUDiagnostics2FlashDataBlock.LongName
  {
   get
   {
    if (m_STAInvoker.InvokeRequired)
    {
     torneTec.Common.Automation.STAInvoker.STACallWrapper<string> _stfInvoker = new torneTec.Common.Automation.STAInvoker.STACallWrapper<string> (
                    () => ((IPmECUDiagnostics2FlashDataBlock)this).LongName );
     return m_STAInvoker.Call<string>(_stfInvoker);
    }
    using ( torneTec.Common.Automation.AutomationFlag a = new torneTec.Common.Automation.AutomationFlag (true) )
    {
      return this.LongName;
    }
   }
  }

  string IPmECUDiagnostics2FlashDataBlock.ShortName
  {
   get
   {
    if (m_STAInvoker.InvokeRequired)
    {
     torneTec.Common.Automation.STAInvoker.STACallWrapper<string> _stfInvoker = new torneTec.Common.Automation.STAInvoker.STACallWrapper<string> (
                    () => ((IPmECUDiagnostics2FlashDataBlock)this).ShortName );
     return m_STAInvoker.Call<string>(_stfInvoker);
    }
    using ( torneTec.Common.Automation.AutomationFlag a = new torneTec.Common.Automation.AutomationFlag (true) )
    {
      return this.ShortName;
    }
   }
  }
  #endregion

  #region Construction

  /// <summary>
  /// The names go to the base constructor; the link and session start empty.
  /// </summary>
  public PmECUDiagnostics2FlashDataBlock(
    string shortName, 
    string longName, 
    string description, 
    string dataFile, 
    bool latebound,
    IDiagComsAccess diagComsAccess ) : base( shortName, longName, description )
  {
    // Constructor: we do not have a logical link at the moment
    this.logicalLink = null;
    this.FlashSession = null;

    this.dataFile = dataFile;
    // Readonly, so the late-binding choice is fixed for the life of the object.
    this.lateBound = latebound;

    this.DiagComsAccess = diagComsAccess;
  }
  #endregion

  #region IPmECUDiagnostics2FlashDataBlock Members

  public string DataFile
  {
   get
   {
    IsValid();
    using (new DiagDeviceExtensionInnerCall())
    {
     return this.dataFile;
    }
   }
   // Assignment is allowed only for late-bound blocks. For any other block a COMException with the
   // resource text is thrown and dataFile keeps its value. Reading Latebound here also runs
   // IsValid.
   set
   {
    if (this.Latebound == true)
    {
     this.dataFile = value;
    }
    else
    {
     throw new System.Runtime.InteropServices.COMException(DiagDeviceExtension2Resources.EXCEPTION_FLASH_FILE_NOT_SETTABLE);
    }
   }
  }


  public new string Description
  {
   get
   {
    IsValid();
    using ( new DiagDeviceExtensionInnerCall() )
    {
     return base.Description;
    }
   }
  }


  public bool Latebound
  {
   get
   {
    IsValid();
    using ( new DiagDeviceExtensionInnerCall() )
    {
     return this.lateBound;
    }
   }
  }

  /// <summary>
  /// The logical link for the flash job. 
  /// 
  /// This is either the logical link supplied in the flash options or (if this is set 
  /// to null) the logical link of the PmECUDiagnostics2FlashSession that executes the flashjob.
  /// </summary>
  public PmECUDiagnostics2ActiveLogicalLink LogicalLink
  {
   get
   {
    IsValid();
    using ( new DiagDeviceExtensionInnerCall() )
    {
     return this.logicalLink;
    }
   }
   // Plain assignment with no IsValid check or inner-call scope; null is accepted, and the getter
   // then returns null.
   set
   {
    this.logicalLink = value;
   }
  }

 
  public new string LongName
  {
   get
   {
    IsValid();
    using ( new DiagDeviceExtensionInnerCall() )
    {
     return base.LongName;
    }
   }

  }


  public new string ShortName
  {
   get
   {
    IsValid();
    using ( new DiagDeviceExtensionInnerCall() )
    {
     return base.ShortName;
    }
   }
  }

  #endregion

  #region UniqueIdentifiableObject

  [System.ComponentModel.Browsable(false)]
  public override string UniqueIdentifier
  {
   // Reads the shortName field directly, so it skips the IsValid check that the ShortName property
   // performs.
   get
   {
    return this.shortName;
   }
  }

  #endregion

  #region Dependency management

  protected IDiagComsAccess DiagComsAccess { get; private set; }

  internal PmECUDiagnostics2FlashSession FlashSession
  {
   get;
   set;
  }

  /// <summary>
  /// Refreshes the names and description through the base UpdateValues, then takes the source's
  /// link and session only where they are non-null; dataFile and lateBound stay unchanged. Example:
  /// if this block has link A and the source has none, A is kept; if the source has link B, B
  /// replaces A. Each getter read on the source runs IsValid on the source, and a null source
  /// throws NullReferenceException.
  /// </summary>
  public void UpdateValues( PmECUDiagnostics2FlashDataBlock dataBlock )
  {
    this.UpdateValues( dataBlock.ShortName, dataBlock.LongName, dataBlock.Description );

    this.logicalLink  = dataBlock.LogicalLink  ?? this.logicalLink;
    this.FlashSession = dataBlock.FlashSession ?? this.FlashSession;
    // No message for outdated or not updatable, as this is business as usual and handled outside
  }
  #endregion
 }
}
