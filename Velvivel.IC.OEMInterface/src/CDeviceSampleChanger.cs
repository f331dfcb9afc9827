namespace Velvivel.IC.OEMInterface.SourceFiles
{
    /// <summary>
    ///     Class to communicate with a sample changer root device.
    /// </summary>
    /// <remarks>Take ownership of the given USB object.</remarks>
    internal class CDeviceSampleChanger : CDevice
    {
        /// <summary>
        ///     Constructor of a CDeviceSampleChanger.
        /// </summary>
        /// <param name="devicePool">Device pool to register remote boxes at.</param>
        /// <param name="strType">The "702" value.</param>
        /// <param name="iProductID">The corresponding product ID from the CUsb enumeration.</param>
        public CDeviceSampleChanger(CDevicePool devicePool, string strType, int iProductID) :
            base(devicePool, true, strType)
        {
            // create new USB device
            m_Usb = new CUsb(iProductID);


            // add all "available functions" this device type is capable of!
            m_AvailableFunctions.Add(FUNCTIONS.GET_PROGRAM_VERSION);
            // getCommand accepts only functions listed here. Anything else yields an empty
            // CCommand.
            m_AvailableFunctions.Add(FUNCTIONS.RACK_WRITE);
            m_AvailableFunctions.Add(FUNCTIONS.RACK_WRITE_GO);
            m_AvailableFunctions.Add(FUNCTIONS.CHANGER_STATUS);
            m_AvailableFunctions.Add(FUNCTIONS.LIFT);
            m_AvailableFunctions.Add(FUNCTIONS.MOVE);
            m_AvailableFunctions.Add(FUNCTIONS.SWING);
            m_AvailableFunctions.Add(FUNCTIONS.GET_GENERAL_ERROR);
            m_AvailableFunctions.Add(FUNCTIONS.GET_SPECIFIC_ERROR);
            m_AvailableFunctions.Add(FUNCTIONS.RACK_RESET);
            m_AvailableFunctions.Add(FUNCTIONS.LIFT_INFO);
            m_AvailableFunctions.Add(FUNCTIONS.SWINGHEAD_INFO);
            m_AvailableFunctions.Add(FUNCTIONS.CONFIG_WRITE);
            m_AvailableFunctions.Add(FUNCTIONS.CONFIG_WRITE_GO);
            m_AvailableFunctions.Add(FUNCTIONS.CONFIG_READ);
            m_AvailableFunctions.Add(FUNCTIONS.CONFIG_READ_LOG);
            m_AvailableFunctions.Add(FUNCTIONS.RACK_INFO);
            m_AvailableFunctions.Add(FUNCTIONS.RACK_CODE);
            m_AvailableFunctions.Add(FUNCTIONS.CHANGER_STIRRER);
            m_AvailableFunctions.Add(FUNCTIONS.PUMP);
            m_AvailableFunctions.Add(FUNCTIONS.VALVE);
            m_AvailableFunctions.Add(FUNCTIONS.C_STOP);
            m_AvailableFunctions.Add(FUNCTIONS.C_HOLD);
            m_AvailableFunctions.Add(FUNCTIONS.C_CONTINUE);
            m_AvailableFunctions.Add(FUNCTIONS.CLEAR_ERROR_STACK);
            m_AvailableFunctions.Add(FUNCTIONS.INIT_POS);


            // add services
            m_Services[SERVICE.SYSTEM] = new CService(m_Usb, 0);
            // Process 0 is the system service and process 1 is the changer service. CService uses
            // these numbers as the prefix of every tree path.
            m_Services[SERVICE.CHANGER_SERVICE] = new CService(m_Usb, 1);


            // get the serial number of this root device
            // - it is not neccessary to set the remote box parameter because a root device has no
            // logical remote box number
            var command = new CCommandDeviceSerialNumber();
            // A constructor call never returns null in C#, so this branch never runs.
            if (command == null)
            {
                throw new CreateProcessException();
            }

            var strSN = string.Empty;

            // The serial number is read with the base class runCommand, so no remote box parameter
            // is set. The services must be registered before this point, or the query has no
            // service to use.
            if (base.runCommand(command, ref strSN) == false)
            {
                m_Usb.Close();
                throw new CreateProcessException();
            }

            // save the serial number
            this.SetDeviceSerialNumber(strSN);
        }

        /// <summary>
        ///     The USB object for this device
        /// </summary>
        private readonly CUsb m_Usb;


        /// <summary>
        ///     Destroy the instance of a device by the closing the USB connection.
        /// </summary>
        public override void dispose()
        {
            // close usb connections
            m_Usb.Close();
            // The USB connection is closed before the base dispose runs. Sub devices that borrow
            // this USB object must be disposed first, as DisconnectDevice does.
            base.dispose();
        }


        /// <summary>
        ///     create a new instance of a command object, which represent the FUNCTION
        /// </summary>
        /// <param name="_function">the function to call</param>
        /// <returns>a usb command object</returns>
        public override CCommand getCommand(FUNCTIONS _function)
        {
            if (IsCommandPossible(_function))
            {
                return CCommandFactory.getCommand(_function);
            }
            return new CCommand();
        }


        /// <summary>
        ///     Returns the service ID of the specific service, that should be
        ///     used for sending AE commands.
        /// </summary>
        /// <returns>Service ID of the specific service</returns>
        public override SERVICE GetSpecificServiceName()
        {
            return SERVICE.CHANGER_SERVICE;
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
        ///     split the initialisation to only have a read out of the item known by the device
        /// </summary>
        /// <returns>false, otherwise, if the one of devices could be read out</returns>
        public override bool Init()
        {
            // perform a power on reset
            if (!PowerOnReset(0))
            {
                // If the power-on reset fails, Init returns false and no wait is made.
                return false;
            }

            // wait for state change
            this.WaitForReady(9800, 200);

            // The result of WaitForReady is ignored, so Init reports success even if the device is
            // not yet ready. InitDevicePool polls IsReady afterwards.
            return true;
        }
    }
}
