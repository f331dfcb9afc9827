/*
 * Cycle-time and cycle-count bounds added to GenericMode's ranges.
 */
namespace Velvivel.IC.Control.VADetector.Components {
	public interface CVMode : GenericMode {
		int getMinCycleTime();

		int getMaxCycleTime();

		int getMaxNumberOfCyles();

		int getMinNumberOfCycles();
	}
}
