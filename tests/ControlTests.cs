using System.Collections.Generic;
using System.Reflection;
using Velvivel.IC.Control;
using Velvivel.IC.Control.Common;
using Velvivel.IC.Control.Communication;
using Velvivel.IC.Control.Utility;
using Velvivel.IC.UsbIO;
using Xunit;

namespace Velvivel.IC.Tests
{
    /// <summary>
    /// Control (Velvivel.IC.Control): the binary service item a command is sent as, and how MainComm reads the
    /// frames that come back on the two read pipes.
    /// </summary>
    public class ControlTests
    {
        [Fact]
        public void FloatSetCommandIsFramedAsServiceItem()
        {
            var command = new Command
            {
                PID = COMMONid.IC_PROC_ID,
                SID = COMMONid.IC_SERVICE_ID,
                NID = (int)ICid.IC_PARAM_ID.PUMP_CONTROL_FLOW,
                Index = 0,
                SetType = (int)COMMONid.SET_TYPE.SET_FLOAT,
                Value = "1.5"
            };
            var writeType = Command.COMMAND_WRITE_TYPE.QUERY;

            byte[] frame = command.GetServiceItem(ref writeType).ConvertHexStringToByteArray();

            Assert.Equal(Command.COMMAND_WRITE_TYPE.NUMERIC, writeType);
            // header 01 FE 0008, nid 11066, index 0xC000 + 0, type SET_FLOAT, IEEE 1.5f big-endian
            Assert.Equal(new byte[] { 0x01, 0xFE, 0x00, 0x08, 0x00, 0x00, 0x2B, 0x3A, 0xC0, 0x00, 0x16, 0x04, 0x3F, 0xC0, 0x00, 0x00 }, frame);
        }

        [Fact]
        public void StateTraceFrameIsReportedAsTopNibble()
        {
            var mainComm = new MainComm("ControlTests");
            RegisterHeader(mainComm, COMMONid.SYSTEM_PROC_ID, COMMONid.SYSTEM_SERVICE_ID);
            var traces = new List<string>();
            mainComm.TraceItemStatusChangedReporter += (sid, pid, type, nid, index, value, originValue) =>
                traces.Add($"{pid}.{sid}.{nid}.{index}={value} ({originValue})");

            // header 00 FF 0000, nid INFO_STATUS 0x300000, select answer 0x1F04, state word 0x10000000
            Receive(mainComm, "OnPipe1ReadComplete", "00FF0000" + "00300000" + "1F04" + "10000000");

            Assert.Equal(new[] { "0.0.3145728.0=1 (268435456)" }, traces);
        }

        [Fact]
        public void StringAnswerOnPipe2IsReportedAsItem()
        {
            var mainComm = new MainComm("ControlTests");
            RegisterHeader(mainComm, COMMONid.IC_PROC_ID, COMMONid.IC_SERVICE_ID);
            var items = new List<string>();
            mainComm.ItemStatusChangedReporter += (sid, pid, type, nid, index, value, originValue) =>
                items.Add($"{pid}.{sid}.{nid}.{index}:{type:X4}={value}");

            // header 01 FE 0008, nid 11237 (detector serial), index 1, 8 characters "1234ABCD"
            Receive(mainComm, "OnPipe2ReadComplete", "01FE0008" + "00002BE5" + "C001" + "2108" + "3132333441424344");

            Assert.Equal(new[] { "1.8.11237.1:2108=1234ABCD" }, items);
        }

        [Fact]
        public void FrameOfUnregisteredProcessIsNotAnItem()
        {
            var mainComm = new MainComm("ControlTests");
            RegisterHeader(mainComm, COMMONid.IC_PROC_ID, COMMONid.IC_SERVICE_ID);
            var items = new List<string>();
            var queries = new List<string>();
            mainComm.ItemStatusChangedReporter += (sid, pid, type, nid, index, value, originValue) => items.Add(value);
            mainComm.QueryStatusChangedReporter += value => queries.Add(value);

            // the same reply, but from process 2 / service 9, whose header nobody registered
            Receive(mainComm, "OnPipe2ReadComplete", "02FD0009" + "00002BE5" + "C001" + "2108" + "3132333441424344");

            Assert.Empty(items);
            Assert.Single(queries);
        }

        [Fact]
        public void MemoryDumpIsReportedAsTheBytesAfterItsHeader()
        {
            var mainComm = new MainComm("ControlTests");
            var queries = new List<string>();
            mainComm.QueryStatusChangedReporter += value => queries.Add(value);
            // a parameter-table request marks the next pipe-2 packet as the dump (no device: the send itself fails)
            mainComm.SendCommand(new Command { PID = 1, SID = 3, SetType = (int)BURETid.BURET_PARAM_ID.ParameterTable }, "00");

            // header AF FE 0002, nid 0x1234, length 2, bytes AB CD
            Receive(mainComm, "OnPipe2ReadComplete", "AFFE0002" + "00001234" + "00000002" + "ABCD");

            Assert.Equal(new[] { "00 00 12 34 00 00 00 02 AB CD " }, queries);
        }

        /// <summary>
        /// Registers the header of pid/sid the way every send does; no device is open, so the send
        /// itself fails after that and is only logged.
        /// </summary>
        private static void RegisterHeader(MainComm mainComm, int pid, int sid)
        {
            mainComm.SendQuery(new Command { PID = pid, SID = sid }, "0.0.0.0=$Q");
        }

        /// <summary>
        /// Hands a frame to the handler ReadWrite raises for the read pipe.
        /// </summary>
        private static void Receive(MainComm mainComm, string handler, string hexFrame)
        {
            byte[] frame = hexFrame.ConvertHexStringToByteArray();
            typeof(MainComm).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(mainComm, new object[] { null, new DataReceivedEventArgs { Buffer = frame, Count = frame.Length } });
        }
    }
}
