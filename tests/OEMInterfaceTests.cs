using System;
using System.Reflection;
using System.Runtime.Serialization;
using Velvivel.IC.OEMInterface;
using Xunit;

namespace Velvivel.IC.Tests
{
    /// <summary>
    /// Velvivel.IC.OEMInterface speaks a text protocol: a service sends "process.tree=$G|$S|$H|$Q" and the device replies
    /// "path=value\r\ncode". Its classes are internal and every send goes to metr_770.dll, so the
    /// tests reach the composing and reading steps by reflection and never touch the native library.
    /// </summary>
    public class OEMInterfaceTests
    {
        private static readonly Assembly Oem = typeof(ACTION).Assembly;
        private static readonly Type UsbType = Oem.GetType("Velvivel.IC.OEMInterface.SourceFiles.CUsb", true);
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

        // A CUsb without its constructor, which would look for devices through the native library.
        private static object Usb() => FormatterServices.GetUninitializedObject(UsbType);

        private static int ReadReply(ref string reply)
        {
            var args = new object[] { reply };
            var code = (int)UsbType.GetMethod("GetResponse", Private).Invoke(Usb(), args);
            reply = (string)args[0];
            return code;
        }

        [Fact]
        public void ServiceCommandGetsItsActionSuffix()
        {
            var serviceType = Oem.GetType("Velvivel.IC.OEMInterface.SourceFiles.CService", true);
            var service = Activator.CreateInstance(serviceType, Usb(), 1);
            var append = serviceType.GetMethod("appendAction", Private);

            Assert.Equal("1.Buret.Fill=$G", append.Invoke(service, new object[] { "1.Buret.Fill", ACTION.GO }));
            Assert.Equal("1.Buret.Fill=$S", append.Invoke(service, new object[] { "1.Buret.Fill", ACTION.STOP }));
            Assert.Equal("1.Buret.Fill=$H", append.Invoke(service, new object[] { "1.Buret.Fill", ACTION.HOLD }));
            Assert.Equal("1.Buret.Fill=$Q", append.Invoke(service, new object[] { "1.Buret.Fill", ACTION.QUERY }));
        }

        [Fact]
        public void ReplyGivesValueAndDeviceCodeAndStatus()
        {
            // Status word 0x21000000: global state 2 (running), sequence 1.
            var reply = "0.sys.Info.Status=553648128\r\n3";

            Assert.Equal(3, ReadReply(ref reply));
            Assert.Equal("553648128", reply);

            var stateFromInt = Oem.GetType("Velvivel.IC.OEMInterface.SourceFiles.CUtility", true).GetMethod("StateFromInt");
            var args = new object[] { reply, null };
            stateFromInt.Invoke(null, args);
            var status = args[1];
            Assert.Equal(2u, status.GetType().GetField("global").GetValue(status));
            Assert.Equal(1u, status.GetType().GetField("sequence").GetValue(status));
        }

        [Fact]
        public void StatusWordWithTheTopBitSetIsDecoded()
        {
            // Status word 0x92000005 as the device sends it, a decimal uint32: global 9, sequence 2, code 5.
            var stateFromInt = Oem.GetType("Velvivel.IC.OEMInterface.SourceFiles.CUtility", true).GetMethod("StateFromInt");
            var args = new object[] { "2449473541", null };
            stateFromInt.Invoke(null, args);
            var status = args[1];
            Assert.Equal(9u, status.GetType().GetField("global").GetValue(status));
            Assert.Equal(2u, status.GetType().GetField("sequence").GetValue(status));
            Assert.Equal(5u, status.GetType().GetField("code").GetValue(status));
        }

        [Fact]
        public void UnknownDeviceNumberIsRefusedBeforeAnyTransfer()
        {
            // Without InitVelvivelOEMInterface the pool is empty, so no device number is valid.
            var oem = new CVelvivelOEMApplication(string.Empty);
            var response = "unchanged";

            Assert.Equal(ReturnState.NotValidDeviceAddress, oem.Query(0, "0.SYS.Info.Status=$Q", ref response));
            Assert.Equal("unchanged", response);
        }

        [Fact]
        public void ReplyWithoutValueSeparatorIsRefused()
        {
            var reply = "no reply\r\n0";

            Assert.Equal(-1, ReadReply(ref reply));
            Assert.Equal(string.Empty, reply);
        }
    }
}
