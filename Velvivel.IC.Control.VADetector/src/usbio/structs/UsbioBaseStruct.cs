namespace Velvivel.IC.Control.VADetector.usbio.structs
{
	/// <summary>
	/// Base of the driver structures: each turns itself into the driver's little-endian byte
	/// layout and back.
	/// </summary>
	public abstract class UsbioBaseStruct
	{
		public abstract byte[] BuildByteArray();

		public abstract void ParseByteArray(byte[] bytes);
	}
}
