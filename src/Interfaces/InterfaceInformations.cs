/*
 * Bundles an interface platform with four caller-supplied delegates and forwards to them. Its two
 * selection properties invoke their delegates on every read, so they return the caller's current
 * selection rather than a stored copy. The two methods only pass through to the supplied
 * callbacks, and the class keeps no state beyond these references.
 */
using System;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Interfaces;

internal class InterfaceInformations
{
    private readonly IInterfacePlatform interfacePlatform;
    private readonly Func<object> interfaceSelection;
    private readonly Func<object> internalInterfaceSelection;
    private readonly Action<bool> setValidFlag;
    private readonly Action updateAvailableChannelsAndCurrentSelection;

    public InterfaceInformations(IInterfacePlatform interfacePlatform, Action updateAvailableChannelsAndCurrentSelection, Func<object> interfaceSelection,
                                 Func<object> internalInterfaceSelection, Action<bool> setValidFlag)
    {
        this.interfacePlatform = interfacePlatform;
        this.updateAvailableChannelsAndCurrentSelection = updateAvailableChannelsAndCurrentSelection;
        this.interfaceSelection = interfaceSelection;
        this.internalInterfaceSelection = internalInterfaceSelection;
        this.setValidFlag = setValidFlag;
    }

    public IInterfacePlatform InterfacePlatform => interfacePlatform;
    public object InterfaceSelection => interfaceSelection();
    public object InternalInterfaceSelection => internalInterfaceSelection();
    public void SetValidFlag(bool value)
    {
        setValidFlag(value);
    }

    public void UpdateAvailableChannelsAndCurrentSelection()
    {
        updateAvailableChannelsAndCurrentSelection();
    }
}
