/*
 * Adapts a UsbReader bound to one device endpoint to the Stream type. ReadByte, the sbyte-array
 * Read overloads, Available and Close are passed on to the reader. The Stream members for byte
 * arrays, writing, seeking and length do nothing and report no capabilities. Data therefore comes
 * out only through ReadByte or the sbyte overloads.
 */
namespace Velvivel.IC.Control.VADetector.mireria.io.usb
{
    /// <summary>
    /// This is a thin wrapper around the accompanied instance of <see cref="mReader"/>.
    /// </summary>
    public class UsbInputStream : System.IO.Stream
    {
        /// <summary>
        /// The constructor creates the reader and this stream owns it, so Close on the stream
        /// closes the reader.
        /// </summary>
        private readonly UsbReader mReader;

        /// <summary>
        /// The reader has no interrupt cycle to set, so this call is not supported.
        /// </summary>
        public void SetInterruptCycleIntervals(int i, int j)
        {
            throw new System.NotSupportedException();
        }

        public UsbInputStream(UsbDevice device, sbyte endpoint)
        {
            mReader = new UsbReader(device, endpoint);
        }

        public bool MarkSupported()
        {
            return true;
        }

        public override int ReadByte()
        {
            return mReader.Read();
        }

        public int Read(sbyte[] b)
        {
            return mReader.Read(b);
        }

        public int Read(sbyte[] b, int off, int len)
        {
            return mReader.Read(b, off, len);
        }

        public override void Close()
        {
            mReader.Close();
        }

        public int Available()
        {
            return mReader.Available();
        }

        public override void Flush()
        {
        }

        public override long Seek(long offset, System.IO.SeekOrigin origin)
        {
            return 0;
        }

        public override void SetLength(long value)
        {
        }

        /// <summary>
        /// Returns 0 without touching the reader, which Stream callers take as end of stream.
        /// </summary>
        public override int Read(byte[] buffer, int offset, int count)
        {
            return 0;
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
        }

        public override bool CanRead
        {
            // Code that checks CanRead before reading treats this stream as unreadable, even
            // though ReadByte and the sbyte overloads go to the reader.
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
            get {return 0; }
        }

        public override long Position
        {
            get { return 0; }
            set { }
        }
    }
}
