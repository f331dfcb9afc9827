using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Agilent.RapidControl.AutoConfigControlInterfaces;
using Agilent.RapidControl.ConfigInterfaces;
using Velvivel.IC.RCNet;
using Velvivel.IC.RCNet.Helper;
using Xunit;
using VirgoConfigIF = Velvivel.IC.RCNet.Virgo.ConfigIF;
using VirgoConfigUI = Velvivel.IC.RCNet.Virgo.ConfigUI;

namespace Velvivel.IC.Tests
{
    /// <summary>
    /// The auto-configuration and configuration jobs as the host drives them: AutoConfigIF finds the instruments
    /// on the USB stand-in, a Virgo configuration goes through ConfigIF and back, the Virgo ConfigUI takes the Dosino
    /// settings dialog's values and refuses a serial number that is too short.
    /// </summary>
    public class ConfigJobsTests
    {
        /// <summary>
        /// The device ID every Virgo configuration here carries; auto-configuration must report it
        /// for the first instrument in the device list, and ConfigIF must keep it.
        /// </summary>
        private const string VirgoId = "{0456BB76-84CE-4C24-A33A-A8CE99F9595F}";
        private const string LumenId = "{1FB9AF1F-1689-4C13-9C86-86CD486E59AB}";

        /// <summary>
        /// Builds a Virgo configuration with serial 123456 (also used as the connection address)
        /// plus any MSB devices given, serialized to the XML string that SetConfigSettings takes.
        /// </summary>
        private static string VirgoConfig(params InstrumentMsbDevice[] msbDevices)
        {
            var config = new ConfigurationObject("config", DeviceControl.DeviceTypeEnum.Virgo) { DeviceID = VirgoId, DeviceName = "930 IC", SerialNumber = "123456" };
            config.Instrument.MsbDevices.AddRange(msbDevices);
            config.ConnectionInfo.Address = "123456";
            config.Instrument.FirmwareReplyType = "0930.1100";
            SerializableHelper.GetXml(config, out string xml);
            return xml;
        }

        [Fact]
        public void AutoConfigFindsTheInstrumentsOnTheBusWithTheirSerials()
        {
            string file = Path.GetTempFileName();
            // One found instrument per line; the second field is the serial in hex: 0x0001E240 =
            // 123456 and 0x4A21 = 18977, the decimal values asserted below.
            File.WriteAllText(file, "57 0001E240\n0x3C 4A21\n");
            Environment.SetEnvironmentVariable("USBIOCOMLIB_DEVICES", file);
            try
            {
                IRCSilentAutoConfig autoConfig = new AutoConfigIF();
                // Default auto-configuration settings, serialized, since the interface takes them
                // only as XML.
                SerializableHelper.GetXml(new AutoConfigSettings(), out string info);
                autoConfig.SetAutoConfigInfo(info);
                // ids and settings are parallel arrays in the order of the device list, so
                // settings[0] belongs to VirgoId.
                autoConfig.GetDeviceInformation(out string[] ids, out string[] settings);

                Assert.Equal(new[] { VirgoId, LumenId }, ids);
                // the serials in decimal, as the configurations carry them
                Assert.Equal(new[] { "123456", "18977" }, settings.Select(s => (string)XDocument.Parse(s).Root.Element("SerialNumber")));

                // the Virgo's ConfigIF makes its configuration from what was found, with the catalogue's device ID
                IRCConfigIFAutoCFGBase config = new VirgoConfigIF();
                // The Virgo's settings from the search become its configuration; the DeviceID
                // check shows the catalogue's ID is filled in.
                config.SetAutoConfigSettings(settings[0]);
                config.GetConfigSettings(out string xml);
                XElement root = XDocument.Parse(xml).Root;
                Assert.Equal(VirgoId, (string)root.Element("DeviceID"));
                Assert.Equal("123456", (string)root.Element("SerialNumber"));
            }
            finally
            {
                Environment.SetEnvironmentVariable("USBIOCOMLIB_DEVICES", null);
                File.Delete(file);
            }
        }

        [Fact]
        public void VirgoConfigurationComesBackFromConfigIFWithTheEdit()
        {
            // The unedited XML is kept as the "before" side of the audit trail comparison.
            string old = VirgoConfig();
            XDocument edited = XDocument.Parse(old);
            edited.Root.Element("DeviceName").Value = "IC left";
            var config = new VirgoConfigIF();

            config.SetConfigSettings(edited.ToString());
            config.GetConfigSettings(out string xml);

            Assert.Equal("IC left", (string)XDocument.Parse(xml).Root.Element("DeviceName"));
            Assert.Equal(VirgoId, (string)XDocument.Parse(xml).Root.Element("DeviceID"));
            // The audit trail compares the old and new XML, so the changed device name has to
            // appear in it.
            Assert.Contains("IC left", config.GetConfigAuditTrailXML(old, xml));
        }

