/*
 * Root of a device settings tree that depends on a configuration and lives in a device settings
 * container. It can be cloned, validated into a list of errors, and round-tripped through XML.
 */
using System.Collections.Generic;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
    public interface IDeviceSettings : IDeviceSettingsPart, IConfigDependentBusinessObjectRoot

    {
        IDeviceSettingsContainerBase Container { get; }

        IDeviceSettings CreateTemporaryClone();

        List<BOValidationError> Validate();

        void Deserialize(string xml);
        string Serialize();
    }
}
