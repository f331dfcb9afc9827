/*
 * One PAD step. Its typed lowercase clone() is a separate member from ICloneable.Clone.
 */
using System;

namespace Velvivel.IC.Control.VADetector.Components {
	public interface ELCDPADStepIF : ICloneable {
		int getCumulatedMeasDuration();

		void setCumulatedMeasDuration(int stepStart);

		VNumber getvStepDuration();

		VNumber getvPotential();

		ELCDPADStepIF clone();
	}
}
