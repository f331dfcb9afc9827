namespace Velvivel.IC.Control.VADetector.usbio.structs
{
	/// <summary>
	/// A transfer buffer: the bytes, how many of them a transfer should move and how many it did.
	/// </summary>
	public class UsbioDataBuffer
	{
		private readonly byte[] buffer;
		private int numberOfBytesToTransfer;
		private int bytesTransferred;

		/// <summary>A buffer of size bytes, set to transfer all of them.</summary>
		public UsbioDataBuffer(int size)
		{
			buffer = new byte[size];
			numberOfBytesToTransfer = size;
		}

		public byte[] Buffer()
		{
			return buffer;
		}

		public int GetNumberOfBytesToTransfer()
		{
			return numberOfBytesToTransfer;
		}

		public void SetNumberOfBytesToTransfer(int count)
		{
			numberOfBytesToTransfer = count;
		}

		public int GetBytesTransferred()
		{
			return bytesTransferred;
		}

		public void SetBytesTransferred(int count)
		{
			bytesTransferred = count;
		}
	}
}
