/*
 * Measurement channel codes 0 to 7; TEMADC is 0 and so the default.
 */
namespace Velvivel.IC.Control.VADetector.Components {
	public enum MeasChanel {
		TEMADC = 0,
		GROB = 1,
		FEIN = 2,
		TP_AC = 3,
		TP_UPOT = 4,
		TP_AC_SH = 5,
		TP_UFI = 6,
		_0V = 7,
	}
}
