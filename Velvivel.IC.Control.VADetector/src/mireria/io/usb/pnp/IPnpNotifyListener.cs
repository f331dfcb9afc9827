/*
 * Receives UsbDevice add and remove notices, plus a change signal with no arguments.
 */
namespace Velvivel.IC.Control.VADetector.mireria.io.usb.pnp
{
	public interface IPnpNotifyListener
	{
		void  AddUsbDevice(UsbDevice ud);
		
		void  RemoveUsbDevice(UsbDevice ud);
		
		void  Change();
	}
}
