/*
 * Part of a device settings tree. CreateLogEntries takes an older settings part and returns a list
 * of LogEntry.
 */
using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;
using System.Collections.Generic;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
    public interface IDeviceSettingsPart : IBusinessObjectWithUnits
    {
        IDeviceSettings Root { get; }

        List<LogEntry> CreateLogEntries(IDeviceSettingsPart oldDeviceSettings);
    }
}
