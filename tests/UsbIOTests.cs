using Velvivel.IC.UsbIO;
using Velvivel.IC.UsbIO.Utility;
using Xunit;

namespace Velvivel.IC.Tests
{
    /// <summary>
    /// USB I/O (Velvivel.IC.UsbIO): reading the device descriptor the open path identifies a device by.
    /// </summary>
    public class UsbIOTests
    {
        [Fact]
        public void DeviceDescriptorGivesVendorProductAndSerialIndex()
        {
            // bLength 18, type 1, USB 2.00, class FF, packet 64, vendor 0x08B0, product 57, device 1.00, strings 1/2/3, 1 configuration
            byte[] bytes = { 18, 1, 0x00, 0x02, 0xFF, 0, 0, 64, 0xB0, 0x08, 57, 0, 0x00, 0x01, 1, 2, 3, 1 };

            Assert.True(bytes.TryToStructure(out USBio.USB_DEVICE_DESCRIPTOR descriptor));

            Assert.Equal(2224, descriptor.idVendor);
            Assert.Equal(57, descriptor.idProduct);
            Assert.Equal(3, descriptor.iSerialNumber);
            Assert.Equal(1, descriptor.bNumConfigurations);
        }
    }
}
