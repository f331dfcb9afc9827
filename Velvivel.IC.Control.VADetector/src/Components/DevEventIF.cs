/*
 * Identity of a device event: a device ID plus an index.
 */
namespace Velvivel.IC.Control.VADetector.Components {
	public interface DevEventIF {
		string getDeviceId();

		int getIndex();
	}
}
