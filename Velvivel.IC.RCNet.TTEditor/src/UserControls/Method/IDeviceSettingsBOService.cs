/*
 * BO service that builds a generic device settings BO from a generic configuration BO.
 */
namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
    public interface IDeviceSettingsBOService : IBOService
    {
        IGenericDeviceSettingsBO Create(IGenericConfigBO configBO);
    }
}
