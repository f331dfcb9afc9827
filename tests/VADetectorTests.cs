/*
 * Tests the VA detector's binary protocol, timing, events, option settings, adapters and USB
 * classes, mostly by driving real component classes against in-process fakes. FakeDevice is the
 * hub for the protocol tests. A test queues the device's replies in Replies, and BinProt writes
 * its command through OutputStream, where every byte is copied into Sent. Each flush then moves
 * exactly one queued reply into the readable input stream. Tests that touch shared process state,
 * such as application settings or an environment variable, undo it in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;
using System.Threading;
using Velvivel.IC.Control.VADetector.mireria.device.mdevices;
using Velvivel.IC.Control.VADetector.mireria.io.usb;
using Xunit;
using VaComponents = Velvivel.IC.Control.VADetector.Components;

namespace Velvivel.IC.Tests
{
    /// <summary>
    /// The VA detector's binary protocol (Velvivel.IC.Control.VADetector's mireria BinProt) against a device that answers each
    /// flushed command with the next queued reply.
    /// </summary>
    public class VADetectorTests
    {
        /// <summary>
        /// Used both for BinProt.SetHead and for the AsciiService base constructor, so the expected
        /// paths and heads below match what the protocol is told.
        /// </summary>
        private const int VA_PROC_ID = 2;
        private const int VA_SERVICE_ID = 9;

        /// <summary>Process 2 in the top byte, its complement 253, service 9 in the low bits.</summary>
        private const int VA_HEAD = (VA_PROC_ID << 24) | ((255 - VA_PROC_ID) << 16) | VA_SERVICE_ID;

        /// <summary>
        /// With the existing layout, VA_HEAD is (2 &lt;&lt; 24) | (253 &lt;&lt; 16) | 9 = 33554432
        /// + 16580608 + 9 = 50135049, that is 0x02FD0009.
        /// </summary>
        [Fact]
        public void SetValueFramesHeadNodeIndexTypeAndValue()
        {
            using (FakeDevice device = new FakeDevice())
            {
                // The set command is flushed before its status is read, so this zero word is what
                // SetValue reads back as its result.
                device.Replies.Enqueue(BitConverter.GetBytes(0)); // status word: OK
                BinProt prot = new BinProt(device, 0);

                prot.SetHead(VA_PROC_ID, VA_SERVICE_ID);
                prot.SetValue(100030, 3, 4);

                // The whole frame is 16 bytes: a 4-byte head, a 4-byte node, a 2-byte index word,
                // a 2-byte type word and the 4-byte value, all in BitConverter's native byte
                // order.
                byte[] expected = Concat(
                    BitConverter.GetBytes(VA_HEAD),
                    BitConverter.GetBytes(100030),
                    BitConverter.GetBytes(unchecked((short)(0xC000 + 3))), // index word
                    BitConverter.GetBytes((short)0x1504),                  // set int, 4 bytes follow
                    BitConverter.GetBytes(4));
                // Sent holds only the command bytes, because the fake's output stream forwards
                // every write and keeps nothing of its own.
                Assert.Equal(expected, device.Sent.ToArray());
            }
        }

        [Fact]
        public void ReplyFromAnotherServiceIsRejectedAsHeaderError()
        {
            using (FakeDevice device = new FakeDevice())
            {
                // Built the same way as VA_HEAD but with process 1, complement 254 and service 8,
                // so it differs from the head set below in both process and service.
                const int icHead = (1 << 24) | (254 << 16) | 8;
                device.Replies.Enqueue(Concat(
                    BitConverter.GetBytes(icHead),
                    BitConverter.GetBytes(100028),
                    BitConverter.GetBytes((short)0x1F04),
                    BitConverter.GetBytes(7)));
                BinProt prot = new BinProt(device, 0);

                prot.SetHead(VA_PROC_ID, VA_SERVICE_ID);
                // The reply's node and payload are well formed; only the head differs, which is
                // what the HEADER code asserted below depends on.
                ServiceException e = Assert.Throws<ServiceException>(() => prot.GetInt(100028));

                Assert.Equal(ServiceException.HEADER, e.getExceptionNo());
            }
        }

        [Fact]
        public void GetStringSendsTheTerminatedPathAndReturnsTheTextAfterTheEqualsSign()
        {
            using (FakeDevice device = new FakeDevice())
            {
                // The reply echoes the request path and carries the value after the '=', ending in
                // a zero byte.
                device.Replies.Enqueue(Encoding.ASCII.GetBytes("2.9.100030.3=abc\0"));
                BinProt prot = new BinProt(device, 0);

                prot.SetHead(VA_PROC_ID, VA_SERVICE_ID);
                string value = prot.GetString(100030, 3);

                // The path is process 2, service 9, node 100030 and index 3, joined with dots,
                // followed by the "$Q" query and a terminating zero.
                Assert.Equal(Encoding.ASCII.GetBytes("2.9.100030.3=$Q\0"), device.Sent.ToArray());
                Assert.Equal("abc", value);
            }
        }

        [Fact]
        public void UnicodeStringGoesOutAndComesBackAsTheTwoByteCharactersItsLengthCounts()
        {
            using (FakeDevice device = new FakeDevice())
            {
                // Two replies are queued in call order: the set consumes this status word, and the
                // get that follows consumes the framed reply after it.
                device.Replies.Enqueue(BitConverter.GetBytes(0)); // status word of the set: OK
                device.Replies.Enqueue(Concat(
                    BitConverter.GetBytes(VA_HEAD),
                    BitConverter.GetBytes(100030),
                    BitConverter.GetBytes(unchecked((short)(0xC000 + 3))),
                    BitConverter.GetBytes((short)(0x2200 + 5)),
                    Encoding.Unicode.GetBytes("Grüße"),
                    BitConverter.GetBytes(0)));
                BinProt prot = new BinProt(device, 0);

                prot.SetHead(VA_PROC_ID, VA_SERVICE_ID);
                prot.SetUString(100030, 3, "Grüße");
                // The set command frames the same 5-character count with a different type word,
                // and it carries no trailing zero word.
                byte[] set = Concat(
                    BitConverter.GetBytes(VA_HEAD),
                    BitConverter.GetBytes(100030),
                    BitConverter.GetBytes(unchecked((short)(0xC000 + 3))),
                    BitConverter.GetBytes((short)(0x1800 + 5)),            // set unicode string, 5 characters
                    Encoding.Unicode.GetBytes("Grüße"));
                // Asserted before the get, because the get's own command is appended to Sent after
                // this point.
                Assert.Equal(set, device.Sent.ToArray());

                // The head is set again before the get, so each command is sent with an explicit
                // head.
                prot.SetHead(VA_PROC_ID, VA_SERVICE_ID);
                Assert.Equal("Grüße", prot.GetUString(100030, 3).ToString());
            }
        }

        [Fact]
        public void AsciiReplyCutShortStillFreesTheProtocolForTheNextCaller()
        {
            using (FakeDevice device = new FakeDevice())
            {
                // With no zero byte and no more data queued, the reader reaches the end of the
                // input MemoryStream, which the test expects to surface as EndOfStreamException.
                device.Replies.Enqueue(Encoding.ASCII.GetBytes("cut"));  // no terminating zero
                // Answer appends this after "cut" without moving the read position, so the second
                // call starts reading at "ok\0".
                device.Replies.Enqueue(Encoding.ASCII.GetBytes("ok\0"));
                AsciiService service = new AsciiService { BP = new BinProt(device, 0) };
                Assert.Throws<EndOfStreamException>(() => service.SetAscii2("$Q"));

                string answer = null;
                // The retry runs on its own background thread, so a protocol that stays held makes
                // Join time out and fail instead of blocking the test runner.
                Thread next = new Thread(() => answer = service.SetAscii2("$Q")) { IsBackground = true };
                next.Start();

                Assert.True(next.Join(5000), "the protocol stayed held after the failed read");
                Assert.Equal("ok", answer);
            }
        }

        /// <summary>
        /// Gives the protected MService machinery the test process and service IDs; its SetAscii2
        /// is what the last protocol test calls.
        /// </summary>
        private sealed class AsciiService : MService
        {
            public AsciiService() : base(0, VA_SERVICE_ID, VA_PROC_ID)
            {
            }
        }

        /// <summary>
        /// Joins the byte arrays in argument order into one array, used to build the expected
        /// frames and the queued replies.
        /// </summary>
        private static byte[] Concat(params byte[][] parts)
        {
            List<byte> all = new List<byte>();
            foreach (byte[] part in parts)
            {
                all.AddRange(part);
            }
            return all.ToArray();
        }

        /// <summary>
        /// The device side of the three pipes: commands are recorded, a flush makes the next reply
        /// readable, and the event pipe stays silent until the device is disposed.
        /// </summary>
        private sealed class FakeDevice : IUsbDeviceIf, IDisposable
        {
            /// <summary>
            /// Everything written to the output stream lands here in write order; tests compare it
            /// with the expected frames.
            /// </summary>
            public readonly MemoryStream Sent = new MemoryStream();
            /// <summary>
            /// One entry is taken per flush; when it is empty, a flush adds nothing, and reads
            /// simply run out of data.
            /// </summary>
            public readonly Queue<byte[]> Replies = new Queue<byte[]>();
            /// <summary>
            /// The stream BinProt reads replies from; Answer appends to it while the reader's
            /// position stays where it was.
            /// </summary>
            private readonly MemoryStream input = new MemoryStream();
            private readonly SilentStream events = new SilentStream();
            private readonly CommandStream output;

            public FakeDevice()
            {
                // The output stream needs a reference back to this device, so it is created in the
                // constructor rather than in a field initializer.
                output = new CommandStream(this);
            }

            public int InstanceNumber => 0;
            public Stream OutputStream => output;
            public Stream InputStream => input;
            public Stream EventStream => events;
            /// <summary>
            /// Timeouts are accepted and ignored, since reads from the MemoryStream never wait.
            /// </summary>
            public int ReadTimeout { set { } }

            public void Close()
            {
            }

            /// <summary>
            /// Ends the event stream, so any thread blocked reading events is released with end of
            /// stream.
            /// </summary>
            public void Dispose()
            {
                events.End();
            }

            /// <summary>
            /// Appends the next queued reply after any bytes not yet read. For example, after "cut"
            /// has been read to position 3, "ok\0" is written at offsets 3 to 5 and the position is
            /// put back to 3.
            /// </summary>
            internal void Answer()
            {
                if (Replies.Count > 0)
                {
                    byte[] reply = Replies.Dequeue();
                    // The position is saved and restored because writing moves it to the end,
                    // which would hide the new reply from the reader.
                    long position = input.Position;
                    input.Seek(0, SeekOrigin.End);
                    input.Write(reply, 0, reply.Length);
                    input.Position = position;
                }
            }

            /// <summary>
            /// Redirects the protocol's command writes into Sent and turns each flush into one
            /// reply.
            /// </summary>
            private sealed class CommandStream : MemoryStream
            {
                private readonly FakeDevice device;

                public CommandStream(FakeDevice device)
                {
                    this.device = device;
                }

                public override void Write(byte[] buffer, int offset, int count)
                {
                    device.Sent.Write(buffer, offset, count);
                }

                public override void WriteByte(byte value)
                {
                    device.Sent.WriteByte(value);
                }

                /// <summary>
                /// A flush is the point where the fake device answers, so a command that is written
                /// but never flushed gets no reply.
                /// </summary>
                public override void Flush()
                {
                    device.Answer();
                }
            }

            /// <summary>Blocks every read until End, then reports the end of the stream.</summary>
            private sealed class SilentStream : MemoryStream
            {
                /// <summary>
                /// Starts unset; once End sets it, the event stays set, so every later read returns
                /// at once.
                /// </summary>
                private readonly ManualResetEvent ended = new ManualResetEvent(false);

                public void End()
                {
                    ended.Set();
                }

                public override int Read(byte[] buffer, int offset, int count)
                {
                    ended.WaitOne();
                    // Returning 0 tells the caller that the stream has ended.
                    return 0;
                }

                public override int ReadByte()
                {
                    ended.WaitOne();
                    return -1;
                }
            }
        }

        [Fact]
        public void CellDatesAreWrittenAsTheDeviceSecondsOfTheGivenUnit()
        {
            // Seconds pass through unchanged.
            Assert.Equal(1700000000, VaComponents.TimeUtility.convert(1700000000L, VaComponents.TimeUnit.SECONDS));
            // Milliseconds are divided down to seconds: 1700000000000 / 1000 = 1700000000.
            Assert.Equal(1700000000, VaComponents.TimeUtility.convert(1700000000000L, VaComponents.TimeUnit.MILLISECONDS));
        }

        [Fact]
        public void HeaterToleranceItemWithTheStableCodeMarksTheHeaterStable()
        {
            VaComponents.USBServiceItem item = new VaComponents.USBServiceItem(VA_PROC_ID, VA_SERVICE_ID, 11573, VaComponents.USBServiceItem.VALUE, 0);
            // The value 1 is the code this test expects the event to read as stable.
            item.setInt(1);

            Assert.True(new HeaterToleranceEvent(item).isStable());
        }

        [Fact]
        public void OptionParametersGiveEachRangeItsOwnSettings()
        {
            // The settings type is looked up by name through the component assembly, and its
            // Default instance is read by reflection; its Properties collection is changed in
            // place.
            SettingsPropertyCollection settings = ((SettingsBase)typeof(VaComponents.UtilVaDetectorParam).Assembly
                .GetType("Velvivel.IC.Control.VADetector.Properties.Settings").GetProperty("Default").GetValue(null)).Properties;
            // Only range 1 gets its own resistor and sense keys (the ".1" suffix); range 0's
            // expected values do not come from these entries.
            Dictionary<string, string> values = new Dictionary<string, string>
            {
                { "setChanel", "TP_UFI" }, { "setOperationMode", "POT" }, { "setFeedbackMode", "INF" }, { "setTestElectrode", "OFF" },
                { "setTestMeas", "OFF" }, { "setKonfigMode", "MODE_0V" }, { "setFilter2UA", "OFF" }, { "setFilter200NA", "OFF" },
                { "setFilter200NASpez", "OFF" }, { "setRangefinderWait", "WAIT" }, { "setMeasResistor.1", "R_2MA" }, { "setMeasSense.1", "V_10" }
            };
            // These numeric options are all set to "0" so that they have a value to read.
            foreach (string key in "setNumInterpolValuesDeformation setNumInterpolValuesRangeChanged setMinLimitRange setMaxLimitRange setStartRange setPotRange setUfiA setUfiB setUfiC setUfiD setMuxA setMuxB setMuxC setMuxD".Split(' '))
            {
                values[key] = "0";
            }
            foreach (KeyValuePair<string, string> value in values)
            {
                // Each key becomes a string property whose default is the value given, so a lookup
                // returns it without any stored user setting.
                settings.Add(new SettingsProperty(value.Key) { DefaultValue = value.Value, PropertyType = typeof(string) });
            }
            try
            {
                // The context is set before the parameters are built and filled in.
                VaComponents.UtilVaParamConst.setContext(VaComponents.UtilVaParamConst.Context.DETECTOR);
                VaComponents.VaCommandDetectorScan2 par = new VaComponents.VaCommandDetectorScan2();
                // setOptionPar is non-public and static, so it is found with NonPublic | Static
                // binding flags and invoked with a null target.
                typeof(VaComponents.UtilVaDetectorParam).GetMethod("setOptionPar", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { par });

                Assert.Equal("R_20MA_V_1", ((VaComponents.UtilVaRangeDetector)par.getRangeParameters()[0]).toString());
                // Shows how the range-1 keys combine: resistor R_2MA and sense V_10 give
                // "R_2MA_V_10".
                Assert.Equal("R_2MA_V_10", ((VaComponents.UtilVaRangeDetector)par.getRangeParameters()[1]).toString());
            }
            finally
            {
                // Removes every added property, even if an assertion failed, so that later code
                // sees the settings collection as it was.
                foreach (string key in values.Keys)
                {
                    settings.Remove(key);
                }
            }
        }

        [Fact]
        public void UsbInputStreamRefusesTheInterruptCycleItHasNoneOf()
        {
            // GetUninitializedObject builds the stream without running a constructor, so no device
            // is needed to reach the method.
            UsbInputStream stream = (UsbInputStream)FormatterServices.GetUninitializedObject(typeof(UsbInputStream));

            Assert.Throws<NotSupportedException>(() => stream.SetInterruptCycleIntervals(1, 2));
        }

        [Fact]
        public void UsbThreadRefusesTheHotPlugPollItHasNoDriverFor()
        {
            Assert.Throws<NotSupportedException>(() => UsbThread.HasChanged());
            // Both the static poll and the instance run method are expected to throw
            // NotSupportedException.
            Assert.Throws<NotSupportedException>(() => new UsbThread().RunThread());
        }

        [Fact]
        public void ReleaseQueuesTheStopMessageAndSucceeds()
        {
            // BareAdapter overrides only the abstract hooks, so release runs the base class's own
            // code.
            Assert.True(new BareAdapter().release());
        }

        [Fact]
        public void MessageLoopHandsAQueuedServiceItemToItsHandlerAndEndsOnRelease()
        {
            ServiceAdapter adapter = new ServiceAdapter();
            VaComponents.USBServiceItem item = new VaComponents.USBServiceItem(VA_PROC_ID, VA_SERVICE_ID, 11573, VaComponents.USBServiceItem.VALUE, 0);
            // The item is queued before the release, so it is ahead of the stop message when the
            // loop starts.
            adapter.processItem(item);
            adapter.release();

            // run is started only after both messages are queued; it runs on a background thread
            // so a loop that never ends cannot keep the process alive.
            Thread loop = new Thread(adapter.run) { IsBackground = true };
            loop.Start();

            // Join's success also means that Handled, written on the loop thread, can be read
            // here.
            Assert.True(loop.Join(5000), "the message loop did not end on the stop message");
            Assert.Same(item, adapter.Handled);
        }

        [Fact]
        public void ReleasingOneAdapterLeavesTheServiceOfAnotherInPlace()
        {
            ServiceAdapter released = new ServiceAdapter(), active = new ServiceAdapter();
            // Taken before the other adapter is released, so the assertion below compares the same
            // instance.
            VaComponents.MServiceIF service = active.Service;
            Assert.NotNull(released.Service);

            released.release();

            Assert.Same(service, active.Service);
        }

        [Theory]
        [InlineData(2)]
        [InlineData(2.5)]
        [InlineData("DC")]
        public void ModeCallbackTakesTheNumericOrTextValueOfTheSelectedItem(object value)
        {
            // The same callback is used for each value of the theory: an int, a double and a
            // string.
            VaComponents.VCallBack callback = new VaComponents.VCallBack(new VaComponents.DBELCDetectorModel("1", 2));

            // Record.Exception returns null when the call throws nothing, so this asserts that
            // saveValue accepts each kind of value.
            Assert.Null(Record.Exception(() => callback.saveValue(new VaComponents.DataValidity { value = value })));
        }

        [Fact]
        public void UsbDeviceOpensItsCommandPipeFoundInTheConfigurationInfo()
        {
            // The device list is written to a temporary file, and the environment variable points
            // the USB code at it.
            string devices = Path.GetTempFileName();
            File.WriteAllText(devices, "57 0001E240\n");  // a Virgo IC: command pipe 03, trace 82, replies 84
            // The variable is set for the whole process, so it is cleared in the finally block.
            Environment.SetEnvironmentVariable("USBIOCOMLIB_DEVICES", devices);
            UsbDevice device = new UsbDevice();
            try
            {
                // Open returning 0 is the success the test expects before it asks for the command
                // pipe.
                Assert.Equal(0, device.Open(0, 1, "{1041A00E-934D-47b2-8886-DAFF452BD30C}"));
                using (Stream commands = device.OutputStream)  // threw "Cannot connect" when no pipe was found
                {
                    Assert.NotNull(commands);
                }
            }
            finally
            {
                // Closing, clearing the variable and deleting the file happen even when an
                // assertion failed.
                device.Close();
                // Setting an environment variable to null removes it from the process.
                Environment.SetEnvironmentVariable("USBIOCOMLIB_DEVICES", null);
                File.Delete(devices);
            }
        }

        /// <summary>An adapter without device events, to reach the base class's release.</summary>
        private sealed class BareAdapter : VaComponents.DevAdapterBase
        {
            public BareAdapter() : base("1", 0)
            {
            }

            protected override void handleRSServiceItem(VaComponents.RSServiceItem item) { }
            protected override void handleUSBServiceItem(VaComponents.USBServiceItem item) { }
            protected override void handleInfoEvent(VaComponents.AdapterMsgEnum msgType, VaComponents.DevEventIF evnt) { }
            protected override void addDevListener(VaComponents.AdapterMsgIF msgType) { }
            protected override void removeDevListener(VaComponents.AdapterMsgIF msgType) { }
            /// <summary>
            /// Reports no message ID as supported and none as a device event, so the base class has
            /// nothing to register.
            /// </summary>
            protected override bool isSupportedMsgId(VaComponents.AdapterMsgIF msgType) { return false; }
            protected override bool isDevEvent(VaComponents.AdapterMsgIF msgType) { return false; }
        }

        /// <summary>A device-service adapter whose services come from a stand-in service system.</summary>
        private sealed class ServiceAdapter : VaComponents.DevAdapterMBase
        {
            /// <summary>
            /// Written by the message loop thread when an item is handled; the test reads it after
            /// joining that thread.
            /// </summary>
            public VaComponents.USBServiceItem Handled;

            public ServiceAdapter() : base("1", 0)
            {
            }

            /// <summary>
            /// Exposes the protected getService result so the tests can compare service instances
            /// across adapters.
            /// </summary>
            public VaComponents.MServiceIF Service => getService();

            protected override void handleUSBServiceItem(VaComponents.USBServiceItem item) { Handled = item; }
            protected override VaComponents.AdapterMsgEnum[] getSupportedMsgTypes() { return new VaComponents.AdapterMsgEnum[0]; }
            /// <summary>
            /// The value is only passed on to the base class; the tests do not depend on its
            /// meaning.
            /// </summary>
            protected override int getServiceType() { return 1; }
            /// <summary>
            /// A new service system is returned for each call, so no state is shared between
            /// adapters or tests.
            /// </summary>
            protected override VaComponents.ServiceSystemIF getServiceSystem() { return new StandInServiceSystem(); }
        }

        /// <summary>Creates a new service object for each create; every other call does nothing.</summary>
        private sealed class StandInServiceSystem : VaComponents.ServiceSystemIF
        {
            /// <summary>
            /// Returns a fresh instance of this same class, which also acts as the MServiceIF; its
            /// getters return null or 0, and its setters and listener calls do nothing.
            /// </summary>
            public override VaComponents.MServiceIF create(int serviceID) { return new StandInServiceSystem(); }
            public override void setValue(int nodeId, int index, string value) { }
            public override string getValue(int nodeId, int index) { return null; }
            public override int setAction(int nodeId, int action) { return 0; }
            public override int setAction(int nodeId, int index, int action) { return 0; }
            public override void resetService() { }
            public override int getPID() { return 0; }
            public override int getSID() { return 0; }
            public override void addServiceListener(object sender, int node) { }
            public override double getDouble(int nodeId, int index) { return 0; }
            public override void removeServiceListener(object sender) { }
            public override void removeServiceListener(object sender, int node) { }
            public override void setValue(int nodeId, int index, int value) { }
            public override void setValue(int nodeId, int index, double value) { }
            public override void setValue(int nodeId, string value) { }
            public override int getInt(int nodeId, int index) { return 0; }
            public override byte[] getMemory(int nodeId, int index) { return null; }
            public override void setMemory(int nodeId, int index, byte[] data) { }
            public override string getValue(string nodeId) { return null; }
            public override void setValue(string nodeId, string value) { }
            public override int setAction(string nodeId, string action) { return 0; }
            public override decimal getAddress() { return 0; }
            public override void setValue(int nodeId, int i) { }
            public override void setMeaning(int nodeId, int meaning) { }
            public override void setFlag(int nodeId, bool flag) { }
            public override int getInt(int nodeId) { return 0; }
            public override VaComponents.USBServiceItem getItem(int nodeId, int idx) { return null; }
            public override VaComponents.USBServiceItem getItem(int nodeId) { return null; }
            public override void addServiceListener(VaComponents.ServiceListener listener, int nodeId) { }
            public override void removeServiceListener(VaComponents.ServiceListener listener, int nodeId) { }
            public override void removeServiceListener(VaComponents.ServiceListener listener) { }
            public override void setValue(int itemId, float f) { }
            public override string getHtml(string s) { return null; }
            public override string setAscii(string s) { return null; }
            public override void writeByte(byte[] data) { }
            public override int getReadTimeout() { return 0; }
            public override int readInt() { return 0; }
            public override void killAll() { }
            public override void removeAllServiceListener() { }
            public override VaComponents.USBServiceIF createDefaultService(Enum type, int index) { return null; }
        }

        /// <summary>Hands a service item to the event's own setValue.</summary>
        private sealed class HeaterToleranceEvent : VaComponents.VaDetectorHeaterToleranceEvent
        {
            /// <summary>
            /// Built with ID "1", instance 0 and an empty string, so the test depends only on the
            /// item passed to setValue.
            /// </summary>
            public HeaterToleranceEvent(VaComponents.USBServiceItem item) : base("1", 0, string.Empty)
            {
                setValue(item);
            }
        }
    }
}
