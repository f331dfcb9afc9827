using System;
using System.Collections.Generic;
using System.Reflection;
using Agilent.RapidControl.UnifiedControlInterfaces;
using Velvivel.IC.Control.Interfaces;
using Velvivel.IC.RCNet;
using Velvivel.IC.RCNet.EluentPM;
using Velvivel.IC.RCNet.EluentPM.RunTimeEventArgs;
using Velvivel.IC.RCNet.Helper;
using Xunit;

namespace Velvivel.IC.Tests
{
    /// <summary>
    /// What the drivers report once started, on the driver classes the host creates (UnifiedControlIF with an
    /// EluentPM driver and the control device its InitializeDevice creates).
    /// </summary>
    public class StartJobsTests
    {
        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        [Fact]
        public void EluentPMFinishDeterminationResponseReachesTheHostAsLogError()
        {
            Type type = typeof(ConfigurationObject).Assembly.GetType("Velvivel.IC.RCNet.UnifiedControlIF", true);
            var control = Activator.CreateInstance(type, true);
            try
            {
                var config = new ConfigurationObject("config", DeviceControl.DeviceTypeEnum.EluentPM) { DeviceID = "7FF04027-0A02-428A-90F9-945FCCC460E5", DeviceName = "941 Eluent Production Module" };
                SerializableHelper.GetXml(config, out string xml);
                ((IRCUnifiedControlRun)control).SetConfigSettings(1, xml);
                var logged = new List<string>();
                ((IRCUnifiedControlRun)control).LogError += (n, code, message, english) => logged.Add(message);
                object driver = Answer.Driver<object>(control, 1);
                EventInfo customLogError = driver.GetType().GetEvent("CustomLogError");
                customLogError.AddEventHandler(driver, Delegate.CreateDelegate(customLogError.EventHandlerType, control, "ControlInterface_LogError"));
                // The control device as the driver's InitializeDevice creates and hands its log on.
                var device = new EluentPMControlDevice(1, config);
                EventInfo deviceLogError = typeof(EluentPMControlDevice).GetEvent("CustomLogError");
                deviceLogError.AddEventHandler(device, Delegate.CreateDelegate(deviceLogError.EventHandlerType, driver, "EluentPMControlDevice_CustomLogError"));
                // Level sensor 1 runs under a method (GetMethod marks its slot initialised) ...
                object slot = ((Array)typeof(EluentPMControlDevice).GetField("EluentPMStateList", Any).GetValue(device)).GetValue(0);
                slot.GetType().GetProperty("Initialized", Any).SetValue(slot, true);

                // ... and the module reports that its monitoring finished the determination.
                typeof(EluentPMControlDevice).GetMethod("EluentProductionModule_StatusChanged", Any).Invoke(device, new object[] { null,
                    new EluentPMStatusChangedEventArgs { Index = 1, ItemId = DeviceProperty.EluentProductionModuleMonitoringActionFinishDetermination, Value = "Level sensor 1 responded." } });

                Assert.Contains(logged, m => m.Contains("finish determination"));
            }
            finally
            {
                (control as IDisposable)?.Dispose();
            }
        }

        [Fact]
        public void EluentPMRecordMessageResponseLeavesTheModuleRunningAtIdle()
        {
            var config = new ConfigurationObject("config", DeviceControl.DeviceTypeEnum.EluentPM) { DeviceID = "7FF04027-0A02-428A-90F9-945FCCC460E5", DeviceName = "941 Eluent Production Module" };
            var device = new EluentPMControlDevice(1, config);
            var states = new List<DeviceState>();
            device.StateChangedEvent += (s, e) => states.Add(e.State);
            // Level sensor 1 runs under a method whose action only records a message (GetMethod marks the slot
            // initialised; its monitoring action stays DisplayMessage, what "Record message" maps to) ...
            object slot = ((Array)typeof(EluentPMControlDevice).GetField("EluentPMStateList", Any).GetValue(device)).GetValue(0);
            slot.GetType().GetProperty("Initialized", Any).SetValue(slot, true);

            // ... the module reports that the sensor responded ...
            typeof(EluentPMControlDevice).GetMethod("EluentProductionModule_StatusChanged", Any).Invoke(device, new object[] { null,
                new EluentPMStatusChangedEventArgs { Index = 1, ItemId = DeviceProperty.EluentProductionModuleMonitoringActionRecordMessage, Value = "Level sensor 1 responded." } });
            // ... and the run ends: going idle neither stops the module nor reports it failed.
            device.SetupIdleMode();

            Assert.DoesNotContain(DeviceState.ERROR, states);
        }

        [Fact]
        public void AliasDeviceConnectsAgainAfterItWasClosed()
        {
            var config = new ConfigurationObject("config", DeviceControl.DeviceTypeEnum.Alias) { DeviceID = "2DABD1D5-BFE6-4227-81A9-27802547EE3E", SerialNumber = "1" };
            Type deviceType = typeof(ConfigurationObject).Assembly.GetType("Velvivel.IC.RCNet.Alias.AliasDevice", true);
            var device = (IDisposable)Activator.CreateInstance(deviceType, new object[] { 2, config });
            MethodInfo initialize = deviceType.GetMethod("InitializeDevice");
            using (var standIn = StandIns.AliasSampleCenterStandIn.Start())
            {
                Environment.SetEnvironmentVariable(global::IC.SampleCenter.SampleCenter.PortNameVariable, standIn.Port);
                try
                {
                    Assert.True((bool)initialize.Invoke(device, new object[] { null }));
                    // TerminateDevice closes the device; the host's next InitializeDevice opens it again.
                    deviceType.GetMethod("Close").Invoke(device, new object[] { true });

                    Assert.True((bool)initialize.Invoke(device, new object[] { null }));
                }
                finally
                {
                    device.Dispose();
                    Environment.SetEnvironmentVariable(global::IC.SampleCenter.SampleCenter.PortNameVariable, null);
                }
            }
        }
    }
}
