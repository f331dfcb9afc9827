/*
 * Declares add and remove callbacks that carry no device argument.
 */
namespace Velvivel.IC.Control.VADetector.usbio
{
	public interface IPnPNotifyInterface
	{
		void  OnAdd();
		
		void  OnRemove();
	}
}
