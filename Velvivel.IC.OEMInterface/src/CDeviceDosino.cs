/*
 * Dosino child device that runs on the USB handle of the device that found it and addresses one
 * dosino slot. Construction registers a SYSTEM service, asks the instrument to create a buret
 * process and stores the returned process id as the BURET_SERVICE entry. It then selects the
 * dosino number and reads the serial. Any failed step throws CreateProcessException, so
 * CDevice.CheckDosino rejects the slot. Each runCommand overload it overrides writes the dosino
 * number into parameter -1 of the command before starting it, and dispose deletes the buret
 * process again.
 */
namespace Velvivel.IC.OEMInterface.SourceFiles
{
    /// <summary>
    /// 
    /// </summary>
    sealed class CDeviceDosino : CDevice
    {
        /// <summary>
        /// 
        /// </summary>
        readonly int m_DosinoNr;
        /// <summary>
        /// 
        /// </summary>
        readonly CUsb m_Usb;

        /// <summary>
        /// 
        /// </summary>
        /// <param name="usb"></param>
        /// <param name="devicePool"></param>
        /// <param name="_iDosinoNr"></param>
        /// <param name="strType"></param>
        public CDeviceDosino(CUsb usb, CDevicePool devicePool, int _iDosinoNr, string strType)
            : base(devicePool, false, strType)
        {
            this.m_Usb = usb;
            
            this.m_DosinoNr = _iDosinoNr;

            // Only these functions are handed out by getCommand for this device; any other yields
            // a bare CCommand.
            this.m_AvailableFunctions.Add(FUNCTIONS.GET_CYL_VOLUME);
            this.m_AvailableFunctions.Add(FUNCTIONS.BURET_STATUS);
            this.m_AvailableFunctions.Add(FUNCTIONS.SET_COCK);
            this.m_AvailableFunctions.Add(FUNCTIONS.DO_COCK);
            this.m_AvailableFunctions.Add(FUNCTIONS.ZERO_ADJUST);
            this.m_AvailableFunctions.Add(FUNCTIONS.ADJUST);
            this.m_AvailableFunctions.Add(FUNCTIONS.GO_POS);
            this.m_AvailableFunctions.Add(FUNCTIONS.TO_END);
            this.m_AvailableFunctions.Add(FUNCTIONS.SET_FILL);
            this.m_AvailableFunctions.Add(FUNCTIONS.DO_FILL);
            this.m_AvailableFunctions.Add(FUNCTIONS.SET_EXCHANGE);
            this.m_AvailableFunctions.Add(FUNCTIONS.DO_EXCHANGE);
            this.m_AvailableFunctions.Add(FUNCTIONS.SET_MAKE_STEP);
            this.m_AvailableFunctions.Add(FUNCTIONS.DO_MAKE_STEP);
            this.m_AvailableFunctions.Add(FUNCTIONS.SET_PREP_EMPTY);
            this.m_AvailableFunctions.Add(FUNCTIONS.PREP);
            this.m_AvailableFunctions.Add(FUNCTIONS.EMPTY);
            this.m_AvailableFunctions.Add(FUNCTIONS.C_STOP);
            this.m_AvailableFunctions.Add(FUNCTIONS.C_HOLD);
            this.m_AvailableFunctions.Add(FUNCTIONS.C_CONTINUE);
            this.m_AvailableFunctions.Add(FUNCTIONS.GET_STOP_TYPE);
            this.m_AvailableFunctions.Add(FUNCTIONS.GET_GENERAL_ERROR);
            this.m_AvailableFunctions.Add(FUNCTIONS.GET_SPECIFIC_ERROR);
            this.m_AvailableFunctions.Add(FUNCTIONS.PISTON_POS);
            this.m_AvailableFunctions.Add(FUNCTIONS.VOLUME);
            this.m_AvailableFunctions.Add(FUNCTIONS.COCK_POS);
            this.m_AvailableFunctions.Add(FUNCTIONS.CLEAR_ERROR_STACK);

            // Registered before the first runCommand, since looking up a service that is not
            // registered returns null.
            this.m_Services[SERVICE.SYSTEM] = new CService(this.m_Usb);

            CCommand command = new CCommandCreateProcess();
            // Parameter 0 holds the numeric SERVICE value of the process type to create, and the
            // reply fills iProcessId.
            command.setIntParameter(0, (int)SERVICE.BURET_SERVICE);
            int iProcessId = 0;
            if (!this.runCommand(command, ref iProcessId))
            {
                throw (new CreateProcessException());
            }

            // The buret service carries the new process id, so commands routed to BURET_SERVICE,
            // such as CCommandZeroAdjust, reach this process; dispose deletes it by the same id.
            this.m_Services[SERVICE.BURET_SERVICE] = new CService(this.m_Usb, iProcessId);

            CCommand _command = new CCommandWriteDosinoSelection();
            _command.setIntParameter(0, this.m_DosinoNr);
            // This call goes through the overridden runCommand, so the dosino number is also
            // written into parameter -1.
            if (!this.runCommand(_command))
            {
                throw (new CreateProcessException());
            }

            CCommand command3 = new CCommandDosinoDeviceSerialNumber();
            if (null == command3)
            {
                throw (new CreateProcessException());
            }
            string strSerial = string.Empty;
            if (!this.runCommand(command3, ref strSerial))
            {
                // A failed serial read also aborts construction; CheckDosino catches the exception
                // and reports the slot as failed.
                throw (new CreateProcessException());
            }
            this.SetDeviceSerialNumber(strSerial);
        }

        /// <summary>
        /// 
        /// </summary>
        public override void dispose()
        {
            // Deletes the buret process created in the constructor by its stored id and ignores
            // the result; the USB handle received from the creating device is not closed here.
            CCommandDeleteProcess command = new CCommandDeleteProcess();
            CService pService = this.getService(SERVICE.BURET_SERVICE);
            command.setIntParameter(0, pService.ProcessId);
            this.runCommand(command);
            base.dispose();
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="_function"></param>
        /// <returns></returns>
        public override CCommand getCommand(FUNCTIONS _function)
        {
            return this.IsCommandPossible(_function) ? CCommandFactory.getCommand(_function) : new CCommand();
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public override SERVICE GetSpecificServiceName()
        {
            return SERVICE.BURET_SERVICE;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public override CUsb getUsb()
        {
            return this.m_Usb;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public override bool Init()
        {
            // Returns true without sending anything to the hardware.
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

            // Unlike CDevice.runCommand, a command whose service is NONE is not refused here;
            // getService then returns null for it, since NONE is never registered.
            SERVICE serviceName = pCommand.getServiceID();
            CService pService = this.getService(serviceName);
            // Parameter -1 is overwritten with this dosino's number on every call, so the same
            // command type reaches different dosinos depending on which device runs it.
            pCommand.setIntParameter(-1, this.m_DosinoNr);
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
            pCommand.setIntParameter(-1, this.m_DosinoNr);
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
            // Same stamping; the reply comes back through _f.
            pCommand.setIntParameter(-1, this.m_DosinoNr);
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
            // The by-value string overload of runCommand is not overridden, so a command run
            // through it keeps whatever parameter -1 it already had.
            if (null == pCommand) return false;

            SERVICE serviceName = pCommand.getServiceID();
            CService pService = this.getService(serviceName);
            pCommand.setIntParameter(-1, this.m_DosinoNr);
            return pCommand.startCommand(pService, ref _str);
        }
    }
}
