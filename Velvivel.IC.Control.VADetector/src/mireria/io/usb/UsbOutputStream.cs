/*
 * Wraps a UsbWriter for one device endpoint. When protocol counting is on, it tracks the bytes
 * written since the last flush, so Flush can end the transfer with a short packet. mCount is -1
 * when counting is off, and each write path adds to it only while it is zero or more. Flush
 * appends a zero byte when the count is a multiple of 32, resets the count and then flushes the
 * writer.
 */
namespace Velvivel.IC.Control.VADetector.mireria.io.usb
{
    /// <summary>
    /// This is a thin wrapper around the accompanied instance of <see cref="WRITER"/>.
    /// </summary>
    public class UsbOutputStream : System.IO.Stream
    {
        /// <summary>Specified for all instances of this class. Default is 32.</summary>
        private const int BULK_ENDPOINT_SIZE = 32;

        internal UsbWriter WRITER;

        /// <summary>
        /// Is protocol active, then count how many bytes are send. When flushing
        /// check whether the last packet is short; otherwise transfer a single zero
        /// byte.
        /// </summary>
        private int mCount;

        public override void Flush()
        {
            if (mCount >= 0)
            {
                // Example: after 64 bytes, 64 % 32 == 0, so one zero byte is added; after 70
                // bytes, 70 % 32 == 6, so nothing is added. A count of 0 also matches, so a flush
                // right after a flush sends a lone zero byte.
                if (mCount % BULK_ENDPOINT_SIZE == 0)
                {
                    WriteByte(0);
                }
                mCount = 0;
            }
            WRITER.Flush();
        }

        public override void Close()
        {
            WRITER.Close();
        }

        public UsbOutputStream(UsbDevice device, sbyte endpoint, bool protocol)
        {
            WRITER = new UsbWriter(device, endpoint);
            // Passing false for protocol stores -1, which turns off both the counting and the
            // trailing zero byte; the two-argument constructor always counts.
            mCount = protocol ? 0 : -1;
        }

        public UsbOutputStream(UsbDevice device, sbyte endpoint)
        {
            WRITER = new UsbWriter(device, endpoint);
            mCount = 0;
        }

        public void WriteByte(int b)
        {
            WRITER.Write((sbyte)b);
            if (mCount >= 0)
            {
                mCount++;
            }
        }

        public override void WriteByte(byte b)
        {
            WriteByte((int) b);
        }

        public void Write(byte[] b)
        {
            WRITER.Write(b);
            if (mCount >= 0)
            {
                mCount += b.Length;
            }
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            WRITER.Write(buffer, offset, count);
            if (mCount >= 0)
            {
                mCount += count;
            }
        }

        public override long Seek(long offset, System.IO.SeekOrigin origin)
        {
            return 0L;
        }

        public override void SetLength(long value)
        {
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            return 0;
        }

        public override bool CanRead
        {
            get { return false; }
        }

        public override bool CanSeek
        {
            get { return false; }
        }

        public override bool CanWrite
        {
            get { return false; }
        }

        public override long Length
        {
            get { return 0; }
        }

        public override long Position
        {
            get { return 0; }
            set { }
        }
    }
}
