/*
 * Collects bytes written one at a time into a fixed 512-byte buffer, and Flush empties that buffer
 * by setting the fill count back to zero. The Stream overrides report the stream as not readable,
 * not seekable and not writable, with zero length and position, and the bulk members return zero
 * or do nothing, so only the WriteByte pair touches the buffer.
 */
using System.IO;

namespace Velvivel.IC.Control.VADetector.mireria.io.usb
{
    /// <summary> Diese Klasse erzeugt gepufferte USB-Outputstreams-Synch.
    /// 
    /// </summary>
	public class BufferedUsbOutputStream : Stream
	{
		override public bool CanRead
		{
			get
			{
				return false;
			}

		}
		override public bool CanSeek
		{
			get
			{
				return false;
			}

		}
		override public bool CanWrite
		{
			get
			{
				return false;
			}

		}
		override public long Length
		{
			get
			{
				return 0;
			}

		}
		override public long Position
		{
			get
			{
				return 0;
			}

			set
			{
			}

		}
		private readonly sbyte[] mData;
		private int mLen;
		private const int BUFFER_SIZE = 512;
		
		public  override void Flush()
		{
			if (mLen > 0)
			{
				mLen = 0;
			}
		}

        public override void Close()
        {
            this.Flush();
        }

		/// <summary> Construct the Output Stream.
		/// 
		/// </summary>
		/// <param name="usbAddress">USB address (used only for debugging messages)
		/// </param>
		/// <param name="endpoint">USB endpoint
		/// </param>
		public BufferedUsbOutputStream(int usbAddress, int endpoint)
		{
			mData = new sbyte[BUFFER_SIZE];
			mLen = 0;
		}
		
		public void  WriteByte(int b)
		{
			// The cast keeps the low 8 bits as a signed value, so 200 is stored as -56; after the
			// 512th byte the index equals BUFFER_SIZE, and Flush resets it to zero before the next
			// write.
			mData[mLen++] = (sbyte) b;
			if (mLen == BUFFER_SIZE)
			{
				Flush();
			}
		}

        public override void WriteByte(byte b)
        {
            WriteByte((int)b);
        }

		// Unterstützung des .NET Streamformats //
        public override long Seek(long offset, SeekOrigin origin)
        {
            return 0;
        }
        public override void SetLength(long value)
        {
        }
        public override int Read(byte[] buffer, int offset, int count)
        {
            return 0;
        }
        public override void Write(byte[] buffer, int offset, int count)
        {
        }
	}
}
