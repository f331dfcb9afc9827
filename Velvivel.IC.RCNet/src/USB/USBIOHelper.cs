/*
 * Mirrors the standard USB descriptors (device, configuration, interface, endpoint and string) as
 * managed structs, with enums naming the codes and bit fields inside them. Only the device and
 * string descriptors set an explicit layout; the others use the default sequential layout of C#
 * structs.
 */
namespace Velvivel.IC.RCNet.USB
{
    #region Using Directives

    using System;
    using System.Runtime.InteropServices;
    using System.ComponentModel;
    using Velvivel.IC.RCNet.Helper;

    #endregion Using Directives

    /// <summary>
    /// USBIO helper class
    /// </summary>
    internal static class USBIOHelper
    {
        /// <summary>
        /// Used as SizeConst of the string descriptor's bString, so the marshaller reserves 255
        /// UTF-16 units, 510 bytes.
        /// </summary>
        private const int MaximumUsbStringLength = 255;

        #region Nested type: USBConfiguration

        /// <summary>
        /// Bits of a configuration descriptor's bmAttributes: bit 5 is 0x20, bit 6 0x40, bit 7
        /// 0x80, so RemoteWakeUpBusPowered is 0xA0 and RemoteWakeUpSelfPowered is 0x60. Without a
        /// Flags attribute, a mix with no named member, such as 0xC0, prints as its number.
        /// </summary>
        internal enum USBConfiguration : byte
        {
            RemoteWakeUp = 1 << 5,
            SelfPowered = 1 << 6,
            BusPowered = 1 << 7,
            RemoteWakeUpBusPowered = RemoteWakeUp | BusPowered,
            RemoteWakeUpSelfPowered = RemoteWakeUp | SelfPowered
        }

        #endregion

        #region Nested type: USBConfigurationDescriptor

        /// <summary>
        /// Nine-byte configuration descriptor as laid out by the USB standard; wTotalLength counts
        /// it plus every interface and endpoint descriptor returned with it.
        /// </summary>
        internal struct USBConfigurationDescriptor
        {
            internal byte bLength;
            internal USBDescriptorType bDescriptorType;
            internal Int16 wTotalLength;
            internal byte bNumInterface;
            internal byte bConfigurationsValue;
            internal byte iConfiguration;
            internal USBConfiguration bmAttributes;
            internal byte MaxPower;
        }
        #endregion

        #region Nested type: USBDescriptorType

        /// <summary>
        /// Values of bDescriptorType; 0x29 is the hub class descriptor.
        /// </summary>
        internal enum USBDescriptorType : byte
        {
            DeviceDescriptorType = 0x01,
            ConfigurationDescriptorType = 0x02,
            StringDescriptorType = 0x03,
            InterfaceDescriptorType = 0x04,
            EndpointDescriptorType = 0x05,
            HubDescriptor = 0x29
        }
        #endregion

        #region Nested type: USBDeviceDescriptor

        /// <summary>
        /// Description of the device
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal struct USBDeviceDescriptor
        {
            /// <summary>
            /// With Pack = 1 the fields total 18 bytes with no padding, the size of the standard
            /// device descriptor.
            /// </summary>
            internal byte bLength;
            internal byte bDescriptorType;
            internal UInt16 bcdUSB;
            internal byte bDeviceClass;
            internal byte bDeviceSubClass;
            internal byte bDeviceProtocol;
            internal byte bMaxPacketSize0;
            internal UInt16 idVendor;
            internal UInt16 idProduct;
            internal UInt16 bcdDevice;
            /// <summary>
            /// String descriptor indexes; zero means the device gives no such string.
            /// </summary>
            internal byte iManufacturer;
            internal byte iProduct;
            internal byte iSerialNumber;
            internal byte bNumConfigurations;

        }
        #endregion

        #region Nested type: USBEndpointDescriptor

        internal struct USBEndpointDescriptor
        {
            internal byte bLength;
            internal USBDescriptorType bDescriptorType;
            /// <summary>
            /// Bit 7 gives direction (set means IN) and the low four bits give the endpoint number;
            /// for example 0x81 is endpoint 1 IN.
            /// </summary>
            internal byte bEndpointAddress;
            /// <summary>
            /// The USB standard puts the transfer type in the low two bits.
            /// </summary>
            internal USBTransfer bmAttributes;
            internal Int16 wMaxPacketSize;
            internal byte bInterval;
        }
        #endregion

        #region Nested type: USBIORequestRecipient

        /// <summary>
        /// Recipient codes for the low bits of a control request's bmRequestType: device,
        /// interface, endpoint or other.
        /// </summary>
        internal enum USBIORequestRecipient
        {
            RecipientDevice = 0,

            RecipientInterface = 1,

            RecipientEndpoint = 2,

            RecipientOther = 3,

            /// <summary>
            /// Largest Int32 value, spanning the full 32-bit range; the enum's base type is int.
            /// </summary>
            RecipientForce32BitEnum = 0x7fffffff
        }
        #endregion

        #region Nested type: USBInterfaceDescriptor

        internal struct USBInterfaceDescriptor
        {
            internal byte bLength;
            internal USBDescriptorType bDescriptorType;
            internal byte bInterfaceNumber;
            internal byte bAlternateSetting;
            internal byte bNumEndpoints;
            internal byte bInterfaceClass;
            internal byte bInterfaceSubClass;
            internal byte bInterfaceProtocol;
            internal byte Interface;
        }
        #endregion

        #region Nested type: USBStringDescriptor

        /// <summary>
        /// CharSet.Unicode marshals bString as up to 255 UTF-16
        /// characters. USB string descriptors are UTF-16LE.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        internal struct USBStringDescriptor
        {
            /// <summary>
            /// Counts the whole descriptor in bytes, these two header bytes included.
            /// </summary>
            internal byte bLength;
            internal byte bDescriptorType;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MaximumUsbStringLength)]
            internal string bString;
        }
        #endregion

        #region Nested type: USBTransfer

        internal enum USBTransfer : byte
        {
            Control = 0,
            Isochronous = 1,
            Bulk = 2,
            Interrupt = 3
        }
        #endregion
    }
}
