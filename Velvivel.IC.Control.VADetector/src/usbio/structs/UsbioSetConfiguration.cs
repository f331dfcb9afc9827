/*
 * Builds and parses a configuration request: a 16-bit configuration index and interface count,
 * then a fixed table of 32 interface settings, each serialized by UsbioInterfaceSetting and placed
 * back to back after the first four bytes.
 */
using System;

namespace Velvivel.IC.Control.VADetector.usbio.structs
{
	// Die Größe abgestimmt auf den Datentyp
	public class UsbioSetConfiguration:UsbioBaseStruct
	{
		public static int USBIO_MAX_INTERFACES = 32;
		public static int SIZE = 4 + USBIO_MAX_INTERFACES * UsbioInterfaceSetting.SIZE;
		public short CONFIGURATION_INDEX;
		public short NB_OF_INTERFACES;
		public UsbioInterfaceSetting[] INTERFACE_LIST = new UsbioInterfaceSetting[USBIO_MAX_INTERFACES];

		public UsbioSetConfiguration()
		{
			// Every slot is filled, so callers can set INTERFACE_LIST[0] directly and
			// BuildByteArray finds an object in each slot.
			for (int i = 0; i < USBIO_MAX_INTERFACES; i++)
			{
				INTERFACE_LIST[i] = new UsbioInterfaceSetting();
			}
		}

		public override void ParseByteArray(byte[] bytes)
		{
			if (bytes.Length == SIZE)
			{
				CONFIGURATION_INDEX = (short) (((bytes[1] & 255) << 8) | (bytes[0] & 255));
				NB_OF_INTERFACES = (short) (((bytes[3] & 255) << 8) | (bytes[2] & 255));
				byte[] buffer = new byte[UsbioInterfaceSetting.SIZE];

				for (int i = 0; i < USBIO_MAX_INTERFACES; i++)
				{
					Array.Copy(bytes, 4 + (i * UsbioInterfaceSetting.SIZE), buffer, 0, UsbioInterfaceSetting.SIZE);
					INTERFACE_LIST[i].ParseByteArray(buffer);
				}
			}
		}
		
		public override byte[] BuildByteArray()
		{
			byte[] data = new byte[SIZE];
			data[0] = (byte) (CONFIGURATION_INDEX & 255);
			data[1] = (byte) ((CONFIGURATION_INDEX >> 8) & 255);
			data[2] = (byte) (NB_OF_INTERFACES & 255);
			data[3] = (byte) ((NB_OF_INTERFACES >> 8) & 255);

			// All 32 slots are written whatever NB_OF_INTERFACES says; entry 2 starts at byte 4
			// plus twice the entry size, which assumes each entry builds exactly
			// UsbioInterfaceSetting.SIZE bytes.
			for (int i = 0; i < USBIO_MAX_INTERFACES; i++)
			{
				byte[] buffer = INTERFACE_LIST[i].BuildByteArray();

				for (int k = 0; k < buffer.Length; k++)
				{
					data[4 + (i * buffer.Length) + k] = buffer[k];
				}
			}

			return data;
		}
	}
}
