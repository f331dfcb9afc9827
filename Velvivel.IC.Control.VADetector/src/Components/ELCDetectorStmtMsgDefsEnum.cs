/*
 * Detector statement message codes 0 to 4, with CM_MEASEVENT at 0.
 */
namespace Velvivel.IC.Control.VADetector.Components {
	public enum ELCDetectorStmtMsgDefsEnum {
		CM_MEASEVENT = 0,
		CM_STATUS_EVENT = 1,
		CM_ERROR_EVENT = 2,
		CM_WAIT_TIME_UP = 3,
		CM_STATE_HEATER_TOLERANCE = 4,
	}
}
