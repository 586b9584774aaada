/*
 * Carries the options for one flash job: whether the job itself starts communication (true by
 * default), plus an optional logical link and an optional flash session. COM callers reach
 * FlashJobContainsStartCommunication through the explicit member, which passes through
 * m_STAInvoker when required. UpdateValues copies all three settings from another options object.
 */
using torneTec.Common.Automation;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses;
using torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess;
using torneTec.PlatformObjects.ECUDiagnostics2.ObjectAccess;

namespace torneTec.PlatformObjects.ECUDiagnostics2
{
 [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
 [System.Runtime.InteropServices.ComDefaultInterface(typeof(IPmECUDiagnostics2FlashOptions))]
 [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
 [System.Runtime.InteropServices.Guid("45CC4BB8-1A20-471C-B45F-A0082346D273")]
 [System.Runtime.InteropServices.ComVisible(true)]
 public class PmECUDiagnostics2FlashOptions : AECUDiagnostics2Object, IPmECUDiagnostics2FlashOptions
 {
  #region Implementation details

  private bool flashJobContainsStartCommunication;
  private PmECUDiagnostics2ActiveLogicalLink logicalLink;
  private PmECUDiagnostics2FlashSession flashSession;

  private torneTec.Common.Automation.STAInvoker m_STAInvoker = new torneTec.Common.Automation.STAInvoker();

  /// <summary>
  /// When InvokeRequired is true, both accessors re-enter this member through m_STAInvoker.
  /// Otherwise they forward to the public property inside an AutomationFlag(true) scope.
  /// </summary>
  bool IPmECUDiagnostics2FlashOptions.FlashJobContainsStartCommunication
  {
   get
   {
    if (m_STAInvoker.InvokeRequired)
    {
     torneTec.Common.Automation.STAInvoker.STACallWrapper<bool> _stfInvoker = new torneTec.Common.Automation.STAInvoker.STACallWrapper<bool> (
                    () => ((IPmECUDiagnostics2FlashOptions)this).FlashJobContainsStartCommunication );
     return m_STAInvoker.Call<bool>(_stfInvoker);
    }
    using ( torneTec.Common.Automation.AutomationFlag a = new torneTec.Common.Automation.AutomationFlag (true) )
    {
      return this.FlashJobContainsStartCommunication;
    }
   }
   set
   {
    if (m_STAInvoker.InvokeRequired)
    {
     torneTec.Common.Automation.STAInvoker.STACallWrapperVoid<bool> _stfInvoker = new torneTec.Common.Automation.STAInvoker.STACallWrapperVoid<bool> (
                    v => ((IPmECUDiagnostics2FlashOptions)this).FlashJobContainsStartCommunication = v );
     m_STAInvoker.Call<bool>(_stfInvoker, value);
     return;
    }
    using ( torneTec.Common.Automation.AutomationFlag a = new torneTec.Common.Automation.AutomationFlag (true) )
    {
      this.FlashJobContainsStartCommunication = value;
    }
   }
  }
  #endregion

  #region Construction and Destruction

  public PmECUDiagnostics2FlashOptions( IDiagComsAccess diagComsAccess )
  {
   // A new options object assumes by default that the flash job starts communication itself.
   flashJobContainsStartCommunication = true;
  }
  #endregion

  #region IPmECUDiagnostics2FlashOptions Members

  public bool FlashJobContainsStartCommunication
  {
   get
   {
    IsValid();
    using ( new DiagDeviceExtensionInnerCall() )
    {
     return this.flashJobContainsStartCommunication;
    }
   }
   // The setter stores the value without IsValid; only the getter checks validity.
   set
   {
    this.flashJobContainsStartCommunication = value;
   }
  }

  /// <summary>
  /// Unlike FlashJobContainsStartCommunication, these accessors run no IsValid check and no
  /// inner-call scope.
  /// </summary>
  public PmECUDiagnostics2ActiveLogicalLink LogicalLink
  {
   get
   {
    return this.logicalLink;
   }
   set
   {
    this.logicalLink = value;
   }
  }

  public PmECUDiagnostics2FlashSession FlashSession
  {
   get
   {
    return this.flashSession;
   }
   set
   {
    this.flashSession = value;
   }
  }

  #endregion


  /// <summary>
  /// Copies every value unconditionally, so a null link or session in the source clears the one
  /// held here. The data block's UpdateValues, by contrast, keeps its own. Reading the source's
  /// flag runs IsValid on the source, and a null source throws NullReferenceException.
  /// </summary>
  public void UpdateValues( PmECUDiagnostics2FlashOptions flashOptions )
  {
   this.logicalLink = flashOptions.LogicalLink;
   this.flashSession = flashOptions.FlashSession;
   this.FlashJobContainsStartCommunication = flashOptions.FlashJobContainsStartCommunication;
  }
 }
}
