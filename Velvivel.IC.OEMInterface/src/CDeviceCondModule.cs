/*
 * Conductivity module that acts as a root device and opens its own USB connection by product id.
 * Its constructor registers a SYSTEM service on that connection, allows only the program version
 * and error stack functions, and reads the serial number. If that read fails, it closes the USB
 * and throws CreateProcessException. The handle returned by getUsb is the one that child devices
 * found by Scan share.
 */
namespace Velvivel.IC.OEMInterface.SourceFiles
{
    /// <summary>
    /// 
    /// </summary>
    sealed class CDeviceCondModule : CDevice
    {
        /// <summary>
        /// 
        /// </summary>
        readonly CUsb m_Usb;

        /// <summary>
        /// 
        /// </summary>
        /// <param name="devicePool"></param>
        /// <param name="strType"></param>
        public CDeviceCondModule(CDevicePool devicePool, string strType)
            : base(devicePool, true, strType)
        {
            this.m_Usb = new CUsb((int)PID.PID_856_Conductivity_Module);

            this.m_AvailableFunctions.Add(FUNCTIONS.GET_PROGRAM_VERSION);
            this.m_AvailableFunctions.Add(FUNCTIONS.CLEAR_ERROR_STACK);
            this.m_Services[SERVICE.SYSTEM] = new CService(this.m_Usb);

            CCommand command = new CCommandDeviceSerialNumber();
            if (null == command)
            {
                throw (new CreateProcessException());
            }
            string strSerial = string.Empty;
            if (!this.runCommand(command, ref strSerial))
            {
                this.m_Usb.Close();
                // The handle is closed before throwing, because a failed constructor leaves no
                // object whose dispose could close it.
                throw (new CreateProcessException());
            }
            this.SetDeviceSerialNumber(strSerial);
        }

        /// <summary>
        /// 
        /// </summary>
        public override void dispose()
        {
            // Closes the USB this instance opened, then clears the service map in the base class.
            this.m_Usb.Close();
            base.dispose();
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="_function"></param>
        /// <returns></returns>
        public override CCommand getCommand(FUNCTIONS _function)
        {
            return (this.IsCommandPossible(_function) ? CCommandFactory.getCommand(_function) : new CCommand());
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
            return this.PowerOnReset();
        }
    }
}
