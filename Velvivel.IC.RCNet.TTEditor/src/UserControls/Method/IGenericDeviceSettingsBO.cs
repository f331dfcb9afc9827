/*
 * Wrapper around one device settings object that can clone it and move the current settings to and
 * from XML.
 */
namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
   public interface IGenericDeviceSettingsBO
   {
      IDeviceSettings DeviceSettings { get; }
      IDeviceSettings CloneCurrentDeviceSettings();
      string SerializeCurrentSettings();
      void DeserializeCurrentSettings(string xml);
   }
}
