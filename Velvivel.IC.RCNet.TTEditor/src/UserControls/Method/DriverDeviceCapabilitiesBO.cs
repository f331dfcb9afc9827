/*
 * Base for objects that build a capabilities root and fill it from XML: the derived class supplies
 * the empty root and the XML text, and the constructor hands both to Deserialize before
 * DeviceCapabilities exposes the root.
 */
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeConfig;
using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
public abstract class DriverDeviceCapabilitiesBO<TCapabilities> :
    DriverBaseBO<TCapabilities>
    where TCapabilities : CapabilitiesBaseType, IBusinessObjectRoot
{
    #region Fields

    protected TCapabilities m_deviceCapabilities;

    #endregion //Fields

    #region Construction

    protected DriverDeviceCapabilitiesBO(IBOService service)
    {
        // Runs inside the base constructor, so overrides see a derived object whose own
        // constructor body has not run yet.
        m_deviceCapabilities = CreateCapabilities(service);

        string deviceCapabilitiesXmlString = GetDeviceCapabilitiesXmlString();

        Deserialize(m_deviceCapabilities, deviceCapabilitiesXmlString);
    }

    #endregion //Construction

    #region Properties

    public TCapabilities DeviceCapabilities
    {
        get { return m_deviceCapabilities; }
    }

    #endregion //Properties

    protected abstract string GetDeviceCapabilitiesXmlString();
    protected abstract TCapabilities CreateCapabilities(IBOService service);
}
}
