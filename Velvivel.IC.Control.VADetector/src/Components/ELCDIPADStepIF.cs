/*
 * One IPAD step. Implementers supply both ICloneable.Clone and the typed lowercase clone(), which
 * C# treats as separate members.
 */
using System;

namespace Velvivel.IC.Control.VADetector.Components {
	public interface ELCDIPADStepIF : ICloneable {
		int getCumulatedMeasDuration();

		void setCumulatedMeasDuration(int stepStart);

		VNumber getvStepDuration();

		VNumber getvStartPotential();

		VNumber getvEndPotential();

		ELCDIPADStepIF clone();
	}
}
