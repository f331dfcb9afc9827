namespace Velvivel.IC.Control.VADetector.mireria.io.usb
{
	using System;
	using usbio;
	using usbio.structs;

	/// <summary>
	/// Reads one endpoint of a configured device packet by packet and hands the bytes out one at
	/// a time; the counterpart of UsbWriter. Registered with the device so Close stops it.
	/// </summary>
	public class UsbReader : UsbIoPipe
	{
		/// <summary>Wait for one packet in milliseconds, shared by all readers.</summary>
		private static int TIMEOUT = 1000;

		private readonly UsbioDataBuffer mBuffer;
		private int mIndex;
		private bool mTerminated;

		public static int ReadTimeout
		{
			set
			{
				TIMEOUT = value;
			}
		}

		// device must be in CONFIGURED state !
		public UsbReader(UsbDevice device, sbyte endpointNumber)
		{
			IOStructs.USBIOConfigurationInfo config = new IOStructs.USBIOConfigurationInfo();
			device.GetConfigurationInfo(ref config);

			IOStructs.USBIOPipeConfigurationInfo pipeInfo = new IOStructs.USBIOPipeConfigurationInfo();
			for (int i = 0; i < config.NB_OF_PIPES; i++)
			{
				pipeInfo = config.PIPE_INFO[i];
				if (pipeInfo.ENDPOINT_ADDRESS == endpointNumber)
				{
					break;
				}
			}

			if (pipeInfo.ENDPOINT_ADDRESS != endpointNumber
				|| Bind(device.InstanceNumber, pipeInfo.ENDPOINT_ADDRESS, UsbDefs.DEVICE_LIST_HANDLE, UsbDefs.GUID) != 0)
			{
				throw new System.IO.IOException("Cannot connect device type " + device.PRODUCT_ID + " : " + device.Serial
					+ " : endpoint " + Convert.ToString(pipeInfo.ENDPOINT_ADDRESS & 0xff, 16));
			}

			device.AddReader(this);
			mBuffer = new UsbioDataBuffer(pipeInfo.MAXIMUM_PACKET_SIZE);
		}

		/// <summary>Bytes received and not yet read; the device is not asked.</summary>
		public int Available()
		{
			return mBuffer.GetBytesTransferred() - mIndex;
		}

		/// <summary>The next byte (0 to 255), or -1 when the reader is stopped or nothing came in time.</summary>
		public int Read()
		{
			lock (this)
			{
				if (Available() <= 0)
				{
					mIndex = 0;
					if (mTerminated || ReadSync(mBuffer, TIMEOUT) != 0 || mBuffer.GetBytesTransferred() == 0)
					{
						return -1;
					}
				}
				return mBuffer.Buffer()[mIndex++];
			}
		}

		public int Read(sbyte[] b)
		{
			return Read(b, 0, b.Length);
		}

		/// <summary>Reads up to len bytes into b from off; returns how many, or -1 if none came.</summary>
		public int Read(sbyte[] b, int off, int len)
		{
			int count = 0;
			while (count < len)
			{
				// After the first byte only what is already buffered is taken, so a read does
				// not wait for a second packet.
				if (count > 0 && Available() <= 0)
				{
					break;
				}
				int c = Read();
				if (c < 0)
				{
					break;
				}
				b[off + count++] = (sbyte)c;
			}
			return count == 0 && len > 0 ? -1 : count;
		}

		/// <summary>Stops reading and releases the endpoint; later reads return -1.</summary>
		public void ShutdownThread()
		{
			mTerminated = true;
			lock (this)
			{
				Close();
			}
		}
	}
}
