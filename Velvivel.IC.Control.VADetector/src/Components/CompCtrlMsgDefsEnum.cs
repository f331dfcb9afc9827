/*
 * Control message codes, numbered 0 to 56 without gaps in declaration order. CM_UNDEFINED is 0, so
 * a default-initialised value is undefined rather than a real command.
 */
namespace Velvivel.IC.Control.VADetector.Components {
	public enum CompCtrlMsgDefsEnum {
		CM_UNDEFINED = 0,
		CM_START_PRERUN_CHECK = 1,
		CM_START_HARDWARE_STOP_CHECK = 2,
		CM_START_PRERUN_CHECK_DETERM = 3,
		CM_START_COND = 4,
		CM_RECALC_PREPARE = 5,
		CM_STATE_STMT_INFO = 6,
		CM_DEVICE_ERROR = 7,
		CM_GO_POSTCOND = 8,
		CM_START_TITRATION = 9,
		CM_CANCEL_RES_HARDWARE = 10,
		CM_START_NORMAL_SUBROUTINE = 11,
		CM_START_NORMAL_SUBROUTINE_OK = 12,
		CM_LIVE_STMT_PARAMS = 13,
		CM_SEND_COMMON_MSG = 14,
		/// <summary>
		/// CM_STATE_TERMINATE_ALL and CM_STATE_TERMINATE each have a _FINISHED partner numbered one
		/// above it.
		/// </summary>
		CM_STATE_TERMINATE_ALL = 15,
		CM_STATE_TERMINATE_ALL_FINISHED = 16,
		CM_STATE_TERMINATE = 17,
		CM_STATE_TERMINATE_FINISHED = 18,
		CM_STATE_STMT = 19,
		CM_FINISH_STMT = 20,
		CM_WORK_DONE_OK_STMT = 21,
		CM_START_STMT = 22,
		CM_STOP_STMT = 23,
		CM_HOLD_STMT = 24,
		CM_QUIT_SUBROUTINE = 25,
		CM_HOLD_STMT_OR_SUBROUTINE = 26,
		CM_CONT_STMT_OR_SUBROUTINE = 27,
		CM_CONT_STMT = 28,
		CM_QUIT_STMT = 29,
		CM_START_COND_STMT = 30,
		CM_STATE_STMT_READY_TO_COND = 31,
		CM_LOOP_DEFINITION = 32,
		CM_FINISH_SUBROUTINE = 33,
		CM_START_SUBROUTINE = 34,
		CM_HOLD_SUBROUTINE = 35,
		CM_CONT_SUBROUTINE = 36,
		CM_STOP_SUBROUTINE = 37,
		CM_STATE_SUBROUTINE = 38,
		CM_STATE_SUBROUTINE_TIME_STMT = 39,
		CM_STATE_START_ALL = 40,
		CM_START_HARDWARE = 41,
		CM_STOP_HARDWARE = 42,
		CM_START_HARDWARE_INIT = 43,
		CM_START_HARDWARE_POSTRUN = 44,
		CM_START_SEND_PARAMS = 45,
		CM_DEVICE_CONNECTION_LOST = 46,
		/// <summary>
		/// Some codes share a stem, such as CM_LOCK, CM_LOCK_OK and CM_LOCK_EVENT, or
		/// CM_RES_HARDWARE and its _OK and _EVENT forms. Each number is set explicitly, so adding a
		/// member does not shift the others, but any number that has been stored or sent must keep
		/// its value.
		/// </summary>
		CM_LOCK = 47,
		CM_LOCK_OK = 48,
		CM_LOCK_EVENT = 49,
		CM_RES_HARDWARE = 50,
		CM_RES_HARDWARE_OK = 51,
		CM_RES_HARDWARE_EVENT = 52,
		CM_LIVE_EVENT = 53,
		CM_RECEIVE_MNETEVENT = 54,
		CM_STOP_ALL_AFFECTED_DEVICES = 55,
		CM_STOP_ALL_MATCH_LEVELSENSOR_DEVICES = 56,
	}
}
