using System.Threading;
using Velvivel.IC.Control.VADetector.usbio.structs;

namespace Velvivel.IC.Control.VADetector.usbio
{
	/// <summary>
	/// A pipe with a helper thread that sends buffers: the thread hands each buffer of its pool to
	/// ProcessBuffer to be filled, then writes what it holds. Subclasses fill the buffers and
	/// decide what a failed transfer means (BufErrorHandler).
	/// </summary>
	public abstract class UsbIoWriter : UsbIoPipe
	{
		/// <summary>Wait for the driver to finish one buffer, in milliseconds.</summary>
		private const int WRITE_TIMEOUT = 10000;

		protected internal Thread USB_IO_THREAD;

		private UsbIoBuf[] mBuffers = new UsbIoBuf[0];
		private volatile bool mTerminate;
		private int mMaxIoErrorCount;

		/// <summary>Called on the helper thread with the next buffer; fills it with the data to send.</summary>
		public abstract void ProcessBuffer(UsbIoBuf buf);

		/// <summary>Called on the helper thread after a buffer could not be sent.</summary>
		public virtual void BufErrorHandler(UsbIoBuf buf)
		{
		}

		/// <summary>Called on the helper thread when it ends.</summary>
		public virtual void OnThreadExit()
		{
		}

		public void AllocateBuffers(int sizeOfBuffer, int numberOfBuffers)
		{
			UsbIoBuf[] buffers = new UsbIoBuf[numberOfBuffers];
			for (int i = 0; i < numberOfBuffers; i++)
			{
				buffers[i] = new UsbIoBuf(sizeOfBuffer);
			}
			mBuffers = buffers;
		}

		public void FreeBuffers()
		{
			mBuffers = new UsbIoBuf[0];
		}

		/// <summary>
		/// Starts the helper thread. It ends after maxIoErrorCount failed transfers in a row; 0
		/// means it never ends for errors.
		/// </summary>
		public void StartThread(int maxIoErrorCount)
		{
			mMaxIoErrorCount = maxIoErrorCount;
			mTerminate = false;
			USB_IO_THREAD = new Thread(ThreadRoutine);
			USB_IO_THREAD.IsBackground = true;
			USB_IO_THREAD.Start();
		}

		/// <summary>Tells the helper thread to end and waits until it has.</summary>
		public void ShutdownThread()
		{
			mTerminate = true;
			Thread thread = USB_IO_THREAD;
			if (thread != null && thread != Thread.CurrentThread)
			{
				thread.Join();
			}
		}

		private void ThreadRoutine()
		{
			int errors = 0;
			int next = 0;
			try
			{
				while (!mTerminate && mBuffers.Length > 0)
				{
					UsbIoBuf buf = mBuffers[next];
					next = (next + 1) % mBuffers.Length;
					ProcessBuffer(buf);
					if (mTerminate)
					{
						break;
					}
					if (buf.NUMBER_OF_BYTES_TO_TRANSFER <= 0)
					{
						continue;
					}
					UsbioDataBuffer data = new UsbioDataBuffer(buf.SIZE);
					System.Array.Copy(buf.BUFFER_MEM, data.Buffer(), buf.NUMBER_OF_BYTES_TO_TRANSFER);
					data.SetNumberOfBytesToTransfer(buf.NUMBER_OF_BYTES_TO_TRANSFER);
					buf.STATUS = WriteSync(data, WRITE_TIMEOUT);
					buf.BYTES_TRANSFERRED = data.GetBytesTransferred();
					buf.OPERATION_FINISHED = true;
					if (buf.STATUS == 0)
					{
						errors = 0;
						continue;
					}
					BufErrorHandler(buf);
					if (mMaxIoErrorCount > 0 && ++errors >= mMaxIoErrorCount)
					{
						break;
					}
				}
			}
			catch (ThreadInterruptedException)
			{
			}
			finally
			{
				OnThreadExit();
			}
		}
	}
}
