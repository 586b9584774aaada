/*
 * Holds the envread services found under one logical link and one parent fault-read service, and
 * exposes them to COM automation. The constructor turns on item sorting in the
 * AParametrizedServicesCollection base. The base obtains its items from
 * GetParametrizedServicesFromDevice, which asks the device configuration access for the envread
 * services. Selection is mirrored in two places: the device configuration access is told first,
 * then each held item's IsSelected flag is rewritten to match.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using torneTec.Common.Automation;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses;
using torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess;

namespace torneTec.PlatformObjects.ECUDiagnostics2;

/// <summary>Represents a collection of envread services.</summary>
[ComVisible(true), ClassInterface(ClassInterfaceType.None), ComDefaultInterface(typeof(IPmECUDiagnostics2Envreads)), Guid("993C6A34-CA77-449D-A456-06A1397DE332"), TypeConverter(typeof(ExpandableObjectConverter))]
public class PmECUDiagnostics2Envreads : AParametrizedServicesCollection<PmECUDiagnostics2Envread>, IPmECUDiagnostics2Envreads
{
	/// <summary>
	/// Explicit interface members use this instance's invoker to decide whether to marshal the call
	/// before running the public member.
	/// </summary>
	private torneTec.Common.Automation.STAInvoker m_STAInvoker = new torneTec.Common.Automation.STAInvoker();

	/// <summary>Initializes a new instance of the <see cref="PmECUDiagnostics2Envreads" /> class.</summary>
	public PmECUDiagnostics2Envreads(string logicalLinkName, string serviceUniqueName, IDeviceConfigurationAccess deviceConfigurationAccess)
		: base(logicalLinkName, serviceUniqueName, deviceConfigurationAccess) => SortItems = true;

	/// <summary>Automation accessor for <see cref="Count" />.</summary>
	int IPmECUDiagnostics2Envreads.Count
	{
		get
		{
			if (m_STAInvoker.InvokeRequired)
			{
				torneTec.Common.Automation.STAInvoker.STACallWrapper<int> d = delegate { return ((IPmECUDiagnostics2Envreads)this).Count; };
				return m_STAInvoker.Call(d);
			}
			using (new torneTec.Common.Automation.AutomationFlag(true)) return Count;
		}
	}

	/// <summary>Automation accessor for <see cref="Contains" />.</summary>
	bool IPmECUDiagnostics2Envreads.Contains(object Item)
	{
		if (m_STAInvoker.InvokeRequired)
		{
			// The argument travels with the delegate, so the invoker passes the original item into
			// the re-entered Contains on its own thread.
			torneTec.Common.Automation.STAInvoker.STACallWrapper<bool, object> d = (object p0) => ((IPmECUDiagnostics2Envreads)this).Contains(p0);
			return m_STAInvoker.Call(d, Item);
		}
		using (new torneTec.Common.Automation.AutomationFlag(true)) return Contains(Item);
	}

	/// <summary>Automation accessor for <see cref="GetEnumerator" />.</summary>
	IEnumerator IPmECUDiagnostics2Envreads.GetEnumerator()
	{
		if (m_STAInvoker.InvokeRequired)
		{
			torneTec.Common.Automation.STAInvoker.STACallWrapper<IEnumerator> d = delegate { return ((IPmECUDiagnostics2Envreads)this).GetEnumerator(); };
			return m_STAInvoker.Call(d);
		}
		using (new torneTec.Common.Automation.AutomationFlag(true)) return GetEnumerator();
	}

	/// <summary>Automation accessor for <see cref="GetSelectedEnvread" />.</summary>
	IPmECUDiagnostics2Envread IPmECUDiagnostics2Envreads.GetSelectedEnvread()
	{
		if (m_STAInvoker.InvokeRequired)
		{
			torneTec.Common.Automation.STAInvoker.STACallWrapper<IPmECUDiagnostics2Envread> d = delegate { return ((IPmECUDiagnostics2Envreads)this).GetSelectedEnvread(); };
			return m_STAInvoker.Call(d);
		}
		using (new torneTec.Common.Automation.AutomationFlag(true)) return GetSelectedEnvread();
	}

	/// <summary>Automation accessor for <see cref="Item" />.</summary>
	IPmECUDiagnostics2Envread IPmECUDiagnostics2Envreads.Item(object Index)
	{
		if (m_STAInvoker.InvokeRequired)
		{
			// The index is forwarded to the invoker with the delegate in the same way, so the base
			// Item lookup receives exactly the value the automation caller supplied.
			torneTec.Common.Automation.STAInvoker.STACallWrapper<IPmECUDiagnostics2Envread, object> d = (object p0) => ((IPmECUDiagnostics2Envreads)this).Item(p0);
			return m_STAInvoker.Call(d, Index);
		}
		using (new torneTec.Common.Automation.AutomationFlag(true)) return Item(Index);
	}

	/// <summary>Returns the <see cref="PmECUDiagnostics2Envread">envread service</see> that is currently selected.</summary>
	public PmECUDiagnostics2Envread GetSelectedEnvread()
	{
		// The same checks guard this method as guard the item members: IsValid first, then the
		// base GetSelectedItem inside an inner-call scope.
		IsValid();
		using (new ObjectAccess.DiagDeviceExtensionInnerCall())
			return GetSelectedItem();
	}

	/// <summary>Selects a <see cref="PmECUDiagnostics2Envread">envread service</see>.</summary>
	public override void SelectParametrizedService(string uniqueName)
	{
		// The device side is updated before any local flag changes, so if this call throws, the
		// items keep their previous selection.
		DeviceConfigurationAccess.SelectEnvread(logicalLinkName, faultreadServiceUniqueName, uniqueName);
		// Every item's flag is rewritten, not only the new choice, so one pass both clears the old
		// selection and sets the new one. The comparison is ordinal and case-sensitive. For
		// example, with items "A" and "B" and uniqueName "B", A becomes false and B becomes true;
		// a uniqueName matching no item leaves every flag false.
		foreach (PmECUDiagnostics2Envread envread in this)
			envread.IsSelected = envread.UniqueName.Equals(uniqueName);
	}

	/// <summary>Returns the envread services from the COM API implementation of this DiagDeviceBaseExtension.</summary>
	[SuppressMessage("Design", "CA1062:Validate arguments of public methods")]
	protected override List<PmECUDiagnostics2Envread> GetParametrizedServicesFromDevice(string logicalLinkName, string faultreadServiceUniqueName)
		=> DeviceConfigurationAccess.GetEnvreadServices(this.logicalLinkName, this.faultreadServiceUniqueName);
}