        [Fact]
        public void VirgoConfigUITakesTheDosinoSettingsDialogsValuesIntoTheConfiguration()
        {
            // One Dosino at index 0 with serial 18000101; the dialog replaces it with 4321, and
            // the test finds it again by its index attribute.
            string config = VirgoConfig(new InstrumentMsbDevice { Type = "800", Serial = "18000101", Volume = "10", Name = "DosUnits", Index = 0 });
            using (var ui = new VirgoConfigUI())
            using (var user = new System.Windows.Forms.Timer { Interval = 50 })
            {
                ui.SetConfigSettings(config);
                // what the user does in the dialog the MSB 1 button opens: a serial number, then OK
                user.Tick += (s, e) =>
                {
                    // Polls every 50 ms until the dialog is among the open forms; the timer is
                    // stopped before acting so a later tick cannot fill and click it a second
                    // time.
                    var dialog = System.Windows.Forms.Application.OpenForms.OfType<Velvivel.IC.RCNet.DosinoSettings.DosinoSettings>().FirstOrDefault();
                    if (dialog == null) return;
                    user.Stop();
                    dialog.Controls.Find("textBoxSerialNumber", true).Single().Text = "4321";
                    ((System.Windows.Forms.Button)dialog.Controls.Find("buttonOK", true).Single()).PerformClick();
                };
                user.Start();
                // The MSB 1 click handler is private, so it is invoked by reflection; the
                // configuration is read straight after, so the test relies on this call not
                // returning before OK was clicked.
                typeof(VirgoConfigUI).GetMethod("ButtonConfigureMSB1_Click", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .Invoke(ui, new object[] { null, EventArgs.Empty });

                ui.GetConfigSettings(out string xml);
                XElement dosino = XDocument.Parse(xml).Root.Element("Dosinos").Elements("Dosino").Single(d => (string)d.Attribute("index") == "0");
                Assert.Equal("4321", (string)dosino.Attribute("SerialNumber"));
            }
        }

        [Fact]
        public void VirgoConfigUIRefusesASerialNumberThatIsTooShort()
        {
            using (var ui = new VirgoConfigUI())
            {
                ui.SetConfigSettings(VirgoConfig());
                System.Windows.Forms.Control serial = ui.Controls.Find("textBoxSerialNumber", true).Single();
                // Valid first with serial 123456, so the refusal below comes from the shorter
                // serial alone.
                Assert.True(ui.ValidateConfigSettings());

                serial.Text = "123";

                Assert.False(ui.ValidateConfigSettings());
            }
        }

        [Fact]
        public void VirgoConfigUIRefusesAConfigurationWithoutAnInstrumentModel()
        {
            // A fresh configuration: no model chosen yet, then the user types a serial number.
            var config = new ConfigurationObject("config", DeviceControl.DeviceTypeEnum.Virgo) { DeviceID = VirgoId, DeviceName = "930 IC" };
            SerializableHelper.GetXml(config, out string xml);
            using (var ui = new VirgoConfigUI())
            {
                ui.SetConfigSettings(xml);
                // The same serial the previous test accepts, so the refusal comes from the missing
                // instrument model.
                ui.Controls.Find("textBoxSerialNumber", true).Single().Text = "123456";

                Assert.False(ui.ValidateConfigSettings());
            }
        }

        [Fact]
        public void AmperometricDetectorDialogTakesTheCellTypeTheUserPicks()
        {
            // CellType -1 starts the dialog with no cell type chosen.
            using (var dialog = new Velvivel.IC.RCNet.Virgo.VADetectorConfig { CellType = -1, DetectorNumber = 1 })
            {
                // Shown without blocking, so the test can go on and pick the cell type itself.
                dialog.Show();
                ((System.Windows.Forms.ComboBox)dialog.Controls.Find("comboBoxCellType", true).Single()).SelectedIndex = 1;

                // Picking index 1 has to both enable OK and set CellType to that index.
                Assert.True(dialog.Controls.Find("buttonOK", true).Single().Enabled);
                Assert.Equal(1, dialog.CellType);
            }
        }
    }
}
