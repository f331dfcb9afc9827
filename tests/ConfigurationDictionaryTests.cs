/*
 * The tests build CRLF-separated SYS and IC dumps, pass them to MConfiguration.GetConfiguration
 * with a parent Instruments collection, a connection type and instrument ID 3, and check the
 * instrument, modules, extension modules and gradient that come out. Configure adds the shared SYS
 * dump and a column heater line, then requires exactly one instrument. ToObject is checked on a
 * SYS dump alone, and both dictionaries must read back their own XML.
 */
using System.Linq;
using Velvivel.IC.Configuration;
using Velvivel.IC.Configuration.Dictionary.Configuration;
using Velvivel.IC.Configuration.Dictionary.SP;
using IcDictionary = Velvivel.IC.Configuration.Dictionary.IC.IC;
using SYS = Velvivel.IC.Configuration.Dictionary.SYS.SYS;
using Xunit;

namespace Velvivel.IC.Tests
{
    /// <summary>
    /// Velvivel.IC.Configuration.Dictionary turns the SYS and IC configuration dumps read from an instrument (lines
    /// "0.SYS.path=value" / "1.IC.path=value", CRLF-separated as the device sends them) into the
    /// instrument with its modules, the way Velvivel.IC.RCNet's InstrumentControl calls it.
    /// </summary>
    public class ConfigurationDictionaryTests
    {
        /// <summary>
        /// The SYS dump's DeviceType becomes instrument.Type; a dump without it adds no instrument.
        /// </summary>
        private const string Sys = "0.SYS.Info.Assembly.DeviceType=0850.0020\r\n0.SYS.Info.Status=1\r\n";

        private static Instrument Configure(string ic)
        {
            // A column heater that reports ERROR is not fitted; without this line it would be added.
            ic += "1.IC.ColumnHeater.Info.ErrorInput=ERROR\r\n";
            // 3 is the instrument ID, asserted below as InstrumentID.
            var instruments = new MConfiguration().GetConfiguration(new Instruments(), ConnectionType.ICControl, 3, Sys, ic);
            // Assert.Single fails the test unless the dumps gave exactly one instrument.
            return Assert.Single(instruments.Items);
        }

        [Fact]
        public void DumpGivesInstrumentWithItsPumpsAndGradient()
        {
            var instrument = Configure(
                "1.IC.Pump.0.Ident.Serial=1850001\r\n1.IC.Pump.0.Ident.BaugruppenNr=6.2850.000\r\n" +
                "1.IC.Pump.1.Ident.Serial=1850002\r\n1.IC.Pump.1.Ident.BaugruppenNr=6.2850.000\r\n" +
                "1.IC.Pump.2.Ident.Serial=1850003\r\n1.IC.Pump.2.Ident.Msb.Port=-1\r\n");

            Assert.Equal("0850.0020", instrument.Type);
            Assert.Equal(3, instrument.InstrumentID);
            // The third pump is not on the MSB (port -1) and is left out.
            Assert.Equal(new[] { "Pump 1", "Pump 2" }, instrument.Modules.Select(m => m.Description));
            // The BaugruppenNr is carried with its dots removed: "6.2850.000" becomes "62850000".
            Assert.All(instrument.Modules, m => Assert.Equal("62850000", m.Type));
            // With the two MSB pumps in Modules, a gradient is present.
            Assert.NotNull(instrument.Gradient);
        }

        [Fact]
        public void PumpOfAnExtensionModuleGoesUnderThatModule()
        {
            // The ExtensionModul entries move this pump under an extension module with that serial
            // and type, out of the instrument's own Modules.
            var instrument = Configure(
                "1.IC.Pump.0.Ident.Serial=1850001\r\n" +
                "1.IC.Pump.0.Ident.ExtensionModul.Serial=1942007\r\n1.IC.Pump.0.Ident.ExtensionModul.DeviceType=0942.0010\r\n");

            Assert.Empty(instrument.Modules);
            var extension = Assert.Single(instrument.ExtensionModules);
            Assert.Equal("1942007", extension.Serial);
            Assert.Equal("0942.0010", extension.Type);
            Assert.Equal("Pump", Assert.Single(extension.Modules).Name);
            // With no pump left in Modules, no gradient is made.
            Assert.Null(instrument.Gradient);
        }

        [Fact]
        public void SysDumpWithoutDeviceTypeAddsNoInstrument()
        {
            var parent = new Instruments();

            // Without a DeviceType the call hands back the very parent it was given, still empty.
            var result = new MConfiguration().GetConfiguration(parent, ConnectionType.ICControl, 3,
                "0.SYS.Info.Status=1\r\n", "1.IC.Pump.0.Ident.Serial=1850001\r\n");

            Assert.Same(parent, result);
            Assert.Empty(result.Items);
        }

        [Fact]
        public void SysDumpSetsTheRemoteBoxPollAndPolledInputs()
        {
            // ToObject parses a SYS dump by itself into the SYS dictionary object.
            var sys = (SYS)new MConfiguration().ToObject(
                "0.SYS.Info.Assembly.RemBox.Poll=1\r\n0.SYS.Info.Assembly.RemBox.PolledInput=5\r\n");

            Assert.Equal("1", sys.Info.Assembly.RemBoxBase.Poll);
            // The dump key PolledInput arrives in the PolledInputs property, with the value kept
            // as a string.
            Assert.Equal("5", sys.Info.Assembly.RemBoxBase.PolledInputs);
        }

        [Fact]
        public void DictionaryReadsBackItsOwnXml()
        {
            var ic = new IcDictionary();
            var changer = new Changer();

            // Each round trip through Xml and FromXml must give back the same type.
            Assert.IsType<IcDictionary>(ic.FromXml(ic.Xml()));
            Assert.IsType<Changer>(changer.FromXml(changer.Xml()));
        }
    }
}
