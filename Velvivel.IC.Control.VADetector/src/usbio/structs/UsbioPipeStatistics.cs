/*
 * Converts pipe statistics to and from a 32-byte little-endian layout of eight 32-bit fields, each
 * at four times its position in the field list. ParseByteArray ignores input whose length is not
 * 32, and BuildByteArray writes the fields back at the same offsets.
 */
namespace Velvivel.IC.Control.VADetector.usbio.structs
{
	// Die Größe abgestimmt auf den Datentyp
	public class UsbioPipeStatistics:UsbioBaseStruct
	{
		public static int SIZE = 32;
		public int ACTUAL_AVERAGING_INTERVAL;
		public int AVERAGE_RATE;
		/// <summary>
		/// The transferred byte count is kept as two separate 32-bit fields, L at bytes 8 to 11 and
		/// H at bytes 12 to 15; the code never combines them into one value.
		/// </summary>
		public int BYTES_TRANSFERRED_L;
		public int BYTES_TRANSFERRED_H;
		public int REQUESTS_SUCCEEDED;
		public int REQUESTS_FAILED;
		public int RESERVED1;
		public int RESERVED2;

		public override void ParseByteArray(byte[] bytes)
		{
			if (bytes.Length == SIZE)
			{
				// Shifting the top byte left by 24 reaches the sign bit, so bytes FF FF FF FF
				// parse to -1, and any field whose top byte has its high bit set reads as
				// negative.
				ACTUAL_AVERAGING_INTERVAL = ((bytes[3] & 255) << 24) | ((bytes[2] & 255) << 16) | ((bytes[1] & 255) << 8) | (bytes[0] & 255);
				AVERAGE_RATE = ((bytes[7] & 255) << 24) | ((bytes[6] & 255) << 16) | ((bytes[5] & 255) << 8) | (bytes[4] & 255);
				BYTES_TRANSFERRED_L = ((bytes[11] & 255) << 24) | ((bytes[10] & 255) << 16) | ((bytes[9] & 255) << 8) | (bytes[8] & 255);
				BYTES_TRANSFERRED_H = ((bytes[15] & 255) << 24) | ((bytes[14] & 255) << 16) | ((bytes[13] & 255) << 8) | (bytes[12] & 255);
				REQUESTS_SUCCEEDED = ((bytes[19] & 255) << 24) | ((bytes[18] & 255) << 16) | ((bytes[17] & 255) << 8) | (bytes[16] & 255);
				REQUESTS_FAILED = ((bytes[23] & 255) << 24) | ((bytes[22] & 255) << 16) | ((bytes[21] & 255) << 8) | (bytes[20] & 255);
				RESERVED1 = ((bytes[27] & 255) << 24) | ((bytes[26] & 255) << 16) | ((bytes[25] & 255) << 8) | (bytes[24] & 255);
				RESERVED2 = ((bytes[31] & 255) << 24) | ((bytes[30] & 255) << 16) | ((bytes[29] & 255) << 8) | (bytes[28] & 255);
			}
		}
		
		public override byte[] BuildByteArray()
		{
			// A new zeroed array is returned on every call, so callers may keep or change it.
			byte[] data = new byte[SIZE];
			data[0] = (byte) (ACTUAL_AVERAGING_INTERVAL & 255);
			data[1] = (byte) ((ACTUAL_AVERAGING_INTERVAL >> 8) & 255);
			data[2] = (byte) ((ACTUAL_AVERAGING_INTERVAL >> 16) & 255);
			data[3] = (byte) ((ACTUAL_AVERAGING_INTERVAL >> 24) & 255);
			data[4] = (byte) (AVERAGE_RATE & 255);
			data[5] = (byte) ((AVERAGE_RATE >> 8) & 255);
			data[6] = (byte) ((AVERAGE_RATE >> 16) & 255);
			data[7] = (byte) ((AVERAGE_RATE >> 24) & 255);
			data[8] = (byte) (BYTES_TRANSFERRED_L & 255);
			data[9] = (byte) ((BYTES_TRANSFERRED_L >> 8) & 255);
			data[10] = (byte) ((BYTES_TRANSFERRED_L >> 16) & 255);
			data[11] = (byte) ((BYTES_TRANSFERRED_L >> 24) & 255);
			data[12] = (byte) (BYTES_TRANSFERRED_H & 255);
			data[13] = (byte) ((BYTES_TRANSFERRED_H >> 8) & 255);
			data[14] = (byte) ((BYTES_TRANSFERRED_H >> 16) & 255);
			data[15] = (byte) ((BYTES_TRANSFERRED_H >> 24) & 255);
			data[16] = (byte) (REQUESTS_SUCCEEDED & 255);
			data[17] = (byte) ((REQUESTS_SUCCEEDED >> 8) & 255);
			data[18] = (byte) ((REQUESTS_SUCCEEDED >> 16) & 255);
			data[19] = (byte) ((REQUESTS_SUCCEEDED >> 24) & 255);
			// A REQUESTS_FAILED value of 300 is written as 2C 01 00 00 at bytes 20 to 23; each
			// signed right shift is masked with 255, so negative values still produce their exact
			// bytes.
			data[20] = (byte) (REQUESTS_FAILED & 255);
			data[21] = (byte) ((REQUESTS_FAILED >> 8) & 255);
			data[22] = (byte) ((REQUESTS_FAILED >> 16) & 255);
			data[23] = (byte) ((REQUESTS_FAILED >> 24) & 255);
			data[24] = (byte) (RESERVED1 & 255);
			data[25] = (byte) ((RESERVED1 >> 8) & 255);
			data[26] = (byte) ((RESERVED1 >> 16) & 255);
			data[27] = (byte) ((RESERVED1 >> 24) & 255);
			data[28] = (byte) (RESERVED2 & 255);
			data[29] = (byte) ((RESERVED2 >> 8) & 255);
			data[30] = (byte) ((RESERVED2 >> 16) & 255);
			data[31] = (byte) ((RESERVED2 >> 24) & 255);
			return data;
		}
	}
}
