/*
 * Callback type accepted by DevAdapterIF.subscribeEvent; it takes an MNetEvent.
 */
namespace Velvivel.IC.Control.VADetector.Components {
	public interface MNetEventReceiver {
		void handleMNetEvent(MNetEvent @event);
	}
}
