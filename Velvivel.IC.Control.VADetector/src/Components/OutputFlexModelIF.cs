/*
 * Output model that adds only a step list to OutputModelIF.
 */
using System.Collections.Generic;

namespace Velvivel.IC.Control.VADetector.Components {
	public interface OutputFlexModelIF : OutputModelIF {
		List<OutputStepModelIF> getSteps();
	}
}
