/*
 * Module list with a single member, at 0.
 */
namespace Velvivel.IC.Control.VADetector.Components {
	public enum ModuleEnum {
		ELC_DETECTOR = 0,
	}
}
