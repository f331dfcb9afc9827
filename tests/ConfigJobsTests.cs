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
    /// on the USB stand-in, a Virgo configuration goes through ConfigIF and back, and the Virgo ConfigUI refuses a
    /// serial number that is too short.
    /// </summary>
    public class ConfigJobsTests
    {
        private const string VirgoId = "{0456BB76-84CE-4C24-A33A-A8CE99F9595F}";
        private const string LumenId = "{1FB9AF1F-1689-4C13-9C86-86CD486E59AB}";

        private static string VirgoConfig()
        {
            var config = new ConfigurationObject("config", DeviceControl.DeviceTypeEnum.Virgo) { DeviceID = VirgoId, DeviceName = "930 IC", SerialNumber = "123456" };
            config.ConnectionInfo.Address = "123456";
            config.Instrument.FirmwareReplyType = "0930.1100";
            SerializableHelper.GetXml(config, out string xml);
            return xml;
        }

        [Fact]
        public void AutoConfigFindsTheInstrumentsOnTheBusWithTheirSerials()
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file, "57 0001E240\n0x3C 4A21\n");
            Environment.SetEnvironmentVariable("USBIOCOMLIB_DEVICES", file);
            try
            {
                IRCSilentAutoConfig autoConfig = new AutoConfigIF();
                SerializableHelper.GetXml(new AutoConfigSettings(), out string info);
                autoConfig.SetAutoConfigInfo(info);
                autoConfig.GetDeviceInformation(out string[] ids, out string[] settings);

                Assert.Equal(new[] { VirgoId, LumenId }, ids);
                // the serials in decimal, as the configurations carry them
                Assert.Equal(new[] { "123456", "18977" }, settings.Select(s => (string)XDocument.Parse(s).Root.Element("SerialNumber")));

                // the Virgo's ConfigIF makes its configuration from what was found, with the catalogue's device ID
                IRCConfigIFAutoCFGBase config = new VirgoConfigIF();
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
            string old = VirgoConfig();
            XDocument edited = XDocument.Parse(old);
            edited.Root.Element("DeviceName").Value = "IC left";
            var config = new VirgoConfigIF();

            config.SetConfigSettings(edited.ToString());
            config.GetConfigSettings(out string xml);

            Assert.Equal("IC left", (string)XDocument.Parse(xml).Root.Element("DeviceName"));
            Assert.Equal(VirgoId, (string)XDocument.Parse(xml).Root.Element("DeviceID"));
            Assert.Contains("IC left", config.GetConfigAuditTrailXML(old, xml));
        }

        [Fact]
        public void VirgoConfigUIRefusesASerialNumberThatIsTooShort()
        {
            using (var ui = new VirgoConfigUI())
            {
                ui.SetConfigSettings(VirgoConfig());
                System.Windows.Forms.Control serial = ui.Controls.Find("textBoxSerialNumber", true).Single();
                Assert.True(ui.ValidateConfigSettings());

                serial.Text = "123";

                Assert.False(ui.ValidateConfigSettings());
            }
        }
    }
}
