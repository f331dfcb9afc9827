/*
 * Command kinds as integer codes; NONE is 0, so an unset value reads as NONE.
 */
namespace Velvivel.IC.Control.VADetector.Components {
	public enum CommandType {
		NONE = 0,
		DETECTOR_FLEX = 1,
		DETECTOR_SCAN_2 = 2,
	}
}
