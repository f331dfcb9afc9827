namespace Velvivel.IC.Control.VADetector.Components
{
	/// <summary>
	/// Receives the service items of the nodes it registered for (USBService.addServiceListener); each item comes as a copy.
	/// </summary>
	public interface ServiceListener
	{
		void processItem(USBServiceItem item);
	}
}
