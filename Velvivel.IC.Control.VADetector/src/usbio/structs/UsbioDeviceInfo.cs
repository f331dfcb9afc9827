/*
 * Converts the driver's 8-byte device info record, two little-endian 32-bit words holding flags
 * and open count, to and from its byte form.
 */
namespace Velvivel.IC.Control.VADetector.usbio.structs
{
	// Die Größe abgestimmt auf den Datentyp
	public class UsbioDeviceInfo:UsbioBaseStruct
	{
		/// <summary>
		/// Device flags and open count as little-endian 32-bit words at offsets 0 and 4.
		/// </summary>
		public static int SIZE = 8;
		public int FLAGS;
		public int OPEN_COUNT;

		public override void ParseByteArray(byte[] bytes)
		{
			// Input of any other length is ignored and leaves both fields unchanged.
			if (bytes.Length == SIZE)
			{
				// Byte 0 is lowest: bytes 01 00 00 80 give 0x80000001, a negative int because bit
				// 31 is the sign.
				FLAGS = ((bytes[3] & 255) << 24) | ((bytes[2] & 255) << 16) | ((bytes[1] & 255) << 8) | (bytes[0] & 255);
				OPEN_COUNT = ((bytes[7] & 255) << 24) | ((bytes[6] & 255) << 16) | ((bytes[5] & 255) << 8) | (bytes[4] & 255);
			}
		}

		public override byte[] BuildByteArray()
		{
			byte[] data = new byte[SIZE];
			// Writes the same layout lowest byte first, so ParseByteArray on this array restores
			// both fields.
			data[0] = (byte) (FLAGS & 255);
			data[1] = (byte) ((FLAGS >> 8) & 255);
			data[2] = (byte) ((FLAGS >> 16) & 255);
			data[3] = (byte) ((FLAGS >> 24) & 255);
			data[4] = (byte) (OPEN_COUNT & 255);
			data[5] = (byte) ((OPEN_COUNT >> 8) & 255);
			data[6] = (byte) ((OPEN_COUNT >> 16) & 255);
			data[7] = (byte) ((OPEN_COUNT >> 24) & 255);
			return data;
		}
	}
}
