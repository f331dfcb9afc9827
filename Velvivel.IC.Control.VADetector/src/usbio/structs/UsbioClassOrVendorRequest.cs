/*
 * Packs a request's fields into a fixed 20-byte little-endian block and reads them back.
 * BuildByteArray allocates a new array on every call, and ParseByteArray fills the fields from
 * one. Parsing the result of a build gives back the same field values.
 */
namespace Velvivel.IC.Control.VADetector.usbio.structs
{
	// Die Größe abgestimmt auf den Datentyp
	public class UsbioClassOrVendorRequest:UsbioBaseStruct
	{
		/// <summary>
		/// Offsets: 0 FLAGS, 4 RECIPIENT, 8 TYPE (32-bit each), 12 REQUEST (one byte, one pad
		/// byte), 14 VALUE and 16 INDEX (16-bit each), two pad bytes: 20 bytes, little-endian.
		/// </summary>
		public static int SIZE = 20;
		public int FLAGS;
		public int RECIPIENT;
		public int TYPE;
		public byte REQUEST;
		public short VALUE;
		public short INDEX;

		/// <summary>
		/// Input whose length is not exactly SIZE is ignored, and every field keeps its old value;
		/// a null array throws at the Length check. For example, 0x34 at 14 and 0x12 at 15 give
		/// VALUE 0x1234, while 0xFE and 0xFF give -2 after the short cast.
		/// </summary>
		public override void ParseByteArray(byte[] bytes)
		{
			if (bytes.Length == SIZE)
			{
				FLAGS = ((bytes[3] & 255) << 24) | ((bytes[2] & 255) << 16) | ((bytes[1] & 255) << 8) | (bytes[0] & 255);
				RECIPIENT = ((bytes[7] & 255) << 24) | ((bytes[6] & 255) << 16) | ((bytes[5] & 255) << 8) | (bytes[4] & 255);
				TYPE = ((bytes[11] & 255) << 24) | ((bytes[10] & 255) << 16) | ((bytes[9] & 255) << 8) | (bytes[8] & 255);
				REQUEST = bytes[12];
				VALUE = (short) (((bytes[15] & 255) << 8) | (bytes[14] & 255));
				INDEX = (short) (((bytes[17] & 255) << 8) | (bytes[16] & 255));
			}
		}

		/// <summary>
		/// Bytes 13, 18 and 19 are never written, so they stay 0 from the new array. Shifting a
		/// negative VALUE keeps its sign, but the mask keeps only the byte wanted, so -2 yields
		/// 0xFE then 0xFF.
		/// </summary>
		public override byte[] BuildByteArray()
		{
			byte[] data = new byte[SIZE];
			data[0] = (byte) (FLAGS & 255);
			data[1] = (byte) ((FLAGS >> 8) & 255);
			data[2] = (byte) ((FLAGS >> 16) & 255);
			data[3] = (byte) ((FLAGS >> 24) & 255);
			data[4] = (byte) (RECIPIENT & 255);
			data[5] = (byte) ((RECIPIENT >> 8) & 255);
			data[6] = (byte) ((RECIPIENT >> 16) & 255);
			data[7] = (byte) ((RECIPIENT >> 24) & 255);
			data[8] = (byte) (TYPE & 255);
			data[9] = (byte) ((TYPE >> 8) & 255);
			data[10] = (byte) ((TYPE >> 16) & 255);
			data[11] = (byte) ((TYPE >> 24) & 255);
			data[12] = REQUEST;
			data[14] = (byte) (VALUE & 255);
			data[15] = (byte) ((VALUE >> 8) & 255);
			data[16] = (byte) (INDEX & 255);
			data[17] = (byte) ((INDEX >> 8) & 255);
			return data;
		}
	}
}
