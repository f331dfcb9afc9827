/*
 * Checks the method model against its stored and reported form. An Ic with one pump and one Dosino
 * goes through an XmlSerializer round trip. Dosino ports are validated, and an out-of-range
 * prepare rate produces a message. The old method builds dosing units from a system configuration,
 * and invariant exponent strings are turned into current-culture text.
 */
using System.IO;
using System.Xml.Serialization;
using Velvivel.IC.Method;
using Velvivel.IC.Method.InstrumentConfiguration;
using Velvivel.IC.Method.Instruments;
using Velvivel.IC.Method.Instruments.MSBDevices;
using Velvivel.IC.Method.Instruments.Modules;
using Xunit;
using OldDosino = Velvivel.IC.MethodOld.Dosinos.Dosino;

namespace Velvivel.IC.Tests
{
    public class MethodTests
    {
        /// <summary>
        /// Each test gets a fresh Dosino, so changes made in one test never reach another.
        /// </summary>
        private static Dosino NewDosino() =>
            Dosino.CreateNew(1, "0930", 800, 0, "Dosino 1", "123456", "800", 10);

        [Fact]
        public void IcReadBackFromXmlKeepsItsModuleSettings()
        {
            var ic = new Ic { Index = 1, Type = "19301100" };
            ic.Pumps.Add(new Pump { Description = "Pump 1", On = true, Flow = 0.7f, Pmax = 350f });
            var dosino = NewDosino();
            // These values differ from the ones CreateNew gives, so reading them back proves they
            // were written rather than defaulted.
            dosino.TubingFillPort.Length = 30f;
            dosino.ValveRotatingDirection = CockMove.ONNONEIGHBOURPOS;
            ic.Dosinos.Add(dosino);

            // The Ic is written to a string and read back, so only what XmlSerializer writes
            // survives.
            var serializer = new XmlSerializer(typeof(Ic));
            var text = new StringWriter();
            serializer.Serialize(text, ic);
            var back = (Ic)serializer.Deserialize(new StringReader(text.ToString()));

            Assert.Equal(0.7f, back.Pumps[0].Flow);
            Assert.Equal(350f, back.Pumps[0].Pmax);
            var dosinoBack = back.Dosinos[0];
            Assert.Equal("123456", dosinoBack.SerialNumber);
            Assert.Equal(30f, dosinoBack.TubingFillPort.Length);
            // The test never sets the port, so Port2 is the value CreateNew gives, and it comes
            // back unchanged.
            Assert.Equal(TubingPort.Port2, dosinoBack.TubingFillPort.Port);
            Assert.Equal(CockMove.ONNONEIGHBOURPOS, dosinoBack.ValveRotatingDirection);
            // MaxRate is not stored; reading Volume back sets it again.
            Assert.Equal(33.3f, dosinoBack.MaxRate);
            // An empty string from the indexer means the property has no message; compare the
            // "Range" text when a value is out of range.
            Assert.Equal(string.Empty, dosinoBack["PrepDosingRateDosingPort1"]);
        }

        [Fact]
        public void TwoTubingsOnOnePortMakeTheDosingUnitInvalid()
        {
            var ic = new Ic();
            ic.Dosinos.Add(NewDosino());
            Assert.True(ic.ValidateDosinoPorts());

            // Moving the special port's tubing to Port1 puts two tubings on one port, so the same
            // check now fails.
            ic.Dosinos[0].TubingSpecialPort.Port = TubingPort.Port1;

            Assert.False(ic.ValidateDosinoPorts());
        }

        [Fact]
        public void PrepareRateAboveTheCylinderMaximumIsReported()
        {
            var dosino = NewDosino();

            // 40 is above the 33.3 maximum read back as MaxRate in the round-trip test.
            dosino.PrepDosingRateFillPort = 40f;

            Assert.StartsWith("Range: 0.01 – 33.3", dosino["PrepDosingRateFillPort"]);
        }

        [Fact]
        public void OldMethodMakesADosingUnitPerConfiguredSerialOnly()
        {
            var config = new SystemConfiguration();
            config.IcConfig.Dosinos.Add(new DosinoConfig { SerialNumber = "123456", Volume = 20 });
            // This entry has an empty serial, so CreateNew skips it and only the IC's unit is
            // left.
            config.SampleProcessorConfig.Dosinos.Add(new DosinoConfig { SerialNumber = string.Empty, Volume = 10 });

            var dosinos = OldDosino.CreateNew(config);

            var dosino = Assert.Single(dosinos);
            // With Volume 20, the fill-port prepare rate comes out at 66.6.
            Assert.Equal(66.6f, dosino.PrepDosingRateFillPort);
            Assert.True(dosino.IsValid());
        }

        [Fact]
        public void ValueInExponentNotationKeepsItsPlaces()
        {
            // The exponent sets the number of places: "1E-05" gives 5 places and "1.5E-05" gives
            // 6, each formatted in the current culture.
            Assert.Equal(0.00001f.ToString("F5"), "1E-05".FromInvariantValueToCurrentCultureValueFloat());
            Assert.Equal(0.000015f.ToString("F6"), "1.5E-05".FromInvariantValueToCurrentCultureValueFloat());
        }
    }
}
