/*
 * Converts two bandwidth counters between their int fields and an 8-byte array; parsing the output
 * of BuildByteArray gives back the same values.
 */
namespace Velvivel.IC.Control.VADetector.usbio.structs
{
	// Die Größe abgestimmt auf den Datentyp
	public class UsbioBandwidthInfo:UsbioBaseStruct
	{
		/// <summary>
		/// Total and consumed bus bandwidth as little-endian 32-bit words at offsets 0 and 4.
		/// </summary>
		public static int SIZE = 8;
		public int TOTAL_BANDWIDTH;
		public int CONSUMED_BANDWIDTH;

		public override void ParseByteArray(byte[] bytes)
		{
			// Any other length, shorter or longer, is ignored and leaves both fields unchanged.
			if (bytes.Length == SIZE)
			{
				// The & 255 masks keep each byte unsigned before shifting; e.g. bytes 0x10, 0x27,
				// 0, 0 give 0x2710 = 10000.
				TOTAL_BANDWIDTH = ((bytes[3] & 255) << 24) | ((bytes[2] & 255) << 16) | ((bytes[1] & 255) << 8) | (bytes[0] & 255);
				CONSUMED_BANDWIDTH = ((bytes[7] & 255) << 24) | ((bytes[6] & 255) << 16) | ((bytes[5] & 255) << 8) | (bytes[4] & 255);
			}
		}

		public override byte[] BuildByteArray()
		{
			byte[] data = new byte[SIZE];
			// Each value is split lowest byte first, so a negative int keeps its sign bit in byte
			// 3 and parses back unchanged.
			data[0] = (byte) (TOTAL_BANDWIDTH & 255);
			data[1] = (byte) ((TOTAL_BANDWIDTH >> 8) & 255);
			data[2] = (byte) ((TOTAL_BANDWIDTH >> 16) & 255);
			data[3] = (byte) ((TOTAL_BANDWIDTH >> 24) & 255);
			data[4] = (byte) (CONSUMED_BANDWIDTH & 255);
			data[5] = (byte) ((CONSUMED_BANDWIDTH >> 8) & 255);
			data[6] = (byte) ((CONSUMED_BANDWIDTH >> 16) & 255);
			data[7] = (byte) ((CONSUMED_BANDWIDTH >> 24) & 255);
			return data;
		}
	}
}
