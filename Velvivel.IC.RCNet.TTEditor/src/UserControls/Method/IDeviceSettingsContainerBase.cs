/*
 * Container holding one device settings object and a service provider. It serializes the current
 * settings to XML, reads XML back into them, and can be updated with a new configuration.
 */
using System;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
   public interface IDeviceSettingsContainerBase : IConfigDependentContainerBase
   {
      IDeviceSettings DeviceSettings { get; }
      IServiceProvider ServiceProvider { get; }
      void DeserializeCurrentDeviceSettings(string xml);
      string SerializeCurrentDeviceSettings();
   }
}
