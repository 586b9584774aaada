/*
 * Exposes one envread service to COM automation and to in-process callers through two layers of
 * members. Each explicit interface member checks the STA invoker and, when the call arrives on a
 * thread other than the one the invoker needs, re-runs itself through the invoker. On the right
 * thread it calls the matching public member inside an AutomationFlag scope. The public members
 * hide the base-class members with new: they call IsValid first, then read from or act on the
 * AParametrizedService base inside a DiagDeviceExtensionInnerCall scope. The IsSelected setter
 * skips both steps and writes straight to the base.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses;

namespace torneTec.PlatformObjects.ECUDiagnostics2;

/// <summary>Describes a envread service.</summary>
[ComVisible(true), ClassInterface(ClassInterfaceType.None), ComDefaultInterface(typeof(IPmECUDiagnostics2Envread)), Guid("AABFD821-8A38-412C-8680-77419C054B21"), TypeConverter(typeof(ExpandableObjectConverter))]
public class PmECUDiagnostics2Envread : AParametrizedService, IPmECUDiagnostics2Envread
{
	/// <summary>
	/// Each instance owns its own invoker, and every explicit interface member in this class
	/// consults this one before doing any work.
	/// </summary>
	private torneTec.Common.Automation.STAInvoker m_STAInvoker = new torneTec.Common.Automation.STAInvoker();

	/// <summary>Initializes a new instance of the <see cref="PmECUDiagnostics2Envread" /> class.</summary>
	public PmECUDiagnostics2Envread(string shortName, string longName, string uniqueName, string description, string displayName, bool selected)
		: base(shortName, longName, uniqueName, description, displayName, selected) { }

	/// <summary>Automation accessor for <see cref="Description" />.</summary>
	string IPmECUDiagnostics2Envread.Description
	{
		get
		{
			// When the invoker reports a thread switch is needed, the getter wraps a call to
			// itself in a delegate and hands it to the invoker. Because the delegate re-enters
			// this same interface getter on the invoker's thread, the check then fails and the
			// code falls through to the direct read below.
			if (m_STAInvoker.InvokeRequired)
			{
				torneTec.Common.Automation.STAInvoker.STACallWrapper<string> d = delegate { return ((IPmECUDiagnostics2Envread)this).Description; };
				return m_STAInvoker.Call(d);
			}
			// The using block keeps the AutomationFlag scope open only while the public
			// Description getter runs, and disposes it before the value is returned.
			using (new torneTec.Common.Automation.AutomationFlag(true)) return Description;
		}
	}

	/// <summary>Automation accessor for <see cref="DisplayName" />.</summary>
	string IPmECUDiagnostics2Envread.DisplayName
	{
		get
		{
			if (m_STAInvoker.InvokeRequired)
			{
				torneTec.Common.Automation.STAInvoker.STACallWrapper<string> d = delegate { return ((IPmECUDiagnostics2Envread)this).DisplayName; };
				return m_STAInvoker.Call(d);
			}
			using (new torneTec.Common.Automation.AutomationFlag(true)) return DisplayName;
		}
	}

	/// <summary>Automation accessor for <see cref="IsSelected" />.</summary>
	bool IPmECUDiagnostics2Envread.IsSelected
	{
		get
		{
			if (m_STAInvoker.InvokeRequired)
			{
				torneTec.Common.Automation.STAInvoker.STACallWrapper<bool> d = delegate { return ((IPmECUDiagnostics2Envread)this).IsSelected; };
				return m_STAInvoker.Call(d);
			}
			using (new torneTec.Common.Automation.AutomationFlag(true)) return IsSelected;
		}
	}

	/// <summary>Automation accessor for <see cref="LongName" />.</summary>
	string IPmECUDiagnostics2Envread.LongName
	{
		get
		{
			if (m_STAInvoker.InvokeRequired)
			{
				torneTec.Common.Automation.STAInvoker.STACallWrapper<string> d = delegate { return ((IPmECUDiagnostics2Envread)this).LongName; };
				return m_STAInvoker.Call(d);
			}
			using (new torneTec.Common.Automation.AutomationFlag(true)) return LongName;
		}
	}

	/// <summary>Automation accessor for <see cref="ShortName" />.</summary>
	string IPmECUDiagnostics2Envread.ShortName
	{
		get
		{
			if (m_STAInvoker.InvokeRequired)
			{
				torneTec.Common.Automation.STAInvoker.STACallWrapper<string> d = delegate { return ((IPmECUDiagnostics2Envread)this).ShortName; };
				return m_STAInvoker.Call(d);
			}
			using (new torneTec.Common.Automation.AutomationFlag(true)) return ShortName;
		}
	}

	/// <summary>Automation accessor for <see cref="UniqueName" />.</summary>
	string IPmECUDiagnostics2Envread.UniqueName
	{
		get
		{
			if (m_STAInvoker.InvokeRequired)
			{
				torneTec.Common.Automation.STAInvoker.STACallWrapper<string> d = delegate { return ((IPmECUDiagnostics2Envread)this).UniqueName; };
				return m_STAInvoker.Call(d);
			}
			using (new torneTec.Common.Automation.AutomationFlag(true)) return UniqueName;
		}
	}

	/// <summary>Automation accessor for <see cref="Select" />.</summary>
	void IPmECUDiagnostics2Envread.Select()
	{
		if (m_STAInvoker.InvokeRequired)
		{
			torneTec.Common.Automation.STAInvoker.STACallWrapperVoid d = delegate { ((IPmECUDiagnostics2Envread)this).Select(); };
			m_STAInvoker.Call(d);
			// The return stops the method from also running the local Select path, which would
			// otherwise select the service a second time on the calling thread.
			return;
		}
		using (new torneTec.Common.Automation.AutomationFlag(true))
			Select();
	}

	/// <summary>See <see cref="IPmECUDiagnostics2CollectionItem.Description" />.</summary>
	public new string Description
	{
		get
		{
			// IsValid runs before the inner-call scope opens, so a failing check never reaches the
			// base member.
			IsValid();
			using (new ObjectAccess.DiagDeviceExtensionInnerCall())
				return base.Description;
		}
	}

	/// <summary>See <see cref="IPmECUDiagnostics2CollectionItem.DisplayName" />.</summary>
	public new string DisplayName
	{
		get
		{
			IsValid();
			using (new ObjectAccess.DiagDeviceExtensionInnerCall())
				return base.DisplayName;
		}
	}

	/// <summary>See <see cref="IPmECUDiagnostics2ParametrizedService.IsSelected" />.</summary>
	public new bool IsSelected
	{
		get
		{
			IsValid();
			using (new ObjectAccess.DiagDeviceExtensionInnerCall())
				return base.IsSelected;
		}
		// Unlike every getter here, the setter neither calls IsValid nor opens an inner-call
		// scope. The collection's SelectParametrizedService writes this property for every item in
		// turn.
		set => base.IsSelected = value;
	}

	/// <summary>See <see cref="IPmECUDiagnostics2CollectionItem.LongName" />.</summary>
	public new string LongName
	{
		get
		{
			IsValid();
			using (new ObjectAccess.DiagDeviceExtensionInnerCall())
				return base.LongName;
		}
	}

	/// <summary>See <see cref="IPmECUDiagnostics2CollectionItem.ShortName" />.</summary>
	public new string ShortName
	{
		get
		{
			IsValid();
			using (new ObjectAccess.DiagDeviceExtensionInnerCall())
				return base.ShortName;
		}
	}

	/// <summary>See <see cref="IPmECUDiagnostics2CollectionItem.UniqueName" />.</summary>
	public new string UniqueName
	{
		get
		{
			IsValid();
			using (new ObjectAccess.DiagDeviceExtensionInnerCall())
				return base.UniqueName;
		}
	}

	/// <summary>See <see cref="IPmECUDiagnostics2ServiceEx.Select" />.</summary>
	public void Select()
	{
		// Select follows the same order as the getters: IsValid first, then the base selection
		// inside an inner-call scope.
		IsValid();
		using (new ObjectAccess.DiagDeviceExtensionInnerCall())
			base.Select();
	}
}
