/*
 * Declares managed mirrors of the USB standard descriptors and enums for their coded fields. Raw
 * descriptor bytes read from a device can then be mapped onto named fields, for example through
 * Misc.ToStructure. The enum-typed fields reinterpret the same single byte or int that the
 * standard defines, so using them does not change a structure's field sizes.
 */
namespace Velvivel.IC.UsbIO
{
    using System.Runtime.InteropServices;

    internal static class USBio
    {
        /// <summary>
        /// Counted in characters, not bytes: with UTF-16 marshaling the inline bString buffer takes
        /// 255 × 2 = 510 bytes.
        /// </summary>
        private const int MaximumUsbStringLength = 255;

        internal enum USBIO_REQUEST_RECIPIENT
        {
            RecipientDevice,
            RecipientInterface,
            RecipientEndpoint,
            RecipientOther,
            /// <summary>
            /// Set to the largest int value. The other members take the implicit values 0 through 3
            /// in declaration order.
            /// </summary>
            RecipientForce32BitEnum = 0x7fffffff
        }

        /// <summary>
        /// Bit flags of a configuration's bmAttributes byte. The combined members are bitwise ORs,
        /// e.g. RemoteWakeUp_BusPowered = 0x20 | 0x80 = 0xA0.
        /// </summary>
        internal enum USB_CONFIGURATION : byte
        {
            RemoteWakeUp = 0x20,
            SelfPowered = 0x40,
            BusPowered = 0x80,
            RemoteWakeUp_BusPowered = RemoteWakeUp | BusPowered,
            RemoteWakeUp_SelfPowered = RemoteWakeUp | SelfPowered
        }

        internal struct USB_CONFIGURATION_DESCRIPTOR
        {
            internal byte bLength;
            internal USB_DESCRIPTOR_TYPE bDescriptorType;
            internal short wTotalLength;
            internal byte bNumInterface;
            internal byte bConfigurationsValue;
            internal byte iConfiguration;
            internal USB_CONFIGURATION bmAttributes;
            internal byte MaxPower;
        }

        internal enum USB_DESCRIPTOR_TYPE : byte
        {
            DeviceDescriptorType = 0x01,
            ConfigurationDescriptorType = 0x02,
            StringDescriptorType = 0x03,
            InterfaceDescriptorType = 0x04,
            EndpointDescriptorType = 0x05,
            HubDescriptor = 0x29
        }

        /// <summary>
        /// Pack = 1 removes padding, so the fields sit at the byte offsets of the 18-byte device
        /// descriptor (1+1+2+1+1+1+1+2+2+2+1+1+1+1 = 18). For example, idVendor lands at offset 8.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal struct USB_DEVICE_DESCRIPTOR
        {
            internal byte bLength;
            /// <summary>
            /// Kept as a raw byte here, while the other descriptor structs type this field as
            /// USB_DESCRIPTOR_TYPE.
            /// </summary>
            internal byte bDescriptorType;
            internal ushort bcdUSB;
            internal byte bDeviceClass;
            internal byte bDeviceSubClass;
            internal byte bDeviceProtocol;
            internal byte bMaxPacketSize0;
            internal ushort idVendor;
            internal ushort idProduct;
            internal ushort bcdDevice;
            internal byte iManufacturer;
            internal byte iProduct;
            internal byte iSerialNumber;
            internal byte bNumConfigurations;
        }

        internal struct USB_ENDPOINT_DESCRIPTOR
        {
            internal byte bLength;
            internal USB_DESCRIPTOR_TYPE bDescriptorType;
            internal byte bEndpointAddress;
            /// <summary>
            /// USB_TRANSFER is byte-based, so the whole attribute byte is read into it; only the
            /// values 0 to 3 have names.
            /// </summary>
            internal USB_TRANSFER bmAttributes;
            internal short wMaxPacketSize;
            internal byte bInterval;
        }

        internal struct USB_INTERFACE_DESCRIPTOR
        {
            internal byte bLength;
            internal USB_DESCRIPTOR_TYPE bDescriptorType;
            internal byte bInterfaceNumber;
            internal byte bAlternateSetting;
            internal byte bNumEndpoints;
            internal byte bInterfaceClass;
            internal byte bInterfaceSubClass;
            internal byte bInterfaceProtocol;
            internal byte Interface;
        }

        /// <summary>
        /// CharSet.Unicode makes bString marshal as UTF-16 on every runtime, matching USB string
        /// descriptors.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        internal struct USB_STRING_DESCRIPTOR
        {
            internal byte bLength;
            internal byte bDescriptorType;
            /// <summary>
            /// ByValTStr embeds a fixed 255-character UTF-16 buffer inline after the two header
            /// bytes. The marshaled struct therefore spans 2 + 510 = 512 bytes, and a byte array
            /// converted into it must be at least that long.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MaximumUsbStringLength)]
            internal string bString;
        }

        /// <summary>
        /// Transfer types as coded in an endpoint's bmAttributes.
        /// </summary>
        internal enum USB_TRANSFER : byte
        {
            Control = 0,
            Isochronous = 1,
            Bulk = 2,
            Interrupt = 3
        }
    }
}
