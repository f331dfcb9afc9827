namespace Velvivel.IC.OEMInterface.SourceFiles
{
    /// <summary>
    ///     represent the data of a pooled stirrer devices and handles the communication
    /// </summary>
    internal sealed class CDeviceStirrer : CDevice
    {
        /// <summary>
        ///     Constructor of a CDeviceStirrer
        /// </summary>
        /// <param name="usb">USB object</param>
        /// <param name="devicePool">device pool to register remote boxes</param>
        /// <param name="_iStirrerNo">the logical remote box id</param>
        /// <param name="strType">the '679' value</param>
        public CDeviceStirrer(CUsb usb, CDevicePool devicePool, int _iStirrerNo, string strType) : base(devicePool, false, strType)
        {
            // The USB object belongs to the root device and is borrowed here, so the stirrer does
            // not close it.
            m_Usb = usb;
            m_iStirrerNr = _iStirrerNo;

            // add available functions
            m_AvailableFunctions.Add(FUNCTIONS.STIRRER);
            m_AvailableFunctions.Add(FUNCTIONS.CLEAR_ERROR_STACK);

            // The stirrer uses only the system service, process 0.
            m_Services[SERVICE.SYSTEM] = new CService(m_Usb, 0);

            // load the serial number
            var command = new CCommandStirrerDeviceSerialNumber();
            // A constructor call never returns null in C#, so this branch never runs.
            if (command == null)
            {
                throw new CreateProcessException();
            }

            var strSN = "";

            // This is this.runCommand, so the stirrer number is set on the command before the
            // serial number is read. That is why m_iStirrerNr is assigned above first.
            if (this.runCommand(command, ref strSN) == false)
            {
                throw new CreateProcessException();
            }

            // save the serial number
            this.SetDeviceSerialNumber(strSN);
        }

        /// <summary>
        ///     The stirrer number of this device.
        /// </summary>
        private readonly int m_iStirrerNr;

        /// <summary>
        ///     The Usb object of this device.
        /// </summary>
        private readonly CUsb m_Usb;


        /// <summary>
        ///     create a new instance of a command object, which represent the FUNCTION
        /// </summary>
        /// <param name="_function">the function to call</param>
        /// <returns>a usb command object</returns>
        public override CCommand getCommand(FUNCTIONS _function)
        {
            // An unsupported function gives an empty CCommand instead of null.
            if (IsCommandPossible(_function))
            {
                return CCommandFactory.getCommand(_function);
            }
            return new CCommand();
        }

        /// <summary>
        ///     get the device usb object
        /// </summary>
        /// <returns>device usb object</returns>
        public override CUsb getUsb()
        {
            return m_Usb;
        }

        /// <summary>
        ///     no init, only a read out take part here
        /// </summary>
        /// <returns>true, otherwise, if the one of devices could be read out</returns>
        public override bool Init()
        {
            // no init
            return true;
        }

        /// <summary>
        ///     run the command given
        /// </summary>
        /// <param name="pCommand">the command.</param>
        /// <returns>true, if the usb command could be transmitted, false otherwise</returns>
        public override bool runCommand(CCommand pCommand)
        {
            // The stirrer number is put in parameter -1 before every send, the same way remote
            // boxes are addressed.
            if (pCommand == null)
            {
                return false;
            }

            var serviceId = pCommand.getServiceID();
            var cService = getService(serviceId);

            // set the remote box number
            pCommand.setIntParameter(-1, m_iStirrerNr);

            return pCommand.startCommand(cService);
        }

        /// <summary>
        ///     run the command given
        /// </summary>
        /// <param name="pCommand">the command.</param>
        /// <param name="_i">integer value</param>
        /// <returns>true, if the usb command could be transmitted, false otherwise</returns>
        public override bool runCommand(CCommand pCommand, ref int _i)
        {
            // The same routing as the plain overload: the stirrer number goes into parameter -1
            // before the command is sent.
            if (pCommand == null)
            {
                return false;
            }

            var serviceId = pCommand.getServiceID();
            var cService = getService(serviceId);

            // set the remote box number
            pCommand.setIntParameter(-1, m_iStirrerNr);

            return pCommand.startCommand(cService, ref _i);
        }

        /// <summary>
        ///     run the command given
        /// </summary>
        /// <param name="pCommand">the command.</param>
        /// <param name="_f">float value</param>
        /// <returns>true, if the usb command could be transmitted, false otherwise</returns>
        public override bool runCommand(CCommand pCommand, ref float _f)
        {
            // The same routing as the plain overload: the stirrer number goes into parameter -1
            // before the command is sent.
            if (pCommand == null)
            {
                return false;
            }

            var serviceId = pCommand.getServiceID();
            var cService = getService(serviceId);

            // set the remote box number
            pCommand.setIntParameter(-1, m_iStirrerNr);

            return pCommand.startCommand(cService, ref _f);
        }

        /// <summary>
        ///     run the command given
        /// </summary>
        /// <param name="pCommand">the command.</param>
        /// <param name="_str">string value</param>
        /// <returns>true, if the usb command could be transmitted, false otherwise</returns>
        public override bool runCommand(CCommand pCommand, ref string _str)
        {
            // The same routing as the plain overload: the stirrer number goes into parameter -1
            // before the command is sent.
            if (pCommand == null)
            {
                return false;
            }

            var serviceId = pCommand.getServiceID();
            var cService = getService(serviceId);

            // set the remote box number
            pCommand.setIntParameter(-1, m_iStirrerNr);

            return pCommand.startCommand(cService, ref _str);
        }
    }
}
