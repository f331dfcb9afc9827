/*
 * PAD input: a step list plus one measurement duration.
 */
using System.Collections.Generic;

namespace Velvivel.IC.Control.VADetector.Components {
	public interface PADInputModelIF : InputBaseModelIF {
		List<PADInputStepModelIF> getSteps();

		int getMeasureDuration();
	}
}
