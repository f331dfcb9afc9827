// Stands in for the IC instruments on the USBIO bus: the Virgo IC (with its VA detector and the MSB
// devices Dosino and Remote Box) and the Eluent PM, as far as the project's code talks to them
// (Velvivel.IC.Control's MainComm/ServiceItem, Velvivel.IC.RCNet's VirgoDevice/EluentPMDevice).
// Commands come on endpoint 0x03:
// binary service items (header pid/255-pid/sid, nid, optional index 0xC000+i, type, optional value),
// memory frames (0xAFFE) and text "path=$Q" queries and "path=value" sets. Replies go out on 0x84,
// trace values on 0x82. What is built in comes from Virgo.items / EluentPM.items; set values and
// actions change the state, and traced values are computed from that state and the time.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace USBIOCOMLib
{
    internal sealed class IcModel : DeviceModel
    {
        private const byte CommandOut = 0x03;
        private const byte TraceIn = 0x82;
        private const byte ReplyIn = 0x84;
        private const int Go = 0x100, Stop = 0x200, TraceOn = 0x700, TraceOff = 0x800;
        private const int StateItem = 0x300000, ProcessService = 9006, PowerOn = 17, IcInit = 11440;
        private const int Ready = 0x10000000, Busy = 0x20000000;
        /// <summary>Status a command for a process that does not run, or of unknown type, is refused with.</summary>
        private const int Refused = 0x0F01;
        private const double Ambient = 22;
        private static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        /// <summary>Conductivity peaks after an injection: retention volume (mL), height (µS/cm).</summary>
        private static readonly double[,] Analytes = { { 0.35, 2.0 }, { 0.55, 4.5 }, { 0.9, 1.8 }, { 1.2, 3.6 } };
        /// <summary>Items measured continuously; with tracing on they are sent every tick, the time items first.</summary>
        private static readonly int[] Measured = { 11109, 11257, 11561, 11103, 11107, 11255, 11256, 11355, 11667, 11668, 49, 51 };

        private readonly string name;
        private readonly DateTime start = DateTime.UtcNow;
        private readonly List<Row> rows = new List<Row>();
        private readonly Dictionary<Key, Item> items = new Dictionary<Key, Item>();
        private readonly HashSet<Key> traced = new HashSet<Key>();
        private readonly Dictionary<Key, string> sent = new Dictionary<Key, string>();
        private readonly Dictionary<int, byte[]> memory = new Dictionary<int, byte[]>();
        private readonly Dictionary<int, double> on = new Dictionary<int, double>();     // nid*16+index -> switched on at
        private readonly Dictionary<int, Anchor> temps = new Dictionary<int, Anchor>(); // nid*16+index -> temperature course
        private readonly List<double> injections = new List<double>();
        private readonly Dictionary<int, Buret> burets = new Dictionary<int, Buret>();
        private double readyAt;
        private double injectorDone;
        private double potentialSet;

        internal IcModel(UsbDevice device, string name) : base(device)
        {
            this.name = name;
            using (var reader = new StreamReader(typeof(IcModel).Assembly.GetManifestResourceStream("USBIOCOMLib." + name + ".items")))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    string[] fields = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    if (fields.Length == 4 && !line.StartsWith("#"))
                    {
                        rows.Add(new Row(fields[0], fields[1] == "-" ? -(rows.Count + 1) : int.Parse(fields[1], Inv), fields[2][0], fields[3].Replace("{serial}", device.Serial)));
                    }
                }
            }

            PowerUp(0);
        }

        internal override byte[] Endpoints => new[] { CommandOut, TraceIn, ReplyIn };
        internal override string ProductName => name;

        private double Now => (DateTime.UtcNow - start).TotalSeconds;
        private bool IsReady => Now >= readyAt;

        internal override void Receive(byte endpoint, byte[] data)
        {
            if (data.Length >= 2 && data[0] == 0xAF && data[1] == 0xFE)
            {
                Memory(data);
            }
            else if (data.Length >= 10 && data[1] == 255 - data[0])
            {
                ServiceItem(data);
            }
            else
            {
                Text(Encoding.ASCII.GetString(data).TrimEnd('\0', '\r', '\n'));
            }
        }

        internal override bool Tick(DateTime now)
        {
            Settle();
            var frames = new List<byte>();
            foreach (Key key in traced.OrderBy(k => Array.IndexOf(Measured, k.N) < 0 ? 99 : Array.IndexOf(Measured, k.N)).ToList())
            {
                Item item = Get(key);
                bool measured = Array.IndexOf(Measured, key.N) >= 0;
                if (!measured && sent.TryGetValue(key, out string last) && last == item.Text)
                {
                    continue;
                }

                sent[key] = item.Text;
                byte[] frame = Frame(key, 0, item, false);
                if (frames.Count + frame.Length > 256)
                {
                    Send(TraceIn, frames.ToArray());
                    frames.Clear();
                }

                frames.AddRange(frame);
            }

            if (frames.Count > 0)
            {
                Send(TraceIn, frames.ToArray());
            }

            return traced.Count > 0 || !IsReady || injectorDone > 0 || burets.Values.Any(b => b.Until > 0);
        }

        /// <summary>A binary service item: query, set, action or trace switch.</summary>
        private void ServiceItem(byte[] data)
        {
            int offset = 8, index = -1;
            int type = Int16(data, offset);
            if ((type & 0xC000) != 0 && data.Length >= 12)
            {
                index = type - 0xC000;
                offset = 10;
                type = Int16(data, offset);
            }

            var key = new Key(data[0], (data[2] << 8) + data[3], Int32(data, 4), index);
            bool hasValue = data.Length >= offset + 6;
            int raw = hasValue ? Int32(data, offset + 2) : 0;
            if (!Runs(key.P, key.S))
            {
                Send(ReplyIn, Frame(key, 0, new Item('i', Refused.ToString(Inv)), false));
                return;
            }

            switch (type)
            {
                case 0xB00: case 0x1E00: case 0x1F04: case 0x2004: case 0x2100: case 0x2200:
                    Send(ReplyIn, Frame(key, type, Get(key), true));
                    return;
                case TraceOn:
                    traced.Add(key);
                    sent.Remove(key);
                    break;
                case TraceOff:
                    traced.Remove(key);
                    break;
                case 0x1504:
                    Set(key, new Item('i', raw.ToString(Inv)));
                    break;
                case 0x1604:
                    Set(key, new Item('f', BitConverter.ToSingle(BitConverter.GetBytes(raw), 0).ToString("R", Inv)));
                    break;
                default:
                    if ((type & 0xFF00) == 0x1400)
                    {
                        Set(key, new Item('i', (hasValue ? raw : type - 0x1400).ToString(Inv)));
                    }
                    else if (type < 0xB00)
                    {
                        Action(key, type);
                    }
                    else
                    {
                        Send(ReplyIn, Frame(key, 0, new Item('i', Refused.ToString(Inv)), false));
                        return;
                    }

                    break;
            }

            Send(ReplyIn, new byte[4]);
        }

        /// <summary>"pid.sid.nid.index" or a dump path, with "=$Q" to query or "=value" to set.</summary>
        private void Text(string command)
        {
            int eq = command.IndexOf('=');
            string path = eq < 0 ? command : command.Substring(0, eq);
            string arg = eq < 0 ? "$Q" : command.Substring(eq + 1);
            string[] parts = path.Split('.');
            int[] numbers = parts.Length == 4 && parts.All(s => int.TryParse(s, out _)) ? parts.Select(s => int.Parse(s, Inv)).ToArray() : null;
            if (arg == "$Q" && numbers != null && numbers[2] == 0 && Runs(numbers[0], numbers[1]))
            {
                // nid 0 is the root of a service: the whole configuration dump of it
                var lines = rows.Where(r => r.Key.P == numbers[0] && r.Key.S == numbers[1]).Select(r => r.Path + "=" + Get(r.Key).Text);
                Reply(string.Join("\r\n", lines) + "\r\n0\0");
                return;
            }

            Key? key = numbers != null ? (Runs(numbers[0], numbers[1]) ? new Key(numbers[0], numbers[1], numbers[2], numbers[3]) : (Key?)null)
                : rows.Where(r => r.Path == path).Select(r => (Key?)r.Key).FirstOrDefault();
            if (key == null)
            {
                Reply("-1");
            }
            else if (arg == "$Q")
            {
                Reply(path + "=" + Get(key.Value).Text + "\r\n0\0");
            }
            else
            {
                Set(key.Value, new Item(Get(key.Value).Kind, arg));
                Reply("0\0");
            }
        }

        /// <summary>0xAFFE 0001: set memory of a nid (its length, then the bytes); 0xAFFE 0002: read it.</summary>
        private void Memory(byte[] data)
        {
            int nid = data.Length >= 8 ? Int32(data, 4) : 0;
            if (data.Length >= 16 && data[3] == 1)
            {
                int length = Math.Min(Int32(data, 12), data.Length - 16);
                memory[nid] = data.Skip(16).Take(length).ToArray();
                Send(ReplyIn, new byte[4]);
            }
            else
            {
                memory.TryGetValue(nid, out byte[] bytes);
                bytes = bytes ?? new byte[0];
                var reply = new List<byte> { 0xAF, 0xFE, 0, 2 };
                reply.AddRange(Be(nid));
                reply.AddRange(Be(bytes.Length));
                reply.AddRange(bytes);
                while (reply.Count < 14)
                {
                    reply.Add(0);
                }

                Send(ReplyIn, reply.ToArray());
            }
        }

        private void Action(Key key, int action)
        {
            double t = Now;
            int slot = key.N * 16 + Math.Max(key.I, 0);
            if (key.P == 0 && key.S == 0)
            {
                if (key.N == PowerOn && action == Go)
                {
                    PowerUp(t + 1.0);
                }
                else if (key.N == 4 && action == Go)
                {
                    // Mode.Create: the process number and service set before
                    Set(new Key(0, 0, ProcessService, Int(new Key(0, 0, 1, 0))), Raw(new Key(0, 0, 3, 0)));
                }
                else if (key.N == 5 && action == Go)
                {
                    Set(new Key(0, 0, ProcessService, Int(new Key(0, 0, 2, 0))), new Item('i', "-1"));
                }
            }
            else if (key.S == 3)
            {
                Dose(key.P, key.N, t);
            }
            else if (key.N == 11065 || key.N == 11247 || key.N == 11415 || key.N == 11384 || key.N == 11169)
            {
                // pump on/off, conductivity detector start/stop, degasser and CO2 suppressor (MCS) on/off, MSM step/stop
                if (action == Go)
                {
                    on[slot] = t;
                }
                else if (action == Stop)
                {
                    on.Remove(slot);
                }

                if (key.N == 11247)
                {
                    Course(11256, Math.Max(key.I, 0), t, action == Go ? Int(new Key(1, 8, 11245, key.I)) : Ambient);
                }
            }

            Set(key, new Item('i', action.ToString(Inv)));
        }

        /// <summary>A set value; some change what the instrument does.</summary>
        private void Set(Key key, Item item)
        {
            double t = Now;
            int index = Math.Max(key.I, 0);
            items[new Key(key.P, key.S, key.N, index)] = item;
            if (key.S != 8 && key.S != 9)
            {
                return;
            }

            double.TryParse(item.Text, NumberStyles.Float, Inv, out double v);
            switch (key.N)
            {
                case 11344: // column heater controller on/off
                    if (v != 0) on[11344 * 16] = t; else on.Remove(11344 * 16);
                    Course(11355, 0, t, v != 0 ? Float(new Key(1, 8, 11348, 0)) : Ambient);
                    break;
                case 11348: // column heater temperature
                    if (on.ContainsKey(11344 * 16))
                    {
                        Course(11355, 0, t, v);
                    }

                    break;
                case 11193: // injector valve: turns within 0.4 s; INJECT (1) starts a chromatogram
                    injectorDone = t + 0.4;
                    if (v == 1)
                    {
                        injections.Add(t + 0.4);
                    }

                    break;
                case 11629: // VA potential: the cell current settles anew
                    potentialSet = t;
                    break;
            }
        }

        /// <summary>The value of an item: computed for what the instrument measures, else as set.</summary>
        private Item Get(Key key)
        {
            double t = Now;
            int i = Math.Max(key.I, 0);
            Settle();
            if (key.N == StateItem)
            {
                return I(!IsReady ? 0 : key.S == 3 && burets.TryGetValue(key.P, out Buret b) && b.Until > 0 ? Busy | b.Sub : Ready);
            }

            if (key.S == 3 && burets.TryGetValue(key.P, out Buret buret) && (key.N == 51 || key.N == 49 || key.N == 52))
            {
                double pos = buret.Position(t);
                return key.N == 51 ? I((int)pos) : key.N == 52 ? I(buret.Cock) : F(pos / 10000 * Int(new Key(0, 0, 5005, Int(new Key(key.P, 3, 1, 0)))));
            }

            if (key.S == 8 || key.S == 9)
            {
                bool pumpFitted = Int(new Key(1, 8, 11012, i)) != 0;
                bool detectorFitted = Raw(new Key(1, 8, 11236, i)).Text.Length > 1;
                switch (key.N)
                {
                    case IcInit: return I(IsReady ? 1 : 0);
                    case 11106: return I(!pumpFitted ? 0 : !on.ContainsKey(11065 * 16 + i) ? 1 : t - On(11065, i, t) < Float(new Key(1, 8, 11071, i)) ? 3 : 2); // 1 stop, 3 ramp for the start-up time (s), 2 go
                    case 11103: return F(Flow(i, t));
                    case 11107: return F(Pressure(i, t));
                    case 11112: return I(Pressure(i, t) > Float(new Key(1, 8, 11073, i)) ? 1 : 0);
                    case 11113: return I(on.ContainsKey(11065 * 16 + i) && Pressure(i, t) < Float(new Key(1, 8, 11070, i)) ? 1 : 0);
                    case 11109: case 11257: case 11561: return I((int)((t - On(key.N == 11109 ? 11065 : key.N == 11257 ? 11247 : 0, i, t)) * 1000));
                    case 11172: return I(on.ContainsKey(11169 * 16 + i) ? 1 : 0);
                    case 11425: return I(on.ContainsKey(11415 * 16 + i) ? 1 : 0);
                    case 11394: return I(on.ContainsKey(11384 * 16 + i) ? 1 : 0);
                    case 11198: // as the driver's status reads it: 1 inject, 0 fill (Velvivel.IC.Control acts only on 2, error)
                    case 11199: return I(injectorDone > 0 ? 1 - Int(new Key(1, 8, 11193, i)) : Int(new Key(1, 8, 11193, i)));
                    case 11254: return I(!detectorFitted ? 0 : on.ContainsKey(11247 * 16 + i) ? 3 : 2);
                    case 11255: return I(on.ContainsKey(11247 * 16 + i) ? (int)(Conductivity(t) / 10000 * int.MaxValue) : 0); // raw: int.MaxValue is 10000 µS/cm
                    case 11256: return F(Temperature(11256, i, t));
                    case 11351: return I(on.ContainsKey(11344 * 16) ? 2 : 1);
                    case 11355: return F(Temperature(11355, 0, t));
                    case 11667: return F(VaCurrent(t));
                    case 11668: return F(VaCurrent(t) * 0.1);
                }
            }

            return Raw(key);
        }

        /// <summary>The value as set, else as built in, else 0.</summary>
        private Item Raw(Key key)
        {
            key = new Key(key.P, key.S, key.N, Math.Max(key.I, 0));
            if (items.TryGetValue(key, out Item item))
            {
                return item;
            }

            Row row = rows.FirstOrDefault(r => r.Key.Equals(key));
            return row != null ? new Item(row.Kind, row.Value) : I(0);
        }

        /// <summary>Power-on or reset: all stopped, no tracing, the processes as built in; ready at readyAt.</summary>
        private void PowerUp(double readyTime)
        {
            readyAt = readyTime;
            traced.Clear();
            sent.Clear();
            on.Clear();
            temps.Clear();
            burets.Clear();
            injections.Clear();
            injectorDone = 0;
            foreach (Row row in rows.Where(r => r.Key.N == ProcessService))
            {
                items.Remove(row.Key);
            }
        }

        /// <summary>Finishes movements whose time is over.</summary>
        private void Settle()
        {
            double t = Now;
            if (injectorDone > 0 && t >= injectorDone)
            {
                injectorDone = 0;
            }

            foreach (Buret b in burets.Values.Where(b => b.Until > 0 && t >= b.Until))
            {
                b.From = b.To;
                b.Until = 0;
            }
        }

        /// <summary>A Dosino command on its buret process: the piston (0..10000 steps) or the cock moves.</summary>
        private void Dose(int pid, int command, double t)
        {
            if (!burets.TryGetValue(pid, out Buret b))
            {
                burets[pid] = b = new Buret();
            }

            Settle();
            b.From = b.Position(t);
            b.Since = t;
            b.To = b.From;
            switch (command)
            {
                case 10: b.To = 10000; b.Sub = 0x03000009; break;                      // fill
                case 12: b.To = 10000; b.Sub = 0x0300000A; break;                      // exchange (ends full)
                case 13: b.To = Int(new Key(pid, 3, 14, 0)); b.Sub = 0x0300000B; break; // go to position
                case 15: b.To = 0; b.Sub = 0x03000010; break;                          // initial position
                case 16: b.To = 0; b.Sub = 0x03000011; break;                          // to end
                case 18: b.Cock = Int(new Key(pid, 3, 19, 0)); b.Sub = 0x0300000F; break;
                case 26: b.To = Math.Max(0, b.From - Float(new Key(pid, 3, 27, 0)) * 10000 / Math.Max(1, Int(new Key(0, 0, 5005, Int(new Key(pid, 3, 1, 0)))))); b.Sub = 0x03000012; break;
                case 33: b.To = 0; b.Sub = 0x03000014; break;                          // empty
                case 34: b.To = 10000; b.Sub = 0x03000013; break;                      // prepare (ends full)
                default: b.Sub = 0x0300000D; break;
            }

            b.To = Math.Max(0, Math.Min(10000, b.To));
            b.Until = t + 0.3 + Math.Abs(b.To - b.From) / 10000 * 4 + (command == 12 || command == 34 ? 4 : 0);
        }

        private double Flow(int i, double t)
        {
            return on.TryGetValue(11065 * 16 + i, out double since) ? Float(new Key(1, 8, 11066, i)) * (1 - Math.Exp(-(t - since))) : 0;
        }

        /// <summary>MPa: column back pressure, lower on a warmer column, with the pump's pulsation.</summary>
        private double Pressure(int i, double t)
        {
            double flow = Flow(i, t);
            if (flow <= 0)
            {
                return 0;
            }

            double p = 0.2 + flow * 9.0 * Math.Exp(-0.015 * (Temperature(11355, 0, t) - 30)) + 0.03 * Math.Sin(2 * Math.PI * t * flow * 0.8);
            if (p > Float(new Key(1, 8, 11073, i)))
            {
                on.Remove(11065 * 16 + i); // the pump stops on overpressure
            }

            return p;
        }

        /// <summary>µS/cm: eluent background plus the peaks of each injection, eluted by the pump's flow.</summary>
        private double Conductivity(double t)
        {
            double value = 14.8;
            double flow = Flow(0, t);
            foreach (double injected in injections.Where(x => x <= t))
            {
                double volume = flow * (t - injected) / 60;
                for (int k = 0; k < Analytes.GetLength(0); k++)
                {
                    double z = (volume - Analytes[k, 0]) / 0.03;
                    value += Analytes[k, 1] * Math.Exp(-z * z / 2);
                }
            }

            return value;
        }

        /// <summary>A: the VA cell current, decaying after the potential was set.</summary>
        private double VaCurrent(double t)
        {
            return 1e-9 * (3.0 + 150 * Math.Abs(Float(new Key(1, 8, 11629, 1))) * Math.Exp(-(t - potentialSet) / 20));
        }

        /// <summary>A temperature approaching its goal with a time constant of a minute.</summary>
        private double Temperature(int nid, int i, double t)
        {
            return temps.TryGetValue(nid * 16 + i, out Anchor a) ? a.Goal + (a.From - a.Goal) * Math.Exp(-(t - a.Since) / 60) : Ambient;
        }

        private void Course(int nid, int i, double t, double goal)
        {
            temps[nid * 16 + i] = new Anchor { From = Temperature(nid, i, t), Since = t, Goal = goal };
        }

        private double On(int nid, int i, double t) => on.TryGetValue(nid * 16 + i, out double since) ? since : 0;

        /// <summary>Process pid runs service sid: the system always; others as the process list says.</summary>
        private bool Runs(int pid, int sid) => (pid == 0 && sid == 0) || (pid > 0 && pid < 9 && Int(new Key(0, 0, ProcessService, pid)) == sid);

        private int Int(Key key)
        {
            double.TryParse(Raw(key).Text, NumberStyles.Float, Inv, out double v);
            return (int)v;
        }

        private double Float(Key key)
        {
            double.TryParse(Raw(key).Text, NumberStyles.Float, Inv, out double v);
            return v;
        }

        private static Item I(int value) => new Item('i', value.ToString(Inv));

        private static Item F(double value) => new Item('f', ((float)value).ToString("R", Inv));

        private void Reply(string text) => Send(ReplyIn, Encoding.ASCII.GetBytes(text));

        /// <summary>
        /// An item frame: header, nid, the index as asked, the type and the value in the item's kind
        /// (a text query of a text item as text), with a status word behind it on the reply pipe.
        /// </summary>
        private static byte[] Frame(Key key, int query, Item item, bool status)
        {
            var frame = new List<byte> { (byte)key.P, (byte)(255 - key.P), (byte)(key.S >> 8), (byte)key.S };
            frame.AddRange(Be(key.N));
            if (key.I >= 0)
            {
                frame.Add((byte)(0xC0 + (key.I >> 8)));
                frame.Add((byte)key.I);
            }

            double.TryParse(item.Text, NumberStyles.Float, Inv, out double v);
            int type;
            byte[] value;
            if (query == 0x2200)
            {
                value = Encoding.BigEndianUnicode.GetBytes(item.Text);
                type = 0x2200 + Math.Min(255, value.Length);
            }
            else if (query == 0x1E00)
            {
                type = 0x1E00 + ((int)v & 0xFF);
                value = Be((int)v);
            }
            else if (item.Kind == 's')
            {
                value = Encoding.ASCII.GetBytes(item.Text.Length > 255 ? item.Text.Substring(0, 255) : item.Text);
                type = 0x2100 + value.Length;
            }
            else if (item.Kind == 'f')
            {
                type = 0x2004;
                value = Be(BitConverter.ToInt32(BitConverter.GetBytes((float)v), 0));
            }
            else
            {
                type = 0x1F04;
                value = Be((int)v);
            }

            frame.Add((byte)(type >> 8));
            frame.Add((byte)type);
            frame.AddRange(value);
            if (status)
            {
                frame.AddRange(new byte[4]);
            }

            return frame.ToArray();
        }

        private static byte[] Be(int value) => new[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value };

        private static int Int32(byte[] data, int offset) => (data[offset] << 24) | (data[offset + 1] << 16) | (data[offset + 2] << 8) | data[offset + 3];

        private static int Int16(byte[] data, int offset) => (data[offset] << 8) | data[offset + 1];

        /// <summary>An item address; I is the index, -1 where the item has none.</summary>
        private struct Key : IEquatable<Key>
        {
            internal readonly int P, S, N, I;

            internal Key(int p, int s, int n, int i)
            {
                P = p;
                S = s;
                N = n;
                I = i;
            }

            public bool Equals(Key other) => P == other.P && S == other.S && N == other.N && I == other.I;
            public override bool Equals(object obj) => obj is Key other && Equals(other);
            public override int GetHashCode() => ((P * 31 + S) * 1000003 + N) * 31 + I;
        }

        /// <summary>A value with its kind: i integer, f float, s text.</summary>
        private sealed class Item
        {
            internal Item(char kind, string text)
            {
                Kind = kind;
                Text = text;
            }

            internal char Kind { get; }
            internal string Text { get; }
        }

        /// <summary>A built-in item: its dump path, address, kind and power-on value.</summary>
        private sealed class Row
        {
            internal Row(string path, int nid, char kind, string value)
            {
                Path = path;
                string[] parts = path.Split('.');
                int index = parts.Skip(2).Select(s => int.TryParse(s, out int n) ? n : -1).LastOrDefault(n => n >= 0);
                Key = new Key(int.Parse(parts[0], Inv), parts[1] == "IC" ? 8 : 0, nid, index);
                Kind = kind;
                Value = value;
            }

            internal string Path { get; }
            internal Key Key { get; }
            internal char Kind { get; }
            internal string Value { get; }
        }

        private sealed class Anchor
        {
            internal double From, Since, Goal;
        }

        /// <summary>A Dosino's piston moving from From to To between Since and Until, and its cock.</summary>
        private sealed class Buret
        {
            internal double From, To, Since, Until;
            internal int Cock = 1, Sub;

            internal double Position(double t) => Until <= 0 ? From : From + (To - From) * Math.Min(1, (t - Since) / Math.Max(0.001, Until - Since));
        }
    }
}
