/*
 * CV output: a step list, the start and two zenith voltages, the step voltage and timing, and the
 * total number of cycles.
 */
using System.Collections.Generic;

namespace Velvivel.IC.Control.VADetector.Components {
	public interface OutputCVModelIF : OutputModelIF {
		List<OutputStepModelIF> getSteps();

		double getStartVoltage();

		double getFirstZenithVoltage();

		double getSecondZenithVoltage();

		double getStepVoltage();

		double getStepTime();

		double getStepShiftEndTime();

		double getStepMeasStartTime();

		double getStepMeasEndTime();

		int getTotalNumberOfCycles();
	}
}
