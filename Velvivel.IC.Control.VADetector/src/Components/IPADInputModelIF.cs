/*
 * IPAD input: a step list plus measurement start and end times as ints.
 */
using System.Collections.Generic;

namespace Velvivel.IC.Control.VADetector.Components {
	public interface IPADInputModelIF : InputBaseModelIF {
		List<IPADInputStepModelIF> getSteps();

		int getMeasureStartTime();

		int getMeasureEndTime();
	}
}
