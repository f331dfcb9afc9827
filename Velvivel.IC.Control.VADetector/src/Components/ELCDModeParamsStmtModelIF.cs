/*
 * Statement model that produces an InputBaseModelIF from AmperometricDetector method parameters.
 */
using Velvivel.IC.Method.Instruments.Modules;

namespace Velvivel.IC.Control.VADetector.Components {
	public interface ELCDModeParamsStmtModelIF : SingleSubDevStmtModelIF {
		InputBaseModelIF getInputModel(AmperometricDetector methodParameters);
	}
}
