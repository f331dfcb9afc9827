/*
 * Mirrors USB 1.1 descriptor structures in managed types. Enums cover descriptor types, request
 * recipients, configuration attribute bits and transfer kinds, and structs list fields in the
 * standard's byte order. No methods are defined. Only the device and string descriptors set their
 * layout and marshalling explicitly.
 */
using System;
using System.Runtime.InteropServices;
using USBIOCOMLib;

namespace Velvivel.IC.Lumen
{
    internal static class USBio
    {
        //-------------------------------------------------------------
        // The enumeration types defined for USB
        // Documentation is available in the USB specification, version 1.1
        // http://www.usb.org/developers/docs/
        //-------------------------------------------------------------
        private const int MaximumUsbStringLength = 255;
        /// <summary>
        /// The members take the implicit values 0 to 3. The last member holds the Int32 maximum.
        /// </summary>
        internal enum USBIO_REQUEST_RECIPIENT
        {
            RecipientDevice,
            RecipientInterface,
            RecipientEndpoint,
            RecipientOther,
            RecipientForce32BitEnum = 0x7FFFFFFF
        }

        /// <summary>
        /// These are the attribute bits of a configuration descriptor. RemoteWakeUp is 0x20,
        /// SelfPowered is 0x40 and BusPowered is 0x80, so the combined members are 0x60 and 0xA0.
        /// </summary>
        internal enum USB_CONFIGURATION : byte
        {
            RemoteWakeUp = 0x01 << 5,
            SelfPowered = 0x01 << 6,
            BusPowered = 0x01 << 7,
            RemoteWakeUp_SelfPowered = RemoteWakeUp | SelfPowered,
            RemoteWakeUp_BusPowered = RemoteWakeUp | BusPowered
        }

        internal struct USB_CONFIGURATION_DESCRIPTOR
        {
            internal byte bLength;
            internal USB_DESCRIPTOR_TYPE bDescriptorType;
            internal Int16 wTotalLength;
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
        /// Pack = 1 removes padding, so the fields add up to the 18 bytes of a device descriptor:
        /// ten single bytes plus four UInt16 values.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal struct USB_DEVICE_DESCRIPTOR
        {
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
            internal byte iManufacturer;
            internal byte iProduct;
            internal byte iSerialNumber;
            internal byte bNumConfigurations;
        }

        internal struct USB_ENDPOINT_DESCRIPTOR
        {
            internal byte bLength;
            internal USB_DESCRIPTOR_TYPE bDescriptorType;
            /// <summary>
            /// Per the USB standard, bit 7 gives the direction and the low bits give the endpoint
            /// number.
            /// </summary>
            internal byte bEndpointAddress;
            internal USB_TRANSFER bmAttributes;
            internal Int16 wMaxPacketSize;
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

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        internal struct USB_STRING_DESCRIPTOR
        {
            internal byte bLength;
            internal byte bDescriptorType;
            /// <summary>
            /// ByValTStr with the Unicode charset marshals an inline buffer of 255 UTF-16
            /// characters. The marshaller keeps a terminator inside that buffer, so at most 254
            /// characters come through. The size matches MaximumUsbStringLength.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 255)]
            internal string bString;
        }

        /// <summary>
        /// These values match the two low bits of an endpoint's bmAttributes, which name its
        /// transfer type.
        /// </summary>
        internal enum USB_TRANSFER : byte
        {
            Control = 0,
            Isochronous = 1,
            Bulk = 2,
            Interrupt = 3,
        }
    }
}
