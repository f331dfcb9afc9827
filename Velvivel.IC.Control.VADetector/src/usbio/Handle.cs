namespace Velvivel.IC.Control.VADetector.usbio
{
	/// <summary>
	/// Holds the driver handle of an opened device; zero means not open.
	/// </summary>
	public class Handle
	{
		private long handle;

		public long GetHandle()
		{
			return handle;
		}

		public void SetHandle(long value)
		{
			handle = value;
		}
	}
}
