/*
 * Measuring input child device for one input on the creating device's USB. Type "11" gets pH,
 * voltage, polarisation and temperature functions, and type "13" gets conductivity. Only one
 * measuring process exists at a time: m_curMeasMode names its SERVICE. When getCommand is asked
 * for a measuring function, it stops and deletes the current process, then creates one for the
 * requested mode. Construction reads the serial number, sends a sensor setting query and starts
 * the default mode, pH for "11" and conductivity for "13", throwing CreateProcessException at any
 * failure. Each overridden runCommand writes the input number into parameter -1.
 */
using System;

namespace Velvivel.IC.OEMInterface.SourceFiles
{
	/// <summary>
	/// 
	/// </summary>
	internal sealed class CDeviceMeasInput : CDevice
	{
		/// <summary>
		/// 
		/// </summary>
		readonly int m_iMeasInput;
		/// <summary>
		/// 
		/// </summary>
		readonly CUsb m_Usb;

		/// <summary>
		/// 
		/// </summary>
		private SERVICE m_curMeasMode;

		/// <summary>
		/// 
		/// </summary>
		/// <param name="usb"></param>
		/// <param name="devicePool"></param>
		/// <param name="iMeasInput"></param>
		/// <param name="strType"></param>
		public CDeviceMeasInput(CUsb usb, CDevicePool devicePool, int iMeasInput, string strType)
			: base(devicePool, false, strType)
		{
			m_Usb = usb;
			m_iMeasInput = iMeasInput;

			// NONE means no measuring process exists yet; ClearCreateMeasService and dispose check
			// for it before stopping or deleting one.
			this.m_curMeasMode = SERVICE.NONE;

			this.m_AvailableFunctions.Add(FUNCTIONS.GET_GENERAL_ERROR);
			this.m_AvailableFunctions.Add(FUNCTIONS.GET_SPECIFIC_ERROR);
			this.m_AvailableFunctions.Add(FUNCTIONS.CLEAR_ERROR_STACK);
			this.m_AvailableFunctions.Add(FUNCTIONS.C_STOP);
			this.m_AvailableFunctions.Add(FUNCTIONS.C_HOLD);
			this.m_AvailableFunctions.Add(FUNCTIONS.C_CONTINUE);
			this.m_AvailableFunctions.Add(FUNCTIONS.GET_MEASVAL_MEAS);
			this.m_AvailableFunctions.Add(FUNCTIONS.GET_MEASVAL_TIME);
			this.m_AvailableFunctions.Add(FUNCTIONS.GET_MEASVAL_TEMP);
			this.m_AvailableFunctions.Add(FUNCTIONS.GET_MEASRES_TIME);
			this.m_AvailableFunctions.Add(FUNCTIONS.GET_MEASRES_TEMPMEAS);
			this.m_AvailableFunctions.Add(FUNCTIONS.GET_MEASRES_TEMPINIT);
			this.m_AvailableFunctions.Add(FUNCTIONS.GET_MEASRES_TEMPFINAL);
			this.m_AvailableFunctions.Add(FUNCTIONS.GET_MEASRES_MEASINIT);
			this.m_AvailableFunctions.Add(FUNCTIONS.GET_MEASRES_MEASFINAL);
			// Adding an entry a second time does not change lookups, since IsCommandPossible only
			// asks whether any entry matches.
			this.m_AvailableFunctions.Add(FUNCTIONS.GET_MEASRES_TIME);

			if (strType.Equals("11"))
			{
				m_AvailableFunctions.Add(FUNCTIONS.MEAS_PH);
				m_AvailableFunctions.Add(FUNCTIONS.MEAS_U);
				m_AvailableFunctions.Add(FUNCTIONS.MEAS_IPOL);
				m_AvailableFunctions.Add(FUNCTIONS.MEAS_UPOL);
				m_AvailableFunctions.Add(FUNCTIONS.MEAS_T);

				m_AvailableFunctions.Add(FUNCTIONS.MEAS_PH_STATUS);
				m_AvailableFunctions.Add(FUNCTIONS.MEAS_U_STATUS);
				m_AvailableFunctions.Add(FUNCTIONS.MEAS_IPOL_STATUS);
				m_AvailableFunctions.Add(FUNCTIONS.MEAS_UPOL_STATUS);
				m_AvailableFunctions.Add(FUNCTIONS.MEAS_T_STATUS);
			}
			else if (strType.Equals("13"))
			{
				m_AvailableFunctions.Add(FUNCTIONS.MEAS_COND);
				m_AvailableFunctions.Add(FUNCTIONS.MEAS_COND_STATUS);
			}
			else
			{
				// Any other type string aborts construction with CreateProcessException before any
				// command is sent.
				throw(new CreateProcessException());
			}

			this.m_Services[SERVICE.SYSTEM] = new CService(m_Usb);

			CCommand command = new CCommandMeasInputSerialNumber();
			string strSerial = string.Empty;

			// The overridden runCommand writes the same input number into parameter -1 again, so
			// both settings agree.
			command.setIntParameter(-1, iMeasInput);

			if (!this.runCommand(command, ref strSerial))
			{
				throw(new CreateProcessException());
			}

			this.SetDeviceSerialNumber(strSerial);

			CCommand sensorQuery = new CCommandQuery();
			string sensorSetting = "0.Sys.Info.Assembly.Meas.";
			// Input 0 selects "0" and any other number selects "1"; for input 1 the string becomes
			// 0.Sys.Info.Assembly.Meas.1.TSensor=pt1000.
			sensorSetting += (m_iMeasInput == 0)? "0": "1";
			sensorSetting += ".TSensor=pt1000";

			sensorQuery.setStringParameter(0, sensorSetting);
			string sensorReply = string.Empty;
			// Only the success of the query is checked; sensorReply is not examined.
			if (!this.runCommand(sensorQuery, ref sensorReply))
			{
				throw(new CreateProcessException());
			}

			// Starts the default measuring process; this is the first point where m_curMeasMode
			// leaves NONE.
			this.HandleMeasProcess((strType.Equals("11"))? FUNCTIONS.MEAS_PH: FUNCTIONS.MEAS_COND);
		}

