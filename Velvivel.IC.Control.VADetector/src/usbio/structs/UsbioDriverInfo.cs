/*
 * Converts driver information to and from a 12-byte little-endian layout: two 16-bit versions at
 * bytes 0 and 2, then a 32-bit build number at 4 and flags at 8; parsing ignores input of any
 * other length.
 */
namespace Velvivel.IC.Control.VADetector.usbio.structs
{
	// Die Größe abgestimmt auf den Datentyp
	public class UsbioDriverInfo:UsbioBaseStruct
	{
		public static int SIZE = 12;
		public short API_VERSION;
		public short DRIVER_VERSION;
		public int DRIVER_BUILD_NUMBER;
		public int FLAGS;

		public override byte[] BuildByteArray()
		{
			byte[] data = new byte[SIZE];
			data[0] = (byte) (API_VERSION & 255);
			data[1] = (byte) ((API_VERSION >> 8) & 255);
			data[2] = (byte) (DRIVER_VERSION & 255);
			data[3] = (byte) ((DRIVER_VERSION >> 8) & 255);
			data[4] = (byte) (DRIVER_BUILD_NUMBER & 255);
			data[5] = (byte) ((DRIVER_BUILD_NUMBER >> 8) & 255);
			data[6] = (byte) ((DRIVER_BUILD_NUMBER >> 16) & 255);
			data[7] = (byte) ((DRIVER_BUILD_NUMBER >> 24) & 255);
			data[8] = (byte) (FLAGS & 255);
			data[9] = (byte) ((FLAGS >> 8) & 255);
			data[10] = (byte) ((FLAGS >> 16) & 255);
			data[11] = (byte) ((FLAGS >> 24) & 255);
			return data;
		}
		
		public override void  ParseByteArray(byte[] bytes)
		{
			if (bytes.Length == SIZE)
			{
				// The short cast keeps the sign bit, so bytes FF FF give -1; BuildByteArray writes
				// the same two bytes back because it masks each shifted byte with 255.
				API_VERSION = (short) (((bytes[1] & 255) << 8) | (bytes[0] & 255));
				DRIVER_VERSION = (short) (((bytes[3] & 255) << 8) | (bytes[2] & 255));
				DRIVER_BUILD_NUMBER = ((bytes[7] & 255) << 24) | ((bytes[6] & 255) << 16) | ((bytes[5] & 255) << 8) | (bytes[4] & 255);
				FLAGS = ((bytes[11] & 255) << 24) | ((bytes[10] & 255) << 16) | ((bytes[9] & 255) << 8) | (bytes[8] & 255);
			}
		}
	}
}
