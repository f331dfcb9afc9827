/*
 * One IPAD input step: a duration with start and end voltages.
 */
namespace Velvivel.IC.Control.VADetector.Components {
	public interface IPADInputStepModelIF {
		int getStepDuration();

		double getStepStartVoltage();

		double getStepEndVoltage();
	}
}
