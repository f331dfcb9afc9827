using Velvivel.IC.Control.VADetector.Utilities;
using System;
using System.Globalization;
using System.Messaging;

namespace Velvivel.IC.Control.VADetector.Components
{
public abstract class ELCDetectorStmtCtrlAbs : SingleSubDevStmtCtrl
{

		public ELCDetectorStmtCtrlAbs(SubroutineCtrlIF subroutineCtrl, SingleSubDevStmtModelIF stmtModel, bool recalc) : base(subroutineCtrl, stmtModel, recalc)
		{
			// Both constructors register the same unit identifier, so either path locks the same
			// sub-device resource.
			createUnitIdentifier(ResLockIF.SUBDEV_ELCDETECTOR);
		}

	protected ELCDetectorStmtCtrlAbs(SubroutineCtrlIF subroutineCtrl, object stmtModel, bool recalc) : base(subroutineCtrl, (SingleSubDevStmtModelIF) stmtModel, recalc)
	{
		createUnitIdentifier(ResLockIF.SUBDEV_ELCDETECTOR);
	}

	/// <summary>
	/// <para>
	/// gets the device adapter, creating it on first use.
	/// </para>
	/// </summary>
	/// 
	/// <param name="deviceControl">may be null.</param>
	/// <param name="methodParameters">may be null.</param>
	/// <returns>device adapter.</returns>
	/// <exception cref="StmtCtrlException">in case of an error</exception>
	protected DevAdapterVaDetectorIF getDevAdapter(CMainControl deviceControl = null, Velvivel.IC.Method.Instruments.Modules.AmperometricDetector methodParameters = null)
	{
		// The adapter is created once and reused until cleanUpRun clears it.
		if (devAdapterELCDetector == null)
		{
			try
			{
				if (methodParameters == null)
				{
					// Without method parameters, a default module supplies the device id and
					// index.
					methodParameters = new Velvivel.IC.Method.Instruments.Modules.AmperometricDetector();
				}
				devAdapterELCDetector = new DevAdapterVaDetector(methodParameters.DeviceID.ToString(CultureInfo.InvariantCulture), methodParameters.Index, deviceControl);
			}
			catch (AdapterException e)
			{
				// On failure the run flag is cleared before the error is turned into a
				// StmtCtrlException.
				setDeviceRun(false);
				throw createStmtCtrlException(getDevStmtHelper().handleAdapterException(e));
			}
		}
		return devAdapterELCDetector;
	}

	/// <summary>
	/// <para>
	/// processMsg - processes arriving messages, handle all CM' messages first.
	/// </para>
	/// </summary>
	/// 
	/// <param name="msg">the message to process</param>
	/// <exception cref="StmtCtrlException">in case of an error</exception>
	
