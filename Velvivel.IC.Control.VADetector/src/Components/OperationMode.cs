/*
 * Operation modes; OFF is 0 and so the default.
 */
namespace Velvivel.IC.Control.VADetector.Components {
	public enum OperationMode {
		OFF = 0,
		POT = 1,
		GAL = 2,
	}
}
