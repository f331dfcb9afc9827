/*
 * Converts an interface setting between its three fields and an 8-byte little-endian block:
 * BuildByteArray returns a new array, and ParseByteArray fills the fields from one of exactly 8
 * bytes.
 */
namespace Velvivel.IC.Control.VADetector.usbio.structs
{
	// Die Größe abgestimmt auf den Datentyp
	public class UsbioInterfaceSetting:UsbioBaseStruct
	{
		/// <summary>
		/// Two little-endian 16-bit fields at offsets 0 and 2, then a 32-bit field at 4: 8 bytes.
		/// </summary>
		public static int SIZE = 8;
		public short INTERFACE_INDEX;
		public short ALTERNATE_SETTING_INDEX;
		public int MAXIMUM_TRANSFER_SIZE;

		/// <summary>
		/// Any other length is skipped without notice, and the old field values stay. A 16-bit
		/// field above 0x7FFF comes back negative after the short cast, so bytes 0xFF, 0xFF give
		/// INTERFACE_INDEX -1.
		/// </summary>
		public override void ParseByteArray(byte[] bytes)
		{
			if (bytes.Length == SIZE)
			{
				INTERFACE_INDEX = (short) (((bytes[1] & 255) << 8) | (bytes[0] & 255));
				ALTERNATE_SETTING_INDEX = (short) (((bytes[3] & 255) << 8) | (bytes[2] & 255));
				MAXIMUM_TRANSFER_SIZE = ((bytes[7] & 255) << 24) | ((bytes[6] & 255) << 16) | ((bytes[5] & 255) << 8) | (bytes[4] & 255);
			}
		}

		public override byte[] BuildByteArray()
		{
			byte[] data = new byte[SIZE];
			data[0] = (byte) (INTERFACE_INDEX & 255);
			data[1] = (byte) ((INTERFACE_INDEX >> 8) & 255);
			data[2] = (byte) (ALTERNATE_SETTING_INDEX & 255);
			data[3] = (byte) ((ALTERNATE_SETTING_INDEX >> 8) & 255);
			data[4] = (byte) (MAXIMUM_TRANSFER_SIZE & 255);
			data[5] = (byte) ((MAXIMUM_TRANSFER_SIZE >> 8) & 255);
			data[6] = (byte) ((MAXIMUM_TRANSFER_SIZE >> 16) & 255);
			data[7] = (byte) ((MAXIMUM_TRANSFER_SIZE >> 24) & 255);
			return data;
		}
	}
}
