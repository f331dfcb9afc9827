using System.Runtime.InteropServices;

namespace Velvivel.IC.Control.VADetector.usbio.structs
{
	/// <summary>
	/// Driver structures that are marshalled as a whole (UsbIo.GetConfigurationInfo): the pipes of
	/// the current configuration.
	/// </summary>
	public static class IOStructs
	{
		/// <summary>Most pipes a configuration can report.</summary>
		public const int USBIO_MAX_PIPES = 32;

		/// <summary>Transfer type of a pipe, as coded in the endpoint's bmAttributes.</summary>
		public enum USBIOPipeType
		{
			PipeTypeInterrupt = 3,
		}

		[StructLayout(LayoutKind.Sequential)]
		public struct USBIOPipeConfigurationInfo
		{
			public USBIOPipeType PIPE_TYPE;
			public int MAXIMUM_TRANSFER_SIZE;
			public short MAXIMUM_PACKET_SIZE;
			/// <summary>Endpoint address; bit 7 set (negative here) marks an IN endpoint.</summary>
			public sbyte ENDPOINT_ADDRESS;
		}

		[StructLayout(LayoutKind.Sequential)]
		public struct USBIOConfigurationInfo
		{
			/// <summary>How many entries of PIPE_INFO are valid.</summary>
			public int NB_OF_PIPES;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = USBIO_MAX_PIPES)]
			public USBIOPipeConfigurationInfo[] PIPE_INFO;
		}
	}
}
