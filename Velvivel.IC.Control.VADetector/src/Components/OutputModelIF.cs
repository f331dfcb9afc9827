/*
 * Common output: range settings, the cell voltage after stop, and the measurement mode.
 */
namespace Velvivel.IC.Control.VADetector.Components {
	public interface OutputModelIF {
		RangeSettingsIF getRangeSettings();

		double getCellVoltageAfterStop();

		ELCDOutputParamOptionsIF.MeasMode getMeasMode();
	}
}
