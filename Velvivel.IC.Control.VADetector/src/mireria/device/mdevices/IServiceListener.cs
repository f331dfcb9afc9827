/*
 * Declares a callback that receives ServiceItem objects one at a time.
 */
namespace Velvivel.IC.Control.VADetector.mireria.device.mdevices
{
	public interface IServiceListener
	{
		void processItem(ServiceItem item);
	}
}
