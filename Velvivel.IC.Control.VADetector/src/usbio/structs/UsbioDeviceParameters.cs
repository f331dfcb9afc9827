/*
 * Converts two 32-bit fields to and from an 8-byte little-endian layout, with the options first
 * and the request timeout at bytes 4 to 7.
 */
namespace Velvivel.IC.Control.VADetector.usbio.structs
{
	// Die Größe abgestimmt auf den Datentyp
	public class UsbioDeviceParameters:UsbioBaseStruct
	{
		public static int SIZE = 8;
		public int OPTIONS;
		public int REQUEST_TIMEOUT;

		public override void  ParseByteArray(byte[] bytes)
		{
			// Input of any other length leaves both fields unchanged; bytes 10 27 00 00 hex at
			// offsets 4 to 7 give a timeout of 10000.
			if (bytes.Length == SIZE)
			{
				OPTIONS = ((bytes[3] & 255) << 24) | ((bytes[2] & 255) << 16) | ((bytes[1] & 255) << 8) | (bytes[0] & 255);
				REQUEST_TIMEOUT = ((bytes[7] & 255) << 24) | ((bytes[6] & 255) << 16) | ((bytes[5] & 255) << 8) | (bytes[4] & 255);
			}
		}
		
		public override byte[] BuildByteArray()
		{
			byte[] data = new byte[SIZE];
			data[0] = (byte) (OPTIONS & 255);
			data[1] = (byte) ((OPTIONS >> 8) & 255);
			data[2] = (byte) ((OPTIONS >> 16) & 255);
			data[3] = (byte) ((OPTIONS >> 24) & 255);
			data[4] = (byte) (REQUEST_TIMEOUT & 255);
			data[5] = (byte) ((REQUEST_TIMEOUT >> 8) & 255);
			data[6] = (byte) ((REQUEST_TIMEOUT >> 16) & 255);
			data[7] = (byte) ((REQUEST_TIMEOUT >> 24) & 255);
			return data;
		}
	}
}
