/*
 * Mode values 0 to 3; CV is 0 and so the default.
 */
namespace Velvivel.IC.Control.VADetector.Components {
	public enum ELCDMode {
		CV = 0,
		DC = 1,
		PAD = 2,
		IPAD = 3,
	}
}
