/*
 * IPAD-mode parameters: measurement start and end times, the step list and its count, and range
 * data.
 */
using System.Collections.Generic;

namespace Velvivel.IC.Control.VADetector.Components {
	public interface ELCDIPADModeParamsIF : DBELCDModeParamsIF {
		VNumber getvMeasStartTime();

		VNumber getvMeasEndTime();

		List<ELCDIPADStepIF> getIpadSteps();

		int getStepCount();

		Range getRangeID();

		VString getvRanges();
	}
}