	protected void processMsg(Message msg)
	{
		// Any of the three check messages runs the device and hardware checks, then asks for the
		// hardware reservation.
		if (CompCtrlMsgDefsEnum.CM_START_PRERUN_CHECK.CompareTo(msg) == 0 || CompCtrlMsgDefsEnum.CM_START_PRERUN_CHECK_DETERM.CompareTo(msg) == 0 || CompCtrlMsgDefsEnum.CM_START_HARDWARE_STOP_CHECK.CompareTo(msg) == 0)
		{
			checkDevice();
			checkHardware();
			doSendResHardwareToStmtCtrl();
		}
		else if (CompCtrlMsgDefsEnum.CM_RES_HARDWARE.CompareTo(msg) == 0)
		{
			// OK is sent only when the reservation succeeds; otherwise nothing is sent from here.
			if (reserveHardware())
			{
				sendResHardwareOkToStmtCtrl();
			}
		}
		else if (CompCtrlMsgDefsEnum.CM_RES_HARDWARE_OK.CompareTo(msg) == 0)
		{
			// Observation and monitoring are skipped during a hardware stop check, but work done
			// is sent in both cases.
			if (CompCtrlMsgDefsEnum.CM_START_HARDWARE_STOP_CHECK.CompareTo(getActExtMsgId()) != 0)
			{
				observingCheckDev();
				devMonitoringCheck();
			}

			sendWorkDoneToSubroutineCtrl();
		}
		else if (CompCtrlMsgDefsEnum.CM_LOCK_OK.CompareTo(msg) == 0)
		{
			try
			{
				// Order: subscribe, mark running, set the live panel, then start. A
				// StmtCtrlException clears the run flag and the lock before it is rethrown.
				subscribeStatusEvent();
				subscribeEvents();
				setDeviceRun(true);
				setLivePanel();
				startStmt();
			}
			catch (StmtCtrlException e)
			{
				unsubscribeDevice();
				throw e;
			}
		}
		else if (CompCtrlMsgDefsEnum.CM_STOP_STMT.CompareTo(msg) == 0 || CompCtrlMsgDefsEnum.CM_QUIT_STMT.CompareTo(msg) == 0)
		{
			// Stopping happens only when sending is allowed, and finally unsubscribes even if
			// stopStmt throws. Otherwise only the hardware lock is released. In both cases the
			// base class then handles the message.
			if (isAllowedToSendOnDevice())
			{
				try
				{
					stopStmt();
				}
				finally
				{
					unsubscribeDevice();
				}
			}
			else
			{
				unlockHardware();
			}
			base.processMsg(msg);
		}
		else if (CompCtrlMsgDefsEnum.CM_CANCEL_RES_HARDWARE.CompareTo(msg) == 0)
		{
			cancelResHardware();
			base.processMsg(msg);
		}
		else
		{
			base.processMsg(msg);
		}
	}

	/// <summary>
	/// <para>
	/// subscribe device required events on StatusEvent.
	/// </para>
	/// </summary>
	/// <exception cref="StmtCtrlException">in case no free cell is available.</exception>
	protected abstract void subscribeEvents();

	/// <summary>
	/// <para>
	/// start device specific commands to a given instrument.
	/// </para>
	/// </summary>
	/// <exception cref="StmtCtrlException">in case of an error</exception>
	protected abstract void startStmt();

	/// <summary>
	/// <para>
	/// stops device specific commands from a given instrument.
	/// </para>
	/// </summary>
	/// <exception cref="StmtCtrlException">in case of an error</exception>
	protected abstract void stopStmt();

	/// <summary>
	/// <para>
	/// set a live panel for the own device stmt.
	/// </para>
	/// </summary>
	/// <exception cref="StmtCtrlException">in case of an error</exception>
	protected abstract void setLivePanel();

	/// <summary>
	/// <para>
	/// Gets the data modul services adapter (if exist).
	/// </para>
	/// <para>
	/// Only possible in data modul mode! The method can return null!
	/// </para>
	/// </summary>
	/// 
	/// <returns>the data modul services adapter; null in case of no data modul.</returns>
	protected ELCDetectorStmtDataModulServicesAdapterIF getDataModulService()
	{
		// A null at either step means the data modul mode is not active.
		InstanceCtrlIF instanceCtrl = getSubRoutineCtrlIF().getInstanceCtrlIF();
		if (instanceCtrl == null)
		{
			return null;
		}

		ELCDetectorStmtDataModulServicesAdapterIF serviceAdapter = instanceCtrl.getDataModulServicesAdapter();
		if (serviceAdapter == null)
		{
			return null;
		}

		return serviceAdapter;
	}

	/// <summary>
	/// <para>
	/// cleans up the resources used during the run.
	/// </para>
	/// </summary>
	protected void cleanUpRun()
	{
		base.cleanUpRun();
		// The adapter is released and then cleared, so the next getDevAdapter call creates a new
		// one.
		getDevStmtHelper().releaseDeviceAdapter(devAdapterELCDetector);
		devAdapterELCDetector = null;
	}

	/// <summary>
	/// <para>
	/// subscribes for status events.
	/// </para>
	/// </summary>
	private void subscribeStatusEvent()
	{
	}

	/// <summary>
	/// <para>
	/// unsubscribe the device and unlocks the hardware.
	/// </para>
	/// </summary>
	protected void unsubscribeDevice()
	{
		// The run flag is cleared before the hardware lock is released.
		setDeviceRun(false);
		unlockHardware();
	}

