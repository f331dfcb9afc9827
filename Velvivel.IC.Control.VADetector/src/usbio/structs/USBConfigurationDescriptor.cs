namespace Velvivel.IC.Control.VADetector.usbio.structs
{
	/// <summary>
	/// One descriptor out of a configuration descriptor set; only its common header is read.
	/// </summary>
	public class USBConfigurationDescriptor:USBCommonDescriptor
	{
	}
}
