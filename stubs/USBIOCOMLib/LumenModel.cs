// Stands in for the Lumen 944/947 UV/VIS detector on the USBIO bus, as the project's code talks to
// it (Velvivel.IC.Lumen's Functions/UvVisDetector/LumenDevice, Velvivel.IC.RCNet's Lumen/Functions):
// command lines "&Node$Q", "&Node\"value\"$Q", "&Node$G", "&Node$S" and "$D" on endpoint 0x01; answers on 0x82
// (quoted values, "$R" status frames, spectra asked for); data frames on 0x83: a measuring mode's
// format (E, G, H), and in idle mode the intensity spectrum (H) the driver's traces take.
// Intensities follow from the lamps and the sample in the flow cell; absorbance is computed
// from them at the channel wavelengths against the last zero.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace USBIOCOMLib
{
    internal sealed class LumenModel : DeviceModel
    {
        private const byte CommandOut = 0x01;
        private const byte ResponseIn = 0x82;
        private const byte DataIn = 0x83;
        private const byte SpareIn = 0x84;
        private const int Dark = 300;
        private const int IntensityFactor = 1000;
        private static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        private readonly string product;
        private readonly DateTime start = DateTime.UtcNow;
        private readonly Dictionary<string, string> settings = new Dictionary<string, string>();
        private readonly List<string> errors = new List<string>();
        private double? uvOn, visOn;
        private double uvHours = 125.5, visHours = 310.0;
        private string mode = "Idle";
        private double modeSince, lastData;
        /// <summary>Intensity per nm from 190 nm against which absorbance is 0; the factory one until a zero.</summary>
        private double[] reference;

        internal LumenModel(UsbDevice device, string product) : base(device)
        {
            this.product = product;
            string[] defaults =
            {
                "Info.USB.Revision=1.0.7", "Info.USB.SerialNumber=" + device.Serial, "Info.USB.Product=1." + product + ".0010",
                "Info.LampAvailability.Uv=yes", "Info.LampAvailability.Vis=yes",
                "Setup.Tout=0.200", "Setup.Tint=0.010", "Setup.KeepTint=on", "Setup.SpecLow=190", "Setup.SpecHigh=664",
                "Setup.Ch1.Lambda=254", "Setup.Ch2.Lambda=280", "Setup.Ch3.Lambda=520", "Setup.Ch4.Lambda=600",
                "Setup.Ch1.DeltaLambda=4", "Setup.Ch2.DeltaLambda=4", "Setup.Ch3.DeltaLambda=4", "Setup.Ch4.DeltaLambda=4",
                "Setup.Ch1.Range=Voltage-7.5", "Setup.Ch2.Range=Voltage-7.5", "Setup.Ch3.Range=Voltage-7.5", "Setup.Ch4.Range=Voltage-7.5",
                "Setup.Reference.Lambda=700", "Setup.Reference.DeltaLambda=10",
                "Diagnosis.Vis.Voltage=5.000", "Diagnosis.Vis.SavedVoltage=5.000"
            };
            foreach (string setting in defaults)
            {
                settings[setting.Substring(0, setting.IndexOf('='))] = setting.Substring(setting.IndexOf('=') + 1);
            }
        }

        internal override byte[] Endpoints => new[] { CommandOut, ResponseIn, DataIn, SpareIn };
        internal override string ProductName => "Lumen " + product;

        private double Now => (DateTime.UtcNow - start).TotalSeconds;

        internal override void Receive(byte endpoint, byte[] data)
        {
            foreach (string raw in Encoding.ASCII.GetString(data).Split('\n'))
            {
                string line = raw.Trim('\r', '\0', ' ');
                if (line.Length < 2)
                {
                    continue;
                }

                string action = line.Substring(line.Length - 2);
                string rest = line.Substring(0, line.Length - 2);
                int quote = rest.IndexOf('"');
                string node = (quote < 0 ? rest : rest.Substring(0, quote)).TrimStart('&');
                string value = quote < 0 ? null : rest.Substring(quote + 1).TrimEnd('"');
                if (action == "$D" && node.Length == 0)
                {
                    Reply(StatusFrame());
                }
                else if (action == "$Q")
                {
                    string answer = value == null ? Query(node) : Set(node, value);
                    Reply(answer != null ? "\"" + answer + "\"\r\n" : StatusFrame());
                }
                else if (action == "$G" || action == "$S")
                {
                    Act(node, action == "$G");
                }
                else
                {
                    errors.Add("E28");
                }
            }
        }

        internal override bool Tick(DateTime now)
        {
            double t = Now;
            double period = Math.Max(0.05, Number("Setup.Tout"));
            if (t - lastData >= period - 0.01)
            {
                lastData = t;
                int time = (int)((t - modeSince) * 1000);
                if (mode == "ABS")
                {
                    Send(DataIn, FrameE(time, Enumerable.Range(1, 4).Select(c => Absorbance(Channel(c), t)).ToArray()));
                }
                else if (mode == "DAD" || mode == "Idle")
                {
                    Send(DataIn, FrameH(time, Spectrum(t)));
                }
                else
                {
                    int[] lambdas = mode == "4L" ? Enumerable.Range(1, 4).Select(c => (int)Number("Setup.Ch" + c + ".Lambda")).ToArray()
                        : Enumerable.Range(0, 100).Select(k => 190 + k * 7).ToArray();
                    Send(DataIn, FrameG(time, lambdas.Select(l => Intensity(l, t)).ToArray()));
                }
            }

            return true;
        }

        /// <summary>The value of a node, or null (error E28) for a node the detector does not have.</summary>
        private string Query(string node)
        {
            double t = Now;
            if (node.StartsWith("Setup.Ch", StringComparison.Ordinal) && node.Length > 9 && settings.ContainsKey(node.Substring(0, 9) + ".Lambda"))
            {
                int[] band = Channel(node[8] - '0');
                if (node.EndsWith(".Absorbance", StringComparison.Ordinal))
                {
                    return Absorbance(band, t).ToString("0.0000", Inv);
                }

                if (node.EndsWith(".Intensity", StringComparison.Ordinal))
                {
                    return (Intensity(band[0], t) / 262143.0 * 7.5).ToString("0.000", Inv);
                }
            }

            switch (node)
            {
                case "Mode.Uv": return Lamp(uvOn, 2.0, t) == 0 ? "Off" : Lamp(uvOn, 2.0, t) < 1 ? "InStabilization" : "Stable";
                case "Mode.Vis": return Lamp(visOn, 0.5, t) == 0 ? "Off" : Lamp(visOn, 0.5, t) < 1 ? "InStabilization" : "Stable";
                case "Info.LampLife.UvTime": return (uvHours + (uvOn.HasValue ? (t - uvOn.Value) / 3600 : 0)).ToString("0.0", Inv);
                case "Info.LampLife.VisTime": return (visHours + (visOn.HasValue ? (t - visOn.Value) / 3600 : 0)).ToString("0.0", Inv);
                case "Info.DataRate": return ((int)(Number("Setup.Tout") * 1000)).ToString(Inv);
            }

            if (settings.TryGetValue(node, out string value))
            {
                return value;
            }

            errors.Add("E28");
            return null;
        }

        /// <summary>Sets a node; returns the new value, or null with E28 (no such node), E310 (read only) or E29 (illegal value).</summary>
        private string Set(string node, string value)
        {
            double t = Now;
            bool isNumber = double.TryParse(value, NumberStyles.Float, Inv, out double number);
            if (node == "Mode.Uv" || node == "Mode.Vis")
            {
                if (value != "on" && value != "off")
                {
                    errors.Add("E29");
                    return null;
                }

                if (node == "Mode.Uv")
                {
                    uvHours += uvOn.HasValue ? (t - uvOn.Value) / 3600 : 0;
                    uvOn = value == "on" ? (uvOn ?? t) : (double?)null;
                }
                else
                {
                    visHours += visOn.HasValue ? (t - visOn.Value) / 3600 : 0;
                    visOn = value == "on" ? (visOn ?? t) : (double?)null;
                }

                return value;
            }

            if (!settings.ContainsKey(node) || node.StartsWith("Info.", StringComparison.Ordinal))
            {
                errors.Add(settings.ContainsKey(node) ? "E310" : "E28");
                return null;
            }

            bool legal = node == "Setup.KeepTint" ? value == "on" || value == "off"
                : node.EndsWith(".Range", StringComparison.Ordinal) ? value.StartsWith("Voltage-", StringComparison.Ordinal)
                : node.EndsWith("Lambda", StringComparison.Ordinal) && !node.EndsWith("DeltaLambda", StringComparison.Ordinal) || node.StartsWith("Setup.Spec", StringComparison.Ordinal) ? isNumber && number >= 190 && number <= 950
                : node.EndsWith("DeltaLambda", StringComparison.Ordinal) ? isNumber && number >= 1 && number <= 50
                : isNumber && number > 0;
            if (!legal)
            {
                errors.Add("E29");
                return null;
            }

            settings[node] = value;
            return value;
        }

        /// <summary>$G starts, $S stops. Spectra asked for come back on the response pipe.</summary>
        private void Act(string node, bool start)
        {
            double t = Now;
            switch (node)
            {
                case "Mode.4L": case "Mode.100L": case "Mode.DAD": case "Mode.Abs":
                    string token = node == "Mode.Abs" ? "ABS" : node.Substring(5);
                    if (start)
                    {
                        mode = token;
                        modeSince = t;
                        lastData = 0;
                    }
                    else if (mode == token)
                    {
                        mode = "Idle";
                    }

                    break;
                case "Mode.Zero":
                    reference = Enumerable.Range(190, 761).Select(l => Measured(l, t)).ToArray();
                    break;
                case "Diagnosis.Uv.ResetLife":
                    uvHours = 0;
                    uvOn = uvOn.HasValue ? t : (double?)null;
                    break;
                case "Diagnosis.Vis.ResetLife":
                    visHours = 0;
                    visOn = visOn.HasValue ? t : (double?)null;
                    break;
                case "Info.Spectrum.Zero":
                    Reply(FrameH(0, Enumerable.Range((int)Number("Setup.SpecLow"), Points()).Select(l => (int)Reference(l)).ToArray()));
                    break;
                case "Info.Spectrum.Intensity":
                    Reply(FrameH((int)((t - modeSince) * 1000), Spectrum(t)));
                    break;
                case "Info.Spectrum.Dark":
                    Reply(FrameH(0, Enumerable.Repeat(Dark, Points()).ToArray()));
                    break;
                case "Setup.Save": case "Diagnosis":
                    break;
                default:
                    errors.Add("E28");
                    break;
            }
        }

        /// <summary>"$R.mode.Uv(state).Vis(state)", then ";E.." for errors not reported yet, ended by CR CR LF.</summary>
        private string StatusFrame()
        {
            double t = Now;
            string State(string name, double? since, double warmUp) => name + (since == null ? "Off" : t - since.Value < warmUp ? "TurnOn" : "On");
            string frame = "$R." + mode + "." + State("Uv", uvOn, 2.0) + "." + State("Vis", visOn, 0.5) + string.Concat(errors.Select(e => ";" + e)) + "\r\r\n";
            errors.Clear();
            return frame;
        }

        /// <summary>Light of both lamps at a wavelength, in counts; a lamp warming up gives a part of it.</summary>
        private double Light(int lambda, double t)
        {
            double uv = 60000 * Math.Exp(-Math.Pow((lambda - 240) / 80.0, 2));
            double vis = 50000 * Math.Exp(-Math.Pow((lambda - 620) / 180.0, 2)) * Number("Diagnosis.Vis.Voltage") / 5.0;
            return Lamp(uvOn, 2.0, t) * uv + Lamp(visOn, 0.5, t) * vis;
        }

        /// <summary>Absorbance of the flow cell: a UV band at 254 nm and a visible band at 520 nm, its concentration peaking every minute.</summary>
        private static double Sample(int lambda, double t)
        {
            double phase = t % 60;
            double concentration = 0.2 + 0.8 * Math.Exp(-Math.Pow((phase - 20) / 3, 2));
            return concentration * (0.5 * Math.Exp(-Math.Pow((lambda - 254) / 12.0, 2)) + 0.25 * Math.Exp(-Math.Pow((lambda - 520) / 35.0, 2)));
        }

        private double Measured(int lambda, double t) => Light(lambda, t) * Math.Pow(10, -Sample(lambda, t)) + Dark;

        private double Reference(int lambda)
        {
            int i = Math.Max(0, Math.Min(760, lambda - 190));
            return reference != null ? reference[i]
                : 60000 * Math.Exp(-Math.Pow((lambda - 240) / 80.0, 2)) + 50000 * Math.Exp(-Math.Pow((lambda - 620) / 180.0, 2)) + Dark;
        }

        private int Intensity(int lambda, double t) => (int)Math.Min(262143, Measured(lambda, t));

        /// <summary>AU, averaged over the band's wavelengths, against the reference.</summary>
        private double Absorbance(int[] band, double t)
        {
            return Enumerable.Range(band[0] - band[1] / 2, band[1] + 1).Average(l => Math.Log10(Reference(l) / Measured(l, t)));
        }

        private int[] Channel(int c) => new[] { (int)Number("Setup.Ch" + c + ".Lambda"), (int)Number("Setup.Ch" + c + ".DeltaLambda") };

        private int Points() => Math.Max(2, (int)Number("Setup.SpecHigh") - (int)Number("Setup.SpecLow") + 1);

        private int[] Spectrum(double t) => Enumerable.Range((int)Number("Setup.SpecLow"), Points()).Select(l => Intensity(l, t)).ToArray();

        private static double Lamp(double? since, double warmUp, double t) => since == null ? 0 : Math.Min(1, (t - since.Value) / warmUp);

        private double Number(string node) => double.Parse(settings[node], Inv);

        private void Reply(string text) => Reply(Encoding.ASCII.GetBytes(text));

        private void Reply(byte[] data) => Send(ResponseIn, data);

        /// <summary>Format E: time and the absorbance of the four channels in µAU, with a checksum.</summary>
        private static byte[] FrameE(int time, double[] absorbance)
        {
            var frame = new List<byte> { 0x20, (byte)'E' };
            frame.AddRange(Pack(time, 5));
            foreach (double a in absorbance)
            {
                frame.AddRange(Pack((int)Math.Max(0, Math.Min((1 << 25) - 1, Math.Round(a * 1e6))), 4));
            }

            frame.AddRange(Pack(frame.Skip(2).Sum(b => b), 2));
            frame.AddRange(new byte[] { 13, 10 });
            return frame.ToArray();
        }

        /// <summary>Format G: time, count, then the intensities followed by the blank and the intensity factor.</summary>
        private static byte[] FrameG(int time, int[] intensities)
        {
            var frame = new List<byte> { 0x20, (byte)'G' };
            frame.AddRange(Pack(time, 5));
            frame.AddRange(Pack(intensities.Length, 2));
            foreach (int v in intensities.Concat(new[] { Dark, IntensityFactor }))
            {
                frame.AddRange(Pack(v, 3));
            }

            frame.AddRange(new byte[] { 13, 10 });
            return frame.ToArray();
        }

        /// <summary>Format H: time, count, wavelength shift, intensity factor, blank, then the intensities.</summary>
        private static byte[] FrameH(int time, int[] intensities)
        {
            var frame = new List<byte> { 0x20, (byte)'H' };
            frame.AddRange(Pack(time, 5));
            frame.AddRange(Pack(intensities.Length, 2));
            frame.AddRange(Pack(0, 2));
            frame.AddRange(Pack(IntensityFactor, 2));
            frame.AddRange(Pack(Dark, 3));
            foreach (int v in intensities)
            {
                frame.AddRange(Pack(v, 3));
            }

            frame.AddRange(new byte[] { 13, 10 });
            return frame.ToArray();
        }

        /// <summary>
        /// Seven bits a byte, the most significant first; of 3, 4 and 5 bytes the last carries 4 bits
        /// in bits 3..6 (bits 0..2 are flags, left 0). Bit 7 is set, so no data byte is CR or LF.
        /// </summary>
        private static byte[] Pack(int value, int count)
        {
            var bytes = new byte[count];
            if (count == 2)
            {
                bytes[0] = (byte)(0x80 | ((value >> 7) & 0x7F));
                bytes[1] = (byte)(0x80 | (value & 0x7F));
                return bytes;
            }

            for (int i = 0; i < count - 1; i++)
            {
                bytes[i] = (byte)(0x80 | ((value >> (4 + 7 * (count - 2 - i))) & 0x7F));
            }

            bytes[count - 1] = (byte)(0x80 | ((value & 0x0F) << 3));
            return bytes;
        }
    }
}
