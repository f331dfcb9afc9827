/*
 * Converts a control transfer header to and from 12 bytes: a 32-bit little-endian flags word
 * followed by the eight setup packet bytes, copied unchanged.
 */
namespace Velvivel.IC.Control.VADetector.usbio.structs
{
	// Die Größe abgestimmt auf den Datentyp
	public class UsbioPipeControlTransfer:UsbioBaseStruct
	{
		public static int SIZE = 12;
		public int FLAGS;
		/// <summary>
		/// Parsing copies into this existing array and building reads indices 0 to 7, so the array
		/// must keep at least eight entries.
		/// </summary>
		public byte[] SETUP_PACKET = new byte[8];

		public override void  ParseByteArray(byte[] bytes)
		{
			// Input of any other length leaves FLAGS and the setup bytes unchanged.
			if (bytes.Length == SIZE)
			{
				FLAGS = ((bytes[3] & 255) << 24) | ((bytes[2] & 255) << 16) | ((bytes[1] & 255) << 8) | (bytes[0] & 255);
				SETUP_PACKET[0] = bytes[4];
				SETUP_PACKET[1] = bytes[5];
				SETUP_PACKET[2] = bytes[6];
				SETUP_PACKET[3] = bytes[7];
				SETUP_PACKET[4] = bytes[8];
				SETUP_PACKET[5] = bytes[9];
				SETUP_PACKET[6] = bytes[10];
				SETUP_PACKET[7] = bytes[11];
			}
		}
		
		public override byte[] BuildByteArray()
		{
			byte[] data = new byte[SIZE];
			data[0] = (byte) (FLAGS & 255);
			data[1] = (byte) ((FLAGS >> 8) & 255);
			data[2] = (byte) ((FLAGS >> 16) & 255);
			data[3] = (byte) ((FLAGS >> 24) & 255);
			data[4] = (byte) (SETUP_PACKET[0] & 255);
			data[5] = (byte) (SETUP_PACKET[1] & 255);
			data[6] = (byte) (SETUP_PACKET[2] & 255);
			data[7] = (byte) (SETUP_PACKET[3] & 255);
			data[8] = (byte) (SETUP_PACKET[4] & 255);
			data[9] = (byte) (SETUP_PACKET[5] & 255);
			data[10] = (byte) (SETUP_PACKET[6] & 255);
			data[11] = (byte) (SETUP_PACKET[7] & 255);
			return data;
		}
	}
}
