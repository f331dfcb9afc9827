/*
 * Holds a byte buffer allocated at construction, with SIZE recording its length, plus public
 * status, byte-count and completion fields.
 */
namespace Velvivel.IC.Control.VADetector.usbio
{
	public class UsbIoBuf
	{
		public int HANDLE;

		public byte[] BUFFER_MEM;

		public int SIZE;

		public int STATUS;

		public int NUMBER_OF_BYTES_TO_TRANSFER;

		public int BYTES_TRANSFERRED;

		public bool OPERATION_FINISHED;

		public UsbIoBuf(int size)
		{
			BUFFER_MEM = new byte[size];
			SIZE = size;
		}
	} // public class UsbIoBuf
} // namespace usbio
