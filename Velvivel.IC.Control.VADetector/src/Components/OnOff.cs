/*
 * Switch state taken by the temperature controller and actuator setters.
 */
namespace Velvivel.IC.Control.VADetector.Components {
	public enum OnOff {
		OFF = 0,
		ON = 1,
	}
}
