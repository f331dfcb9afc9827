/*
 * Two feedback settings; V_2 is 0 and so the default.
 */
namespace Velvivel.IC.Control.VADetector.Components {
	public enum FeedbackMode {
		V_2 = 0,
		INF = 1,
	}
}
