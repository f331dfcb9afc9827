/*
 * Root of the input models; each one exposes a single Range.
 */
namespace Velvivel.IC.Control.VADetector.Components {
	public interface InputBaseModelIF {
		Range getRange();
	}
}
