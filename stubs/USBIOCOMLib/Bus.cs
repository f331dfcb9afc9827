// Stands in for the USB bus below the USBIO COM library (USBIOCOMLib): the instruments attached to
// it, their descriptors and endpoints, and the threads on which a real driver completes transfers.
// The attached instruments are read from a settings file named by the environment variable
// USBIOCOMLIB_DEVICES (see devices.txt beside this file); without it the bus is empty.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;

namespace USBIOCOMLib
{
    /// <summary>The devices on the bus, in enumeration order, as the settings file lists them.</summary>
    internal static class UsbBus
    {
        internal const string SettingName = "USBIOCOMLIB_DEVICES";
        internal const ushort VendorId = 2224;

        private static readonly object Lock = new object();
        /// <summary>Devices seen so far by product and serial, so a device keeps its state across enumerations.</summary>
        private static readonly Dictionary<string, UsbDevice> Known = new Dictionary<string, UsbDevice>();
        private static List<UsbDevice> devices = new List<UsbDevice>();

        /// <summary>Reads the settings file again (the file may change, like devices being plugged) and returns the device count.</summary>
        internal static int Enumerate()
        {
            var list = new List<UsbDevice>();
            string file = Environment.GetEnvironmentVariable(SettingName);
            lock (Lock)
            {
                if (!string.IsNullOrEmpty(file) && File.Exists(file))
                {
                    foreach (string raw in File.ReadAllLines(file))
                    {
                        string line = raw.Split('#')[0].Trim();
                        string[] fields = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                        bool hex = fields.Length > 0 && fields[0].StartsWith("0x", StringComparison.OrdinalIgnoreCase);
                        if (fields.Length < 2 || !ushort.TryParse(hex ? fields[0].Substring(2) : fields[0], hex ? NumberStyles.HexNumber : NumberStyles.Integer, CultureInfo.InvariantCulture, out ushort product))
                        {
                            continue;
                        }

                        string key = product + "/" + fields[1];
                        if (!Known.TryGetValue(key, out UsbDevice device))
                        {
                            device = new UsbDevice(product, fields[1]);
                            Known[key] = device;
                        }

                        list.Add(device);
                    }
                }

                devices = list;
                return list.Count;
            }
        }

        /// <summary>The device with this number in the last enumeration, or null.</summary>
        internal static UsbDevice Get(int deviceNumber)
        {
            lock (Lock)
            {
                return deviceNumber >= 0 && deviceNumber < devices.Count ? devices[deviceNumber] : null;
            }
        }
    }

    /// <summary>
    /// One attached instrument: descriptors, endpoints, the pipes bound to them, and a thread that
    /// hands what the host writes to the instrument's model and lets the model stream on its own.
    /// </summary>
    internal sealed class UsbDevice
    {
        private const int TickMilliseconds = 100;

        private readonly BlockingCollection<Action> work = new BlockingCollection<Action>();
        private readonly Dictionary<byte, USBIOInterfaceClass> readers = new Dictionary<byte, USBIOInterfaceClass>();
        private Thread thread;

        internal UsbDevice(ushort productId, string serial)
        {
            ProductId = productId;
            Serial = serial;
            Model = DeviceModel.Create(this);
        }

        internal ushort ProductId { get; }
        internal string Serial { get; }
        internal DeviceModel Model { get; }
        internal object AcquiredBy { get; set; }
        internal bool Configured { get; set; }
        internal int OpenCount { get; set; }

        /// <summary>Endpoint addresses; bit 7 set is device-to-host.</summary>
        internal byte[] Endpoints => Model?.Endpoints ?? new byte[0];

        internal byte[] DeviceDescriptor()
        {
            // 18 bytes, USB 2.00, vendor class, 64-byte control packets, strings 1/2/3, one configuration
            return new byte[]
            {
                18, 1, 0x00, 0x02, 0xFF, 0, 0, 64,
                (byte)(UsbBus.VendorId & 0xFF), (byte)(UsbBus.VendorId >> 8),
                (byte)(ProductId & 0xFF), (byte)(ProductId >> 8),
                0x00, 0x01, 1, 2, 3, 1
            };
        }

        internal byte[] ConfigurationDescriptor()
        {
            var descriptor = new List<byte> { 9, 2, 0, 0, 1, 1, 0, 0x80, 50, 9, 4, 0, 0, (byte)Endpoints.Length, 0xFF, 0, 0, 0 };
            foreach (byte ep in Endpoints)
            {
                descriptor.AddRange(new byte[] { 7, 5, ep, 2, 64, 0, 0 });
            }

            descriptor[2] = (byte)descriptor.Count;
            return descriptor.ToArray();
        }

