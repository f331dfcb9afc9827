/*
 * One PAD input step: a duration and a single voltage.
 */
namespace Velvivel.IC.Control.VADetector.Components {
	public interface PADInputStepModelIF {
		int getStepDuration();

		double getStepVoltage();
	}
}
