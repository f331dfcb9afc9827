using System.Globalization;

namespace Velvivel.IC.OEMInterface.SourceFiles
{
    /// <summary>
    ///     represent the data of a pooled remote box devices and handles the communication
    /// </summary>
    internal sealed class CDeviceRemoteBox : CDevice
    {
        /// <summary>
        ///     Constructor of a CDeviceremoteBox
        /// </summary>
        /// <param name="usb">USB object</param>
        /// <param name="devicePool">device pool to register remote boxes</param>
        /// <param name="_iRemoteBoxNr">the logical remote box id</param>
        /// <param name="strType">the '702' value</param>
        /// <param name="strBaseSerieNumber">serial number of dependent device plus a number</param>
        public CDeviceRemoteBox(CUsb usb, CDevicePool devicePool, int _iRemoteBoxNr, string strType,
            string strBaseSerieNumber) : base(devicePool, false, strType)
        {
            // The USB object belongs to the root device. The remote box only borrows it, which is
            // why there is no dispose override here that closes it.
            m_Usb = usb;
            m_RemoteBoxNr = _iRemoteBoxNr;

            // add available functions
            m_AvailableFunctions.Add(FUNCTIONS.REMOTEBOX_OUTPUT);
            m_AvailableFunctions.Add(FUNCTIONS.REMOTEBOX_INPUT);
            m_AvailableFunctions.Add(FUNCTIONS.CLEAR_ERROR_STACK);

            // add system services
            m_Services[SERVICE.SYSTEM] = new CService(m_Usb, 0);

            // SerialNumber automatically deduced from the master serial number with an incremented number
            var strSN = strBaseSerieNumber + (_iRemoteBoxNr + 1).ToString(CultureInfo.InvariantCulture);
            // Example: base "1234" with box number 0 gives "12341". The serial number is only
            // derived, and no command is sent to the device.
            SetDeviceSerialNumber(strSN);
        }

        /// <summary>
        ///     The remote box number of this remote box.
        /// </summary>
        /// <remarks>The changer knows up to eight remote boxes.</remarks>
        public readonly int m_RemoteBoxNr;

        /// <summary>
        ///     The USB of the corresponding RootDevice for this device.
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
        ///     Nothing to do for the remote box
        /// </summary>
        /// <returns>true</returns>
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
            // The remote box number is written into parameter -1 before every send. This routes
            // the command through the root's USB connection to this box.
            if (pCommand == null)
            {
                return false;
            }

            var serviceId = pCommand.getServiceID();
            var cService = getService(serviceId);

            // set the remote box number
            pCommand.setIntParameter(-1, m_RemoteBoxNr);

            return pCommand.startCommand(cService);
        }

        /// <summary>
        ///     run the command given
        /// </summary>
        /// <param name="pCommand">the command.</param>
        /// <param name="_i">int response value</param>
        /// <returns>true, if the usb command could be transmitted, false otherwise</returns>
        public override bool runCommand(CCommand pCommand, ref int _i)
        {
            // The same routing as the plain overload: the box number goes into parameter -1 before
            // the command is sent.
            if (pCommand == null)
            {
                return false;
            }

            var serviceId = pCommand.getServiceID();
            var cService = getService(serviceId);

            // set the remote box number
            pCommand.setIntParameter(-1, m_RemoteBoxNr);

            return pCommand.startCommand(cService, ref _i);
        }

        /// <summary>
        ///     run the command given
        /// </summary>
        /// <param name="pCommand">the command.</param>
        /// <param name="_f">float response value</param>
        /// <returns>true, if the usb command could be transmitted, false otherwise</returns>
        public override bool runCommand(CCommand pCommand, ref float _f)
        {
            // The same routing as the plain overload: the box number goes into parameter -1 before
            // the command is sent.
            if (pCommand == null)
            {
                return false;
            }

            var serviceId = pCommand.getServiceID();
            var cService = getService(serviceId);

            // set the remote box number
            pCommand.setIntParameter(-1, m_RemoteBoxNr);

            return pCommand.startCommand(cService, ref _f);
        }

        /// <summary>
        ///     run the command given
        /// </summary>
        /// <param name="pCommand">the command.</param>
        /// <param name="_str">string response value</param>
        /// <returns>true, if the usb command could be transmitted, false otherwise</returns>
        public override bool runCommand(CCommand pCommand, ref string _str)
        {
            // The same routing as the plain overload: the box number goes into parameter -1 before
            // the command is sent.
            if (pCommand == null)
            {
                return false;
            }

            var serviceId = pCommand.getServiceID();
            var cService = getService(serviceId);

            // set the remote box number
            pCommand.setIntParameter(-1, m_RemoteBoxNr);

            return pCommand.startCommand(cService, ref _str);
        }
    }
}
