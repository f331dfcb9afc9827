/*
 * Converts an InputBaseModelIF into an OutputModelIF.
 */
namespace Velvivel.IC.Control.VADetector.Components {
	public interface ModelTransformerIF {
		OutputModelIF transform(InputBaseModelIF inputModel);
	}
}
