using System;
using System.Threading;
using USBIOCOMLib;
using Velvivel.IC.Control.VADetector.usbio.structs;

namespace Velvivel.IC.Control.VADetector.usbio
{
	/// <summary>
	/// One endpoint (pipe) of a device, bound through its own USBIO interface object. Reads and
	/// writes are synchronous: they return once the driver reports completion or the timeout ends.
	/// </summary>
	public class UsbIoPipe
	{
		/// <summary>Status returned when a transfer does not complete in time.</summary>
		public const int USBIO_ERR_TIMEOUT = unchecked((int)0xE000100C);

		/// <summary>Wait of ReadSync without a timeout, in milliseconds.</summary>
		private const int DEFAULT_TIMEOUT = 10000;

		private const int NUMBER_OF_BUFFERS = 2;
		private const int MAX_ERROR_COUNT = 5;
		private const int USER_CONTEXT = 0x12BABE34;

		private USBIOInterfaceClass mPipe;
		private readonly AutoResetEvent mReadComplete = new AutoResetEvent(false);
		private readonly AutoResetEvent mWriteStatus = new AutoResetEvent(false);
		private bool mReading;
		private bool mWriting;

		/// <summary>
		/// Opens device deviceNumber of the interface class interfaceGuid and binds this pipe to
		/// endpointAddress. Returns the driver status, 0 when bound.
		/// </summary>
		public int Bind(int deviceNumber, sbyte endpointAddress, long deviceList, string interfaceGuid)
		{
			int sc;
			USBIOInterfaceClass pipe = new USBIOInterfaceClass();
			int numberOfDevices;
			pipe.EnumerateDevices(interfaceGuid, out numberOfDevices);
			if (deviceNumber >= numberOfDevices)
			{
				return (int)USBIOCOM_ERR_CODES.USBIOCOM_ERR_DEVICE_NOT_FOUND;
			}
			pipe.OpenDevice(deviceNumber, out sc);
			if (sc == 0)
			{
				pipe.Bind(deviceNumber, (byte)endpointAddress, out sc);
			}
			if (sc != 0)
			{
				pipe.CloseDevice();
				return sc;
			}
			pipe.ReadComplete += delegate { mReadComplete.Set(); };
			pipe.WriteStatusAvailable += delegate { mWriteStatus.Set(); };
			mPipe = pipe;
			return 0;
		}

		/// <summary>Releases the endpoint; the device stays open until Close.</summary>
		public void Unbind()
		{
			if (mPipe != null)
			{
				AbortPipe();
				mPipe.Unbind();
			}
		}

		/// <summary>Cancels the transfers in progress on this pipe.</summary>
		public void AbortPipe()
		{
			if (mPipe == null)
			{
				return;
			}
			if (mReading)
			{
				mPipe.StopReading();
				mReading = false;
			}
			if (mWriting)
			{
				mPipe.StopWriting();
				mWriting = false;
			}
		}

		public void Close()
		{
			if (mPipe != null)
			{
				Unbind();
				mPipe.CloseDevice();
				mPipe = null;
			}
		}

		public int ReadSync(UsbioDataBuffer buf)
		{
			return ReadSync(buf, DEFAULT_TIMEOUT);
		}

		/// <summary>
		/// Reads at most NumberOfBytesToTransfer bytes into buf; BytesTransferred tells how many
		/// came. Returns USBIO_ERR_TIMEOUT when nothing arrives within timeout milliseconds.
		/// </summary>
		public int ReadSync(UsbioDataBuffer buf, int timeout)
		{
			int sc = (int)USBIOCOM_ERR_CODES.USBIOCOM_ERR_DEVICE_NOT_FOUND;
			buf.SetBytesTransferred(0);
			if (mPipe == null)
			{
				return sc;
			}
			if (!mReading)
			{
				mPipe.StartReading(buf.GetNumberOfBytesToTransfer(), NUMBER_OF_BUFFERS, MAX_ERROR_COUNT, out sc);
				if (sc != 0)
				{
					return sc;
				}
				mReading = true;
			}
			DateTime end = DateTime.Now.AddMilliseconds(timeout);
			while (true)
			{
				Array data = new byte[buf.GetNumberOfBytesToTransfer()];
				int count;
				mPipe.ReadData(ref data, out count, out sc);
				if (sc == 0 && count > 0)
				{
					count = Math.Min(count, Math.Min(data.Length, buf.Buffer().Length));
					Array.Copy(data, buf.Buffer(), count);
					buf.SetBytesTransferred(count);
					return 0;
				}
				TimeSpan left = end - DateTime.Now;
				if (left <= TimeSpan.Zero || !mReadComplete.WaitOne(left))
				{
					return USBIO_ERR_TIMEOUT;
				}
			}
		}

		/// <summary>
		/// Sends the first NumberOfBytesToTransfer bytes of buf and waits up to timeout
		/// milliseconds for the driver's write status.
		/// </summary>
		public int WriteSync(UsbioDataBuffer buf, int timeout)
		{
			int sc = (int)USBIOCOM_ERR_CODES.USBIOCOM_ERR_DEVICE_NOT_FOUND;
			buf.SetBytesTransferred(0);
			if (mPipe == null)
			{
				return sc;
			}
			if (!mWriting)
			{
				mPipe.StartWriting(buf.Buffer().Length, NUMBER_OF_BUFFERS, MAX_ERROR_COUNT, 1, out sc);
				if (sc != 0)
				{
					return sc;
				}
				mWriting = true;
			}
			int count = Math.Min(buf.GetNumberOfBytesToTransfer(), buf.Buffer().Length);
			byte[] bytes = new byte[count];
			Array.Copy(buf.Buffer(), bytes, count);
			Array data = bytes;
			mWriteStatus.Reset();
			mPipe.WriteData(ref data, USER_CONTEXT, out sc);
			if (sc != 0)
			{
				return sc;
			}
			if (!mWriteStatus.WaitOne(timeout))
			{
				return USBIO_ERR_TIMEOUT;
			}
			int context;
			mPipe.GetWriteStatus(out context, out sc);
			if (sc == 0)
			{
				buf.SetBytesTransferred(count);
			}
			return sc;
		}
	}
}
