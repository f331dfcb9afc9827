/*
 * Callback that receives a device's ID and its new DevStateIF.State.
 */
namespace Velvivel.IC.Control.VADetector.Components {
	public interface DevStateListener {
		void devStateChanged(string deviceId, DevStateIF.State newState);
	}
}
