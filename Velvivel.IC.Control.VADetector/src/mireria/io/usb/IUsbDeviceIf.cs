/*
 * Describes a USB device that offers output, input and event streams.
 */
using System.IO;
namespace Velvivel.IC.Control.VADetector.mireria.io.usb
{
	public interface IUsbDeviceIf
	{
		int InstanceNumber
		{
			get;
			
		}
		
		Stream OutputStream
		{
			get;
			
		}
		
		Stream InputStream
		{
			get;
			
		}
		
		Stream EventStream
		{
			get;
			
		}
		
		/// <summary>
		/// Setter only, so callers cannot read the timeout back.
		/// </summary>
		int ReadTimeout
		{
			set;
			
		}
		
		void  Close();
	}
}