        /// <summary>String descriptor: 0 the language list (US English), 1 maker, 2 product, 3 serial; UTF-16LE.</summary>
        internal byte[] StringDescriptor(byte index)
        {
            byte[] text;
            switch (index)
            {
                case 0: text = new byte[] { 0x09, 0x04 }; break;
                case 1: text = Encoding.Unicode.GetBytes("Velvivel"); break;
                case 2: text = Encoding.Unicode.GetBytes(Model?.ProductName ?? "USB device"); break;
                case 3: text = Encoding.Unicode.GetBytes(Serial); break;
                default: return null;
            }

            var descriptor = new byte[text.Length + 2];
            descriptor[0] = (byte)descriptor.Length;
            descriptor[1] = 3;
            Array.Copy(text, 0, descriptor, 2, text.Length);
            return descriptor;
        }

        internal void Bind(byte endpoint, USBIOInterfaceClass pipe)
        {
            lock (readers)
            {
                // The pipe bound last receives; a pipe left bound by an earlier connection is replaced.
                if ((endpoint & 0x80) != 0)
                {
                    readers[endpoint] = pipe;
                }
            }
        }

        internal void Unbind(byte endpoint, USBIOInterfaceClass pipe)
        {
            lock (readers)
            {
                if (readers.TryGetValue(endpoint, out USBIOInterfaceClass bound) && bound == pipe)
                {
                    readers.Remove(endpoint);
                }
            }
        }

        /// <summary>Runs on the device thread, in the order posted.</summary>
        internal void Post(Action action)
        {
            lock (work)
            {
                if (thread == null)
                {
                    thread = new Thread(Run) { IsBackground = true, Name = "USBIO stand-in device " + Serial };
                    thread.Start();
                }
            }

            work.Add(action);
        }

        /// <summary>Data from the instrument on an in-endpoint: goes to the pipe reading it, else it is lost.</summary>
        internal void Send(byte endpoint, byte[] data)
        {
            USBIOInterfaceClass reader;
            lock (readers)
            {
                readers.TryGetValue(endpoint, out reader);
            }

            reader?.Deliver(data);
        }

        private void Run()
        {
            DateTime lastTick = DateTime.MinValue;
            bool ticking = false;
            while (true)
            {
                if (work.TryTake(out Action action, ticking ? TickMilliseconds : Timeout.Infinite))
                {
                    Guard(action);
                }

                DateTime now = DateTime.UtcNow;
                if ((now - lastTick).TotalMilliseconds >= TickMilliseconds || !ticking)
                {
                    lastTick = now;
                    Guard(() => ticking = Model != null && Model.Tick(now));
                }
            }
        }

        internal static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception ex)
            {
                // A fault in a model or in a caller's event handler must not stop the bus.
                Console.Error.WriteLine("USBIO stand-in: " + ex);
            }
        }
    }

    /// <summary>
    /// The thread a pipe object raises its events on, as the driver completes each transfer on a
    /// thread of its own.
    /// </summary>
    internal sealed class EventThread
    {
        private readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();

        internal EventThread(string name)
        {
            new Thread(() =>
            {
                foreach (Action action in queue.GetConsumingEnumerable())
                {
                    UsbDevice.Guard(action);
                }
            }) { IsBackground = true, Name = name }.Start();
        }

        internal void Post(Action action)
        {
            try
            {
                queue.Add(action);
            }
            catch (InvalidOperationException)
            {
                // the pipe was unbound meanwhile: nothing is reported any more
            }
        }

        internal void Stop() => queue.CompleteAdding();
    }

    /// <summary>
    /// What an instrument does with the bytes written to it. A model answers on its in-endpoints
    /// through Send; Tick runs about every 100 ms on the device thread while it returns true.
    /// </summary>
    internal abstract class DeviceModel
    {
        protected DeviceModel(UsbDevice device)
        {
            Device = device;
        }

        protected UsbDevice Device { get; }
        internal abstract byte[] Endpoints { get; }
        internal abstract string ProductName { get; }

        internal abstract void Receive(byte endpoint, byte[] data);

        internal virtual bool Tick(DateTime now) => false;

        protected void Send(byte endpoint, byte[] data) => Device.Send(endpoint, data);

        /// <summary>The model for a product id; null (no answers) for a product no model stands in for.</summary>
        internal static DeviceModel Create(UsbDevice device)
        {
            switch (device.ProductId)
            {
                case 57: return new IcModel(device, "Virgo");
                case 0x0D: return new IcModel(device, "EluentPM");
                case 0x28: return new LumenModel(device, "944");
                case 0x3C: return new LumenModel(device, "947");
                default: return null;
            }
        }
    }
}
