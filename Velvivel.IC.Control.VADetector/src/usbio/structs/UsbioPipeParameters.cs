/*
 * Converts a single 32-bit flags word to and from 4 little-endian bytes; input of any other length
 * leaves FLAGS unchanged, and flags 0x102 build as 02 01 00 00.
 */
namespace Velvivel.IC.Control.VADetector.usbio.structs
{
	// Die Größe abgestimmt auf den Datentyp
	public class UsbioPipeParameters:UsbioBaseStruct
	{
		public static int SIZE = 4;
		public int FLAGS;

		public override void  ParseByteArray(byte[] bytes)
		{
			if (bytes.Length == SIZE)
			{
				FLAGS = ((bytes[3] & 255) << 24) | ((bytes[2] & 255) << 16) | ((bytes[1] & 255) << 8) | (bytes[0] & 255);
			}
		}

		public override byte[] BuildByteArray()
		{
			byte[] data = new byte[SIZE];
			data[0] = (byte) (FLAGS & 255);
			data[1] = (byte) ((FLAGS >> 8) & 255);
			data[2] = (byte) ((FLAGS >> 16) & 255);
			data[3] = (byte) ((FLAGS >> 24) & 255);
			return data;
		}
	}
}