		/// <summary>
		/// 
		/// </summary>
		public override void dispose()
		{
			// Only an active measuring process needs deleting, and the USB handle is left open.
			if (this.m_curMeasMode != SERVICE.NONE)
			{
				CCommandDeleteProcess command = new CCommandDeleteProcess();
				CService pService = this.getService(this.m_curMeasMode);
				command.setIntParameter(0, pService.ProcessId);
				this.runCommand(command);
			}
			base.dispose();
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="_function"></param>
		/// <returns></returns>
		public override CCommand getCommand(FUNCTIONS _function)
		{
			if (!this.IsCommandPossible(_function))
			{
				return new CCommand();
			}

			// Switching happens as a side effect of fetching the command. Asking for MEAS_U while
			// in pH mode deletes the pH process and creates a MEAS_U one before the command is
			// returned. Asking for the current mode again recreates its process as well.
			this.HandleMeasProcess(_function);

			return CCommandFactory.getCommand(_function);
		}

		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		public override SERVICE GetSpecificServiceName()
		{
			// NONE until the constructor's first HandleMeasProcess succeeds, then the active
			// measuring service.
			return m_curMeasMode;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		public override CUsb getUsb()
		{
			return m_Usb;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		public override bool Init()
		{
			return true;
		}


		/// <summary>
		/// 
		/// </summary>
		/// <param name="pCommand"></param>
		/// <returns></returns>
		public override bool runCommand(CCommand pCommand)
		{
			if (null == pCommand) return false;

			SERVICE serviceName = pCommand.getServiceID();
			CService pService = this.getService(serviceName);
			// Parameter -1 is set to this input's number on every call, whatever the command held
			// before.
			pCommand.setIntParameter(-1, m_iMeasInput);
			return pCommand.startCommand(pService);
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="pCommand"></param>
		/// <param name="_i"></param>
		/// <returns></returns>
		public override bool runCommand(CCommand pCommand, ref int _i)
		{
			if (null == pCommand) return false;

			SERVICE serviceName = pCommand.getServiceID();
			CService pService = this.getService(serviceName);
			// Same stamping as the parameterless overload; the reply comes back through _i.
			pCommand.setIntParameter(-1, m_iMeasInput);
			return pCommand.startCommand(pService, ref _i);
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="pCommand"></param>
		/// <param name="_f"></param>
		/// <returns></returns>
		public override bool runCommand(CCommand pCommand, ref float _f)
		{
			if (null == pCommand) return false;

			SERVICE serviceName = pCommand.getServiceID();
			CService pService = this.getService(serviceName);
			pCommand.setIntParameter(-1, m_iMeasInput);
			return pCommand.startCommand(pService, ref _f);
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="pCommand"></param>
		/// <param name="_str"></param>
		/// <returns></returns>
		public override bool runCommand(CCommand pCommand, ref string _str)
		{
			if (null == pCommand) return false;

			SERVICE serviceName = pCommand.getServiceID();
			CService pService = this.getService(serviceName);
			pCommand.setIntParameter(-1, m_iMeasInput);
			return pCommand.startCommand(pService, ref _str);
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="NewService"></param>
		private void ClearCreateMeasService(SERVICE NewService)
		{
			if (this.m_curMeasMode != SERVICE.NONE)
			{
				// Fetching C_STOP through getCommand does not recurse into another switch, because
				// HandleMeasProcess maps C_STOP to NONE and does nothing.
				CCommand command = this.getCommand(FUNCTIONS.C_STOP);
				// The stop is aimed at the current mode's service, so it reaches the process about
				// to be deleted.
				command.setServiceID(this.m_curMeasMode);
				this.runCommand(command);

				CCommand deleteCommand = new CCommandDeleteProcess();

				CService service = this.getService(this.m_curMeasMode);
				deleteCommand.setIntParameter(0, service.ProcessId);
				// The stop and delete results are ignored; the old service entry is removed
				// regardless.
				this.runCommand(deleteCommand);

				this.removeService(this.m_curMeasMode);
			}

			// The mode is updated before the create request, and its SERVICE value also serves as
			// the process type in parameter 0.
			this.m_curMeasMode = NewService;
			CCommand createCommand = new CCommandCreateProcess();
			createCommand.setIntParameter(0, (int)this.m_curMeasMode);
			int processId = 0;
			if (!this.runCommand(createCommand, ref processId))
			{
				throw(new CreateProcessException());
			}
			// The new CService holds the process id that dispose and the next switch use to delete
			// this process.
			this.m_Services[this.m_curMeasMode] = new CService(this.m_Usb, processId);
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="RequiredFunction"></param>
		private void HandleMeasProcess(FUNCTIONS RequiredFunction)
		{
			SERVICE NewService = SERVICE.NONE;
			// Only the six measuring functions map to a service; any other function, such as
			// C_STOP or a GET_MEASVAL query, leaves NewService at NONE and keeps the current
			// process.
			switch (RequiredFunction)
			{
			case FUNCTIONS.MEAS_PH:
				NewService = SERVICE.MEAS_PH_SERVICE;
				break;

			case FUNCTIONS.MEAS_U:
				NewService = SERVICE.MEAS_U_SERVICE;
				break;

			case FUNCTIONS.MEAS_IPOL:
				NewService = SERVICE.MEAS_IPOL_SERVICE;
				break;

			case FUNCTIONS.MEAS_UPOL:
				NewService = SERVICE.MEAS_UPOL_SERVICE;
				break;

			case FUNCTIONS.MEAS_T:
				NewService = SERVICE.MEAS_T_SERVICE;
				break;

			case FUNCTIONS.MEAS_COND:
				NewService = SERVICE.MEAS_COND_SERVICE;
				break;
			}

			if (NewService != SERVICE.NONE)
			{
				this.ClearCreateMeasService(NewService);
			}
		}
	}
}
