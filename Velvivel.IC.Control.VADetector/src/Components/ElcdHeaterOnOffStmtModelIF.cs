/*
 * Heater statement parameters: an on flag, a temperature and a temperature-monitoring flag.
 */
namespace Velvivel.IC.Control.VADetector.Components {
	public interface ElcdHeaterOnOffStmtModelIF : SingleSubDevStmtModelIF {
		BoolParam getIsOn();

		DoubleParam getTemp();

		BoolParam getIsMonitoringTemp();
	}
}
