namespace Velvivel.IC.Control.VADetector.mireria.io.usb
{
    using UsbioDataBuffer = Velvivel.IC.Control.VADetector.usbio.structs.UsbioDataBuffer;
    using USBIOConfigurationInfo = Velvivel.IC.Control.VADetector.usbio.structs.IOStructs.USBIOConfigurationInfo;
    using USBIOPipeConfigurationInfo = Velvivel.IC.Control.VADetector.usbio.structs.IOStructs.USBIOPipeConfigurationInfo;
    using UsbIoPipe = Velvivel.IC.Control.VADetector.usbio.UsbIoPipe;
    using USBIOPipeType = Velvivel.IC.Control.VADetector.usbio.structs.IOStructs.USBIOPipeType;

    using Debug = Velvivel.IC.Control.VADetector.mireria.sys.Debug;

    using System;
    using System.IO;

    /// <summary>
    /// Packet size FX2LP is 2^6 as specified in the device descriptor, thus 64.
    /// This is the number of bytes in the data buffer for read.
    /// <see cref="ReadByte"/> This class reads from a specified pipe (endpoint).
    /// </summary>
    public class UsbInputStreamSynch : System.IO.Stream
    {
        protected internal UsbIoPipe PIPE;

        protected internal UsbioDataBuffer BUFFER;

        protected internal int BUFFER_INDEX;

        protected internal int PIPE_SIZE;

        protected internal bool INTERRUPT;

        /// <summary>
        /// Static and shared by every instance; a change made through Timeout affects streams that
        /// are already open.
        /// </summary>
        protected internal static int TIMEOUT = 1000;

        #region "Properties"

        /// <summary>
        /// Sets for all instances of this class the number of milliseconds to wait for a buffer.
        /// </summary>
        public static int Timeout
        {
            set
            {
                TIMEOUT = value;
            }
        }
        #endregion

        /// <summary>
        /// Following initialization is done:
        /// <ul>
        /// <li>Device configuration and pipe data is loaded. </li>
        /// <li>A pipe handle is established with the DeviceHandle of this <see cref="UsbDevice"/>.</li>
        /// <li>A read buffer with the pipe's maximum packet size is created.</li>
        /// <li>An read buffer index is initialized</li>
        /// </ul>
        /// </summary>
        /// <param name="device"> MDevice instance.</param>
        /// <param name="endpoint"> Specific endpoint of the StreamBasket interface. </param>
        public UsbInputStreamSynch(UsbDevice device, sbyte endpoint)
        {
            USBIOConfigurationInfo cfgInfo = new USBIOConfigurationInfo();
            device.GetConfigurationInfo(ref cfgInfo);

            USBIOPipeConfigurationInfo pipeInfo = new USBIOPipeConfigurationInfo();
            // If no pipe matches, pipeInfo keeps the last pipe tried, and the check below catches
            // that case.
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
            // The driver interface GUID must be the one the USBIO device list was opened with, or
            // binding fails.
            int status = PIPE.Bind(device.InstanceNumber, pipeInfo.ENDPOINT_ADDRESS, UsbDefs.DEVICE_LIST_HANDLE, "{1041A00E-934D-47b2-8886-DAFF452BD30C}");
            if (status != 0)
            {
                string txt = "Cannot connect device type " + device.PRODUCT_ID + " : " + device.Serial + " : " +
                    "endpoint " + Convert.ToString(pipeInfo.ENDPOINT_ADDRESS & 0xFF, 16);
                throw new System.IO.IOException(txt);
            }

            // The buffer is exactly one maximum packet, so each ReadFromUsb delivers at most one
            // packet.
            BUFFER = new UsbioDataBuffer(PIPE_SIZE = pipeInfo.MAXIMUM_PACKET_SIZE);
            BUFFER.SetNumberOfBytesToTransfer(PIPE_SIZE);
            BUFFER_INDEX = 0;

            INTERRUPT = pipeInfo.PIPE_TYPE == USBIOPipeType.PipeTypeInterrupt;

            if (!INTERRUPT)
            {
                // Workaround for FX2LP problems upon EZ-USB USBIO device startup.
                UsbioDataBuffer BO = new UsbioDataBuffer(PIPE_SIZE);
                // A timeout of 0 is passed and its status is ignored; this read exists only for
                // the startup workaround noted above.
                PIPE.ReadSync(BO, 0);
            }
        }

        public bool MarkSupported()
        {
            return true;
        }

        /// <summary>
        /// Refills the buffer by reading from USB. After repeated failures the pipe is closed.</summary>
        private void ReadFromUsb()
        {
            // Reset first so that a failed or timed-out refill leaves no stale bytes counted as
            // unread.
            BUFFER_INDEX = 0;
            int cnt = 2;
            while (cnt-- > 0)
            {
                // Interrupt pipes use the driver's default wait, which the log below reports as
                // 10000 ms; bulk pipes use TIMEOUT.
                int status = INTERRUPT ? PIPE.ReadSync(BUFFER) : PIPE.ReadSync(BUFFER, TIMEOUT);
                // A timeout returns at once without a retry and leaves the pipe open, so ReadByte
                // decides what happens next.
                if (status == unchecked((int)0xE000100C))
                {
                    Debug.Println("read timeout: " + (INTERRUPT ? 10000 : TIMEOUT));
                    return;
                }
                if (status != 0)
                {
                    Debug.Println("UsbInputStreamSync#readFromUsb(): " + status + " " + cnt);
                    mireria.sys.Utils.Sleep(5);
                }
                else
                {
                    return;
                }
            }
            // Reached only after two non-timeout failures; with PIPE null, ReadByte then returns
            // -1.
            Close();
        }

        public override int ReadByte()
        {
            while (true)
            {
                // Assumes GetBytesTransferred reports what the last read delivered; it is 0 before
                // the first read.
                if (BUFFER_INDEX >= BUFFER.GetBytesTransferred())
                {
                    ReadFromUsb();
                }
                if (BUFFER_INDEX < BUFFER.GetBytesTransferred())
                {
                    sbyte temp = (sbyte)BUFFER.Buffer()[BUFFER_INDEX++];
                    // Masking gives 0 to 255 so a data byte is never confused with the -1 end
                    // marker.
                    return temp & 0xFF;
                }
                else if (PIPE == null)
                {
                    return -1;
                }
                else if (!INTERRUPT)
                {
                    // A bulk pipe that timed out throws; an interrupt pipe loops and waits again
                    // with no limit.
                    throw new System.IO.IOException("Read timed out");
                }
            }
        }

        public override void Close()
        {
            if (PIPE != null)
            {
                PIPE.Close();
                PIPE = null;
            }
        }

        public int Available()
        {
            // Counts only the buffered bytes and never polls the device.
            return BUFFER.GetBytesTransferred() - BUFFER_INDEX;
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

        public override int Read(byte[] buffer, int offset, int count)
        {
            return 0;
        }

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
