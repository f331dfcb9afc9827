/*
 * DC-mode parameters: potential, range ID, range list string and damping flag.
 */
namespace Velvivel.IC.Control.VADetector.Components {
	public interface ELCDDCModeParamsIF : DBELCDModeParamsIF {
		double getvDcPotential();

		Range getRangeID();

		VString getvRanges();

		bool getvDamping();
	}
}