	/// <summary>
	/// <para>
	/// unsubscribe the device and sends a work done message afterwards.
	/// </para>
	/// </summary>
	protected void sendWorkDone()
	{
		// Work done is reported only after the device is unsubscribed.
		unsubscribeDevice();
		sendWorkDoneToSubroutineCtrl();
	}

	/// <summary>
	/// <para>
	/// handles ELCDetector exceptions.
	/// </para>
	/// </summary>
	/// 
	/// <param name="elcdParamException">the exception to handle.</param>
	/// <returns>always null.</returns>
	protected StmtCtrlException handleELCDetectorParamException(VaDetectorParamException elcdParamException)
	{
		return null;
	}

	private static int determineErrorNumber(VaDetectorParamException.Reason reason)
	{
		// Each reason maps to a fixed number from 0 to 10; unknown reasons map to 0, the same as
		// NONE.
		switch (reason)
		{
			case VaDetectorParamException.Reason.NONE:
				return ERROR_NUMBER_NONE;
			case VaDetectorParamException.Reason.SEQUENCEBUFFER_FULL:
				return ERROR_NUMBER_SEQUENCEBUFFER_FULL;
			case VaDetectorParamException.Reason.TIMEOUT_SEND_GO:
				return ERROR_NUMBER_TIMEOUT_SEND_GO;
			case VaDetectorParamException.Reason.TOO_MANY_FLEX_STEPS:
				return ERROR_NUMBER_TOO_MANY_FLEX_STEPS;
			case VaDetectorParamException.Reason.INVALID_FLEX_STEP:
				return ERROR_NUMBER_INVALID_FLEX_STEP;
			case VaDetectorParamException.Reason.COPY_PARAMETER:
				return ERROR_NUMBER_COPY_PARAMETER;
			case VaDetectorParamException.Reason.ADJUST_NOT_VALID:
				return ERROR_NUMBER_ADJUST_NOT_VALID;
			case VaDetectorParamException.Reason.PARAM_NOT_VALID:
				return ERROR_NUMBER_PARAM_NOT_VALID;
			case VaDetectorParamException.Reason.START_NOT_VALID:
				return ERROR_NUMBER_START_NOT_VALID;
			case VaDetectorParamException.Reason.STOP_NOT_VALID:
				return ERROR_NUMBER_STOP_NOT_VALID;
			case VaDetectorParamException.Reason.INVALID_STATE_DATA:
				return ERROR_NUMBER_INVALID_STATE_DATA;
			default:
				return ERROR_NUMBER_NONE;
		}
	}

	/// <summary>
	/// <para>
	/// handles ELCDetector validation exceptions.
	/// </para>
	/// </summary>
	/// 
	/// <param name="validationException">the exception to handle</param>
	/// <returns>always null.</returns>
	protected StmtCtrlException handleELCDetectorValidationException(ValidationException validationException)
	{
		return null;
	}

	private static int ERROR_NUMBER_NONE = 0;
	private static int ERROR_NUMBER_SEQUENCEBUFFER_FULL = 1;
	private static int ERROR_NUMBER_TIMEOUT_SEND_GO = 2;
	private static int ERROR_NUMBER_TOO_MANY_FLEX_STEPS = 3;
	private static int ERROR_NUMBER_INVALID_FLEX_STEP = 4;
	private static int ERROR_NUMBER_COPY_PARAMETER = 5;
	private static int ERROR_NUMBER_ADJUST_NOT_VALID = 6;
	private static int ERROR_NUMBER_PARAM_NOT_VALID = 7;
	private static int ERROR_NUMBER_START_NOT_VALID = 8;
	private static int ERROR_NUMBER_STOP_NOT_VALID = 9;
	private static int ERROR_NUMBER_INVALID_STATE_DATA = 10;

		/// <summary>
		/// <para>
		/// the Adapter to VaDetector Services.
		/// </para>
		/// </summary>
		private DevAdapterVaDetectorIF devAdapterELCDetector;
	}
}
