/*
 * DC input model: a voltage and a damping flag, beside the inherited range.
 */
namespace Velvivel.IC.Control.VADetector.Components {
	public interface DCInputModelIF : InputBaseModelIF {
		double getVoltage();

		bool isDamping();
	}
}
