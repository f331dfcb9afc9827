using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using IC.SampleCenter;
using StandIns;
using Velvivel.IC.OEMInterface;
using Xunit;

namespace Velvivel.IC.Tests
{
    /// <summary>
    /// The device stand-ins under the project's own code: Velvivel.IC.OEMInterface moves a
    /// Flamingo sample processor through the native metr_770 stand-in, and IC.SampleCenter injects on an
    /// Alias sample center behind the alias_sc pseudo-terminal; what the instruments did comes back.
    /// </summary>
    public class DeviceStandInFlamingoAliasTests
    {
        private const string Devices = "METR770_DEVICES";

        [Fact]
        public void FlamingoMoveAndLiftComeBackFromTheSampleProcessor()
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file, "0x13 85800001 770 801 800 0\n");
            Environment.SetEnvironmentVariable(Devices, file);
            // The OEM application is created outside the try, so Shutdown in finally always has an
            // object to act on.
            var oem = new CVelvivelOEMApplication(string.Empty);
            try
            {
                // Initialization has to succeed first; the device and type queries below depend on
                // it.
                Assert.True(oem.InitVelvivelOEMInterface());
                // the 858 and what its scan found on the MSB ports
                Assert.Equal(new[] { "858", "800", "801", "770" }, Types(oem));

                // The target position 7 and height 120.5 are read back through RackPos and
                // LiftPos; 120.5 is exact as a float, so the equality check holds.
                Assert.Equal(ReturnState.Ok, oem.Move(0, 0, 7, 10, 0, 20));
                Assert.Equal(ReturnState.Ok, oem.Lift(0, 0, 120.5f, 10));
                int position = 0;
                float height = 0;
                Assert.Equal(ReturnState.Ok, oem.RackPos(0, 0, ref position));
                Assert.Equal(ReturnState.Ok, oem.LiftPos(0, 0, ref height));
                Assert.Equal(7, position);
                Assert.Equal(120.5f, height);

                // the 858 has one tower
                Assert.Equal(ReturnState.CommError, oem.RackPos(0, 1, ref position));
            }
            finally
            {
                // Shutdown comes before clearing the variable and deleting the file, so it still
                // runs when an assertion has failed.
                oem.Shutdown();
                Environment.SetEnvironmentVariable(Devices, null);
                File.Delete(file);
            }
        }

        [Fact]
        public void FlamingoRackFileValueComesBackAsWritten()
        {
            string file = Path.GetTempFileName();
            string rack = Path.GetTempFileName();
            File.WriteAllText(file, "0x13 85800001 770 801 800 0\n");
            // a rack tag with neither a position ("po.") nor a special beaker ("spezb.") part, and a special beaker tag without a position number
            File.WriteAllText(rack, "&co.ra.re.name\"Rack 7\"\r\n&co.ra.re.spezb.name\"Beaker\"\r\n");
            Environment.SetEnvironmentVariable(Devices, file);
            var oem = new CVelvivelOEMApplication(string.Empty);
            try
            {
                Assert.True(oem.InitVelvivelOEMInterface());
                // RackWrite takes the rack file's path by reference.
                oem.RackWrite(0, ref rack);
                string name = string.Empty;
                // A query's reply is the line asked for with its value filled in, followed by
                // "\r\n0"; name is reused for both queries.
                Assert.Equal(ReturnState.Ok, oem.Query(0, "1.Changer.Setup.Rack.name=$Q", ref name));
                Assert.Equal("1.Changer.Setup.Rack.name=Rack 7\r\n0", name);
                Assert.Equal(ReturnState.Ok, oem.Query(0, "1.Changer.Setup.Rack.SpecBeaker.name=$Q", ref name));
                Assert.Equal("1.Changer.Setup.Rack.SpecBeaker.name=Beaker\r\n0", name);
            }
            finally
            {
                oem.Shutdown();
                Environment.SetEnvironmentVariable(Devices, null);
                File.Delete(file);
                File.Delete(rack);
            }
        }

        [Fact]
        public void AliasInjectionComesBackFromTheSampleCenter()
        {
            using (var standIn = AliasSampleCenterStandIn.Start())
            using (SampleCenter sampleCenter = Connect(standIn))
            {
                // The type ends in 0020, matching Start's default configuration 20.
                Assert.Equal("889.0020", sampleCenter.InstrumentType);
                Assert.True(sampleCenter.SetRackPosition("LA5"));
                Assert.True(sampleCenter.SetInjectorValve("Fill"));

                Assert.True(sampleCenter.FullLoopInjection(10, 30, false, false, false));

                // the injection runs a while, then the sampler is idle with its valve on inject
                Assert.True(WaitFor(() => Request(sampleCenter.RequestStatus) == "0"));
                Assert.Equal("Inject", Request(sampleCenter.RequestValvePosition));
                Assert.Equal("LA5", Request(sampleCenter.RequestRackPosition));
            }
        }

        [Fact]
        public void AliasReportsAPositionWithoutRack()
        {
            using (var standIn = AliasSampleCenterStandIn.Start())
            using (SampleCenter sampleCenter = Connect(standIn))
            {
                string error = null;
                // Keeps the latest state description that starts with "Error"; other descriptions
                // leave the stored one as it is.
                sampleCenter.InstrumentStateChanged += (sender, e) => error = e.Description.StartsWith("Error") ? e.Description : error;
                // With no rack on the right side, RA1 is a position without a rack, yet the move
                // is still accepted and the error arrives later.
                Assert.True(sampleCenter.SetRackType("None", "Right"));

                Assert.True(sampleCenter.SetRackPosition("RA1"));

                // the status poll brings the sampler's error (298: tray position unknown)
                Assert.True(WaitFor(() => error != null));
                Assert.Contains("{298}", error);
            }
        }

        private static SampleCenter Connect(AliasSampleCenterStandIn standIn)
        {
            // The port variable is only needed while SampleCenter is created, initialized and
            // connecting, so it is cleared again before Connect returns.
            Environment.SetEnvironmentVariable(SampleCenter.PortNameVariable, standIn.Port);
            try
            {
                var sampleCenter = new SampleCenter(0, 1, "SC000001");
                sampleCenter.Initialize("SC000001");
                // Fails the test if no connection is made within 20 (the value WaitForConnect
                // takes).
                Assert.True(sampleCenter.WaitForConnect(20));
                return sampleCenter;
            }
            finally
            {
                Environment.SetEnvironmentVariable(SampleCenter.PortNameVariable, null);
            }
        }

        /// <summary>
        /// Matches the sample center's Request methods, which hand back a value by ref and its type
        /// by out.
        /// </summary>
        private delegate void RequestCall(ref object value, out int type);

        private static string Request(RequestCall call)
        {
            object value = null;
            call(ref value, out int type);
            // The type is dropped; a null value gives null, which fails the comparisons.
            return value?.ToString();
        }

        /// <summary>
        /// Checks the condition every 100 ms and gives up after 15 seconds, returning false so the
        /// caller's Assert.True reports the timeout.
        /// </summary>
        private static bool WaitFor(Func<bool> condition)
        {
            var clock = Stopwatch.StartNew();
            while (!condition())
            {
                if (clock.Elapsed > TimeSpan.FromSeconds(15))
                {
                    return false;
                }

                Thread.Sleep(100);
            }

            return true;
        }

        private static string[] Types(CVelvivelOEMApplication oem)
        {
            // The array is sized from the device count and filled by index through GetDeviceType's
            // ref argument.
            var types = new string[oem.GetNumberOfDevices()];
            for (int i = 0; i < types.Length; i++)
            {
                oem.GetDeviceType(i, ref types[i]);
            }

            return types;
        }

        [Fact]
        public void AliasTimeProgramMoveWhoseRackPositionFailsIsReportedAsFailed()
        {
            var config = new Velvivel.IC.RCNet.ConfigurationObject("config", Velvivel.IC.RCNet.DeviceControl.DeviceTypeEnum.Alias) { DeviceID = "2DABD1D5-BFE6-4227-81A9-27802547EE3E", SerialNumber = "1" };
            // AliasDevice is not reachable by name from the test, so it is looked up in the RCNet
            // assembly and created with 2 and the configuration.
            Type deviceType = typeof(Velvivel.IC.RCNet.ConfigurationObject).Assembly.GetType("Velvivel.IC.RCNet.Alias.AliasDevice", true);
            var device = (IDisposable)Activator.CreateInstance(deviceType, new object[] { 2, config });
            var driver = new Velvivel.IC.RCNet.Alias.ControlIF();
            var logged = new System.Collections.Generic.List<string>();
            // Collects the English text of each error the driver logs.
            driver.CustomLogError += (code, message, english, number, timeout) => logged.Add(english);
            using (var standIn = AliasSampleCenterStandIn.Start())
            {
                Environment.SetEnvironmentVariable(SampleCenter.PortNameVariable, standIn.Port);
                try
                {
                    // InitializeDevice connects through the port named in the environment variable
                    // set just above.
                    Assert.True((bool)deviceType.GetMethod("InitializeDevice").Invoke(device, new object[] { null }));
                    // The driver's private aliasDevice field is set directly, so Move acts on this
                    // initialized device.
                    typeof(Velvivel.IC.RCNet.Alias.ControlIF).GetField("aliasDevice", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(driver, device);

                    // a rack move without a row ("L3"): the sample center cannot go there, the needle could go to Work
                    typeof(Velvivel.IC.RCNet.Alias.ControlIF).GetMethod("Move", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null,
                        new[] { typeof(CancellationToken), typeof(Velvivel.IC.RCNet.AliasPositionType), typeof(string), typeof(string), typeof(int), typeof(Velvivel.IC.Method.Instruments.Modules.NeedlePosition), typeof(float) }, null)
                        .Invoke(driver, new object[] { CancellationToken.None, Velvivel.IC.RCNet.AliasPositionType.Rack, "L", string.Empty, 3, Velvivel.IC.Method.Instruments.Modules.NeedlePosition.Bottom, 6f });

                    // Exactly one error must be logged for the failed move, and its text must
                    // contain "failed".
                    Assert.Contains("failed", Assert.Single(logged));
                }
                finally
                {
                    device.Dispose();
                    Environment.SetEnvironmentVariable(SampleCenter.PortNameVariable, null);
                }
            }
        }
    }
}
