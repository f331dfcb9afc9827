/*
 * Converts one pipe's configuration to and from a 16-byte little-endian layout: a 32-bit pipe type
 * at 0, a 32-bit maximum transfer size at 4, a 16-bit maximum packet size at 8, and six single
 * bytes at 10 to 15 in field order. ParseByteArray and BuildByteArray use the same offsets, so
 * building and then parsing gives back the same values.
 */
namespace Velvivel.IC.Control.VADetector.usbio.structs
{
	// Die Größe abgestimmt auf den Datentyp
	public class UsbioPipeConfigurationInfox:UsbioBaseStruct
	{
		public static int SIZE = 16;
		public int PIPE_TYPE;
		public int MAXIMUM_TRANSFER_SIZE;
		public short MAXIMUM_PACKET_SIZE;
		public byte ENDPOINT_ADDRESS;
		public byte INTERVAL;
		public byte INTERFACE_NUMBER;
		public byte RESERVED1;
		public byte RESERVED2;
		public byte RESERVED3;

		public override void ParseByteArray(byte[] bytes)
		{
			// Input of any other length leaves every field unchanged.
			if (bytes.Length == SIZE)
			{
				PIPE_TYPE = ((bytes[3] & 255) << 24) | ((bytes[2] & 255) << 16) | ((bytes[1] & 255) << 8) | (bytes[0] & 255);
				MAXIMUM_TRANSFER_SIZE = ((bytes[7] & 255) << 24) | ((bytes[6] & 255) << 16) | ((bytes[5] & 255) << 8) | (bytes[4] & 255);
				// A packet size of 512 is read from the bytes 00 02 at offsets 8 and 9.
				MAXIMUM_PACKET_SIZE = (short) (((bytes[9] & 255) << 8) | (bytes[8] & 255));
				ENDPOINT_ADDRESS = bytes[10];
				INTERVAL = bytes[11];
				INTERFACE_NUMBER = bytes[12];
				RESERVED1 = bytes[13];
				RESERVED2 = bytes[14];
				RESERVED3 = bytes[15];
			}
		}

		public override byte[] BuildByteArray()
		{
			byte[] data = new byte[SIZE];
			data[0] = (byte) (PIPE_TYPE & 255);
			data[1] = (byte) ((PIPE_TYPE >> 8) & 255);
			data[2] = (byte) ((PIPE_TYPE >> 16) & 255);
			data[3] = (byte) ((PIPE_TYPE >> 24) & 255);
			data[4] = (byte) (MAXIMUM_TRANSFER_SIZE & 255);
			data[5] = (byte) ((MAXIMUM_TRANSFER_SIZE >> 8) & 255);
			data[6] = (byte) ((MAXIMUM_TRANSFER_SIZE >> 16) & 255);
			data[7] = (byte) ((MAXIMUM_TRANSFER_SIZE >> 24) & 255);
			data[8] = (byte) (MAXIMUM_PACKET_SIZE & 255);
			data[9] = (byte) ((MAXIMUM_PACKET_SIZE >> 8) & 255);
			data[10] = (byte) (ENDPOINT_ADDRESS & 255);
			data[11] = (byte) (INTERVAL & 255);
			data[12] = (byte) (INTERFACE_NUMBER & 255);
			data[13] = (byte) (RESERVED1 & 255);
			data[14] = (byte) (RESERVED2 & 255);
			data[15] = (byte) (RESERVED3 & 255);
			return data;
		}
	}
}
