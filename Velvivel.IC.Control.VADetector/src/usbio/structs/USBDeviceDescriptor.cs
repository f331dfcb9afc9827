namespace Velvivel.IC.Control.VADetector.usbio.structs
{
	/// <summary>
	/// The 18-byte USB device descriptor: vendor, product, release, class and the string indexes
	/// of product name and serial number. Words are little-endian.
	/// </summary>
	public class USBDeviceDescriptor:USBCommonDescriptor
	{
		private const int SIZE = 18;

		public byte B_DEVICE_CLASS;
		public ushort ID_VENDOR;
		public ushort ID_PRODUCT;
		public ushort BCD_DEVICE;
		/// <summary>String descriptor index of the product name (iProduct).</summary>
		public byte PRODUCT;
		/// <summary>String descriptor index of the serial number (iSerialNumber).</summary>
		public byte SERIAL_NUMBER;

		public int GetSize()
		{
			return SIZE;
		}

		/// <summary>
		/// Input shorter than the descriptor is ignored and leaves the previous values.
		/// </summary>
		public override void ParseByteArray(byte[] bytes)
		{
			if (bytes.Length >= SIZE)
			{
				base.ParseByteArray(bytes);
				B_DEVICE_CLASS = bytes[4];
				ID_VENDOR = (ushort) (((bytes[9] & 255) << 8) | (bytes[8] & 255));
				ID_PRODUCT = (ushort) (((bytes[11] & 255) << 8) | (bytes[10] & 255));
				BCD_DEVICE = (ushort) (((bytes[13] & 255) << 8) | (bytes[12] & 255));
				PRODUCT = bytes[15];
				SERIAL_NUMBER = bytes[16];
			}
		}
	}
}
