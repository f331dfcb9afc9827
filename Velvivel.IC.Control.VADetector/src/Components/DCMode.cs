/*
 * Adds a single cycle time to GenericMode's ranges.
 */
namespace Velvivel.IC.Control.VADetector.Components {
	public interface DCMode : GenericMode {
		int getCycleTime();
	}
}
