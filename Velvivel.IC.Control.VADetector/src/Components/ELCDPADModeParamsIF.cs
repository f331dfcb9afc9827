/*
 * PAD-mode parameters: measurement duration, the step list and its count, and range data.
 */
using System.Collections.Generic;

namespace Velvivel.IC.Control.VADetector.Components {
	public interface ELCDPADModeParamsIF : DBELCDModeParamsIF {
		VNumber getvMeasDuration();

		List<ELCDPADStepIF> getPadSteps();

		int getStepCount();

		Range getRangeID();

		VString getvRanges();
	}
}
