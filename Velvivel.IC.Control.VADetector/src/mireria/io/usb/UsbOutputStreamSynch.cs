namespace Velvivel.IC.Control.VADetector.mireria.io.usb
{
    using UsbioDataBuffer = Velvivel.IC.Control.VADetector.usbio.structs.UsbioDataBuffer;
    using USBIOConfigurationInfo = Velvivel.IC.Control.VADetector.usbio.structs.IOStructs.USBIOConfigurationInfo;
    using USBIOPipeConfigurationInfo = Velvivel.IC.Control.VADetector.usbio.structs.IOStructs.USBIOPipeConfigurationInfo;
    using UsbIoPipe = Velvivel.IC.Control.VADetector.usbio.UsbIoPipe;

    using Debug = Velvivel.IC.Control.VADetector.mireria.sys.Debug;
    using System;

    /// <summary>
    /// Packet size FX2LP is MaxPacketSize, hence it must be set in the device
    /// descriptor. This is the number of bytes in the data buffer
    /// for write. <see cref="WriteByte(int)"/>
    /// This class writes to a specified pipe (endpoint).
    /// </summary>
    public class UsbOutputStreamSynch : System.IO.Stream
    {
        /// <summary>Specified for all instances of this class. Default is 32.</summary>
        private const int BULK_ENDPOINT_SIZE = 32;

        protected internal UsbIoPipe PIPE;

        protected internal UsbioDataBuffer BUFFER;

        protected internal int BUFFER_INDEX;

        protected internal int PIPE_SIZE;

        /// <summary>Writes wait specified milliseconds for completion.</summary>
        protected internal static int TIMEOUT = 1000;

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
                if (mCount % BULK_ENDPOINT_SIZE == 0)
                {
                    WriteByte(0);
                }
                mCount = 0;
            }
            WriteToUsb();
        }

        private void WriteToUsb()
        {
            int cnt = 2;
            // An empty buffer sends nothing, which avoids an unwanted zero-length packet.
            if (BUFFER_INDEX == 0)
            {
                return;
            }
            BUFFER.SetNumberOfBytesToTransfer(BUFFER_INDEX);
            // Reset before sending, so after a failure the buffered bytes are gone and are not
            // resent.
            BUFFER_INDEX = 0;
            while (cnt-- > 0)
            {
                // The whole buffer is resent on a retry: two attempts at most, 5 ms apart.
                int status = PIPE.WriteSync(BUFFER, TIMEOUT);
                if (status != 0)
                {
                    Debug.Println("UsbOutputStreamSync#writeToUsb(): " + status + " " + cnt);
                    mireria.sys.Utils.Sleep(5);
                }
                else
                {
                    return;
                }
            }
            throw new System.IO.IOException("write timeout");
        }

        public override void Close()
        {
            // PIPE is not set to null here, so a second Close calls Close on the pipe again.
            try
            {
                if (BUFFER_INDEX > 0 || mCount > 0)
                {
                    Flush();
                }
            }
            finally
            {
                PIPE.Close();
            }
        }

        /// <summary>
        /// Following initialization is done:
        /// <ul>
        /// <li>Device configuration and pipe data is loaded. </li>
        /// <li>A pipe handle is established with the DeviceHandle of this <see cref="UsbDevice"/>.</li>
        /// <li>A write buffer in memory with PIPE_SIZE, which is specified in the device descriptor, is created.</li>
        /// <li>An write buffer index is initialized</li>
        /// </ul>
        /// </summary>
        /// <param name="device"> MDevice instance.</param>
        /// <param name="endpoint"> Specific endpoint the StreamBasket interface. </param>
        /// <param name="protocol"> Whether the sent bytes are counted to terminate the last packet. </param>
        public UsbOutputStreamSynch(UsbDevice device, sbyte endpoint, bool protocol)
        {
            // Set before the pipe lookup, which can throw, so it is ready before any write.
            mCount = protocol ? 0 : -1;

            USBIOConfigurationInfo cfgInfo = new USBIOConfigurationInfo();
            device.GetConfigurationInfo(ref cfgInfo);

            USBIOPipeConfigurationInfo pipeInfo = new USBIOPipeConfigurationInfo();
            for (int i = 0; i < cfgInfo.NB_OF_PIPES; i++)
            {
                pipeInfo = cfgInfo.PIPE_INFO[i];
                if (pipeInfo.ENDPOINT_ADDRESS == endpoint)
                {
                    break;
                }
            }

            // Also true when the device reports no pipes, because pipeInfo then stays a fresh
            // default.
            if (pipeInfo.ENDPOINT_ADDRESS != endpoint)
            {
                string txt = "Cannot connect device type " + device.PRODUCT_ID + " : " + device.Serial + " : " +
                    "endpoint " + Convert.ToString(pipeInfo.ENDPOINT_ADDRESS & 0xFF, 16);
                throw new System.IO.IOException(txt);
            }

            PIPE = new UsbIoPipe();
            int status = PIPE.Bind(device.InstanceNumber, pipeInfo.ENDPOINT_ADDRESS, UsbDefs.DEVICE_LIST_HANDLE, "{1041A00E-934D-47b2-8886-DAFF452BD30C}");
            if (status != 0)
            {
                string txt = "Cannot connect device type " + device.PRODUCT_ID + " : " + device.Serial + " : " +
                    "endpoint " + Convert.ToString(pipeInfo.ENDPOINT_ADDRESS & 0xFF, 16);
                throw new System.IO.IOException(txt);
            }
            // Here NumberOfBytesToTransfer is not set in advance; WriteToUsb sets it for every
            // send.
            BUFFER = new UsbioDataBuffer(PIPE_SIZE = pipeInfo.MAXIMUM_PACKET_SIZE);
            BUFFER_INDEX = 0;
        }

        public UsbOutputStreamSynch(UsbDevice device, sbyte endpoint) : this(device, endpoint, true)
        {
        }

        public void WriteByte(int b)
        {
            BUFFER.Buffer()[BUFFER_INDEX++] = (byte)b;
            // A full buffer is sent at once, so with a 64-byte pipe the 64th byte triggers the
            // transfer.
            if (BUFFER_INDEX >= PIPE_SIZE)
            {
                WriteToUsb();
            }
            // Counted after the send, so a failed send that throws leaves the byte uncounted.
            if (mCount >= 0)
            {
                mCount++;
            }
        }

        public override void WriteByte(byte b)
        {
            WriteByte((int) b);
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

        /// <summary>
        /// Does nothing; only WriteByte puts data into this stream.
        /// </summary>
        public override void Write(byte[] buffer, int offset, int count)
        {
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
