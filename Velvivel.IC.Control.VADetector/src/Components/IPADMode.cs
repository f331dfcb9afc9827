/*
 * Adds a step-count limit and a maximum cycle time to GenericMode.
 */
namespace Velvivel.IC.Control.VADetector.Components {
	public interface IPADMode : GenericMode {
		int getMaxSteps();

		int getMaxCycleTime();
	}
}
