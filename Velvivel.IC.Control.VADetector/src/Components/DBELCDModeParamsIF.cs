/*
 * Common base for mode parameter sets; it tells which ELCDMode a set belongs to.
 */
namespace Velvivel.IC.Control.VADetector.Components {
	public interface DBELCDModeParamsIF {
		ELCDMode getElcdMode();
	}
}
