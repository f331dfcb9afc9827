/*
 * Tests the Lumen protocol code on hand-built input. The tests build command strings through
 * ActionFunctions and ReadWriteFunctions, and parse a status reply with its error code. They also
 * turn raw frames into spectra through SpectrumContext.getSpectrum. The frames are put together by
 * Frame, Packed and TwoBytes, which build the 7-bit byte layout the parser reads. One test changes
 * the process-wide culture and MFormatter's decimal separator and restores both afterwards.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Velvivel.IC.Lumen.Data;
using Velvivel.IC.Lumen.Functions;
using Velvivel.IC.Lumen.Utility;
using Xunit;
using LumenStatus = Velvivel.IC.Lumen.Status;

namespace Velvivel.IC.Tests
{
    /// <summary>
    /// The Lumen protocol (Velvivel.IC.Lumen): command strings, status replies and data frames.
    /// </summary>
    public class LumenTests
    {
        [Fact]
        public void CommandsAreNodePlusActionOrQuotedValue()
        {
            // Start adds the action G and Stop adds S, after "&Mode." and the mode's short name.
            Assert.Equal("&Mode.DAD$G\r\n", ActionFunctions.GetAction(LumenStatus.MeasureMode.ModeDAD, StartStopParameter.Start));
            Assert.Equal("&Mode.4L$S\r\n", ActionFunctions.GetAction(LumenStatus.MeasureMode.Mode4L, StartStopParameter.Stop));
            // A value is written in quotes with three decimals before "$Q", so 0.5 becomes
            // "0.500".
            Assert.Equal("&Setup.Tint\"0.500\"$Q\r\n", ReadWriteFunctions.IntegrationTime.ToString(0.5));
        }

        [Fact]
        public void StatusReplyGivesModeLampsAndErrors()
        {
            // After "$R." the dot-separated fields give the mode, the UV lamp and the Vis lamp;
            // after ';' comes the error code.
            const string reply = "$R.DAD.UvOn.VisTurnOn;E325\r\r\n";

            var status = new LumenStatus.Status(reply);
            Assert.Equal(LumenStatus.MeasureMode.ModeDAD, status.ModeState);
            Assert.Equal(LumenStatus.LampState.On, status.UVLampState);
            Assert.Equal(LumenStatus.LampState.TurnOn, status.VISLampState);
            // CreateErrors reads the same reply on its own and finds the one code E325.
            Assert.Equal("Vis lamp current in off state", Assert.Single(LumenStatus.Error.CreateErrors(reply)).Description);
        }

        [Fact]
        public void FormatEFrameGivesTimestampAndFourValuesUnlessTheChecksumFails()
        {
            // The payload is a 5-byte timestamp followed by four 4-byte values.
            var payload = Packed(123456, 5).Concat(Packed(1000, 4)).Concat(Packed(2000, 4)).Concat(Packed(3000, 4)).Concat(Packed(4000, 4)).ToList();
            // The checksum is the plain sum of the payload bytes, sent as two 7-bit bytes.
            var frame = Frame('E', payload.Concat(TwoBytes(payload.Sum())));

            var spectrum = SpectrumContext.getSpectrum(frame);

            Assert.Equal(SpectrumFormat.E, spectrum.Format);
            Assert.Equal(123456, spectrum.Timestamp);
            Assert.Equal(new List<int> { 1000, 2000, 3000, 4000 }, spectrum.RawValues);

            // Index 8 is the second byte of the first value, because the first value spans indices
            // 7 to 10 after the space, the 'E' and five timestamp bytes. Changing it breaks the
            // checksum, so no spectrum is returned.
            frame[8]++;
            Assert.Null(SpectrumContext.getSpectrum(frame));
        }

        [Fact]
        public void FormatHFrameGivesIntensityFactorAndValues()
        {
            var values = new[] { 70000, 5, 262143 };
            // The header holds the timestamp, the value count, two further 2-byte fields and one
            // 3-byte field. Of these, the test checks only the timestamp and 761 as the intensity
            // factor.
            var header = Packed(654321, 5).Concat(TwoBytes(values.Length)).Concat(TwoBytes(3)).Concat(TwoBytes(761)).Concat(Packed(1234, 3));
            // Each value takes 3 bytes, which is 18 bits, so 262143 is the largest value that
            // fits.
            var frame = Frame('H', header.Concat(values.SelectMany(v => Packed(v, 3))));

            var spectrum = SpectrumContext.getSpectrum(frame);

            Assert.Equal(SpectrumFormat.H, spectrum.Format);
            Assert.Equal(654321, spectrum.Timestamp);
            Assert.Equal(761, spectrum.IntensityFactor);
            Assert.Equal(values.ToList(), spectrum.RawValues);
        }

        [Fact]
        public void NumberFormattedWithASpecialDecimalSeparatorParsesBack()
        {
            var culture = CultureInfo.CurrentCulture;
            // de-DE writes a comma, so a passing test shows that the special separator overrides
            // the culture.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            MFormatter.setSpezDecSep(".");
            // Both settings are process-wide, so the finally block restores them even if an
            // assertion fails.
            try
            {
                Assert.Equal("1.5", MFormatter.formatDouble(1.5, 1));
                Assert.Equal(1.5, MFormatter.parseDouble(MFormatter.formatDouble(1.5, 1)));
            }
            finally
            {
                MFormatter.setSpezDecSep(null);
                CultureInfo.CurrentCulture = culture;
            }
        }

        /// <summary>0x20, the format letter, the payload, CR LF.</summary>
        private static List<int> Frame(char format, IEnumerable<int> payload)
        {
            // The leading 0x20 and the format letter come first, then the payload and a CR LF
            // ending.
            return new[] { 0x20, (int)format }.Concat(payload).Concat(new[] { 13, 10 }).ToList();
        }

        /// <summary>Seven bits a byte, high first; the last byte carries the low four bits in bits 3 to 6.</summary>
        private static IEnumerable<int> Packed(int value, int count)
        {
            // The shifts go 25, 18, 11 and 4 for count 5. With the final nibble byte, that gives
            // 4×7+4 = 32 bits.
            for (var shift = 4 + 7 * (count - 2); shift >= 4; shift -= 7)
            {
                yield return (value >> shift) & 0x7F;
            }

            // For 123456 the bytes are 0, 0, 60, 36, 0, because 60×2048 + 36×16 + 0 = 123456.
            yield return (value & 0x0F) << 3;
        }

        private static IEnumerable<int> TwoBytes(int value)
        {
            // This holds values up to 14 bits. The high 7 bits come first, and anything above 14
            // bits is dropped.
            return new[] { (value >> 7) & 0x7F, value & 0x7F };
        }
    }
}
