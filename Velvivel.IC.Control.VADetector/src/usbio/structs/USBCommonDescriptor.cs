namespace Velvivel.IC.Control.VADetector.usbio.structs
{
	/// <summary>
	/// The two bytes every USB descriptor starts with: its length and its type.
	/// </summary>
	public class USBCommonDescriptor
	{
		public byte B_LENGTH;
		public byte B_DESCRIPTOR_TYPE;

		/// <summary>
		/// Reads the two header bytes; fewer than two bytes leave the fields as they are.
		/// </summary>
		public virtual void ParseByteArray(byte[] bytes)
		{
			if (bytes.Length >= 2)
			{
				B_LENGTH = bytes[0];
				B_DESCRIPTOR_TYPE = bytes[1];
			}
		}
	}
}
