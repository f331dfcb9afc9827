/*
 * Represents the pH module as a root device with its own USB connection, one system service and
 * two available functions. The constructor reads the serial number and throws
 * CreateProcessException when that fails, so every returned object has its serial set. Subdevices
 * given the connection through getUsb share it until dispose closes it.
 */
namespace Velvivel.IC.OEMInterface.SourceFiles
{
    /// <summary>
    /// 
    /// </summary>
    sealed class CDevicePhModule : CDevice
    {
        readonly CUsb m_Usb;

        public CDevicePhModule(CDevicePool devicePool, string strType)
            : base(devicePool, true, strType)
        {
            // The pH module opens its own USB connection, and dispose closes it.
            this.m_Usb = new CUsb((int)PID.PID_867_pH_Module);

            this.m_AvailableFunctions.Add(FUNCTIONS.GET_PROGRAM_VERSION);
            this.m_AvailableFunctions.Add(FUNCTIONS.CLEAR_ERROR_STACK);
            this.m_Services[SERVICE.SYSTEM] = new CService(this.m_Usb);

            CCommand command = new CCommandDeviceSerialNumber();
            if (null == command)
            {
                throw (new CreateProcessException());
            }
            string strSerial = string.Empty;
            // The module is created only if its serial number can be read; otherwise the
            // constructor throws.
            if (!this.runCommand(command, ref strSerial))
            {
                // No caller ever receives the half-built object, so the connection must be
                // released before throwing.
                this.m_Usb.Close();
                throw (new CreateProcessException());
            }

            this.SetDeviceSerialNumber(strSerial);
        }

        public override void dispose()
        {
            this.m_Usb.Close();
            base.dispose();
        }


        public override CCommand getCommand(FUNCTIONS _function)
        {
            // Functions not in the available list yield a plain CCommand instead of a
            // factory-built command.
            return this.IsCommandPossible(_function) ? CCommandFactory.getCommand(_function) : new CCommand();
        }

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
