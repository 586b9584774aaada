using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses;

namespace torneTec.PlatformObjects.ECUDiagnostics2;

/// <summary>Used to provide an error message and a set of error codes from processing a service.</summary>
[ComVisible(true), ClassInterface(ClassInterfaceType.None), ComDefaultInterface(typeof(IPmECUDiagnostics2ErrorInformation)), Guid("B0FD237D-8EB8-44C0-8EAD-612F0D153CD3"),
	TypeConverter(typeof(ExpandableObjectConverter))]
public class PmECUDiagnostics2ErrorInformation : AECUDiagnostics2Object, IPmECUDiagnostics2ErrorInformation
{
	/// <summary>
	/// Only the automation accessor uses this invoker. The public property has no marshalling or
	/// validation.
	/// </summary>
	private torneTec.Common.Automation.STAInvoker m_STAInvoker = new torneTec.Common.Automation.STAInvoker();

	/// <summary>Initializes a new instance of the <see cref="PmECUDiagnostics2ErrorInformation" /> class.</summary>
	public PmECUDiagnostics2ErrorInformation(string errorText) => ErrorText = errorText;

	/// <summary>Automation accessor for <see cref="ErrorText" />.</summary>
	string IPmECUDiagnostics2ErrorInformation.ErrorText
	{
		get
		{
			if (m_STAInvoker.InvokeRequired)
			{
				torneTec.Common.Automation.STAInvoker.STACallWrapper<string> d = delegate { return ((IPmECUDiagnostics2ErrorInformation)this).ErrorText; };
				return m_STAInvoker.Call(d);
			}
			// The automation interface exposes only this getter, but ErrorText stays writable
			// through the public property.
			using (new torneTec.Common.Automation.AutomationFlag(true)) return ErrorText;
		}
	}

	/// <summary>Returns the error message.</summary>
	public string ErrorText { get; set; }
}
