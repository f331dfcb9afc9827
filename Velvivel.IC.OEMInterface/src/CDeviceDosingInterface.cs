/*
 * Represents a root device with its own USB connection, opened by product ID, plus one system
 * service and two available functions. The constructor reads the serial number; if that fails, it
 * closes the connection and throws CreateProcessException. Subdevices reuse the connection through
 * getUsb, and dispose closes it.
 */
namespace Velvivel.IC.OEMInterface.SourceFiles
{
    /// <summary>
    /// 
    /// </summary>
    sealed class CDeviceDosingInterface : CDevice
    {
        readonly CUsb m_Usb;

        public CDeviceDosingInterface(CDevicePool devicePool, string strType)
            : base(devicePool, true, strType)
        {
            // Opens this interface's own USB connection, which dosing subdevices reuse.
            this.m_Usb = new CUsb((int)PID.PID_846_Dosing_Interface);

            this.m_AvailableFunctions.Add(FUNCTIONS.GET_PROGRAM_VERSION);
            this.m_AvailableFunctions.Add(FUNCTIONS.CLEAR_ERROR_STACK);
            // Registered before the serial number query because runCommand looks up services only
            // in this dictionary.
            this.m_Services[SERVICE.SYSTEM] = new CService(this.m_Usb);

            CCommand command = new CCommandDeviceSerialNumber();
            if (null == command)
            {
                throw (new CreateProcessException());
            }
            string strSerial = string.Empty;
            // If the serial number cannot be read, construction throws and the interface is not
            // created.
            if (!this.runCommand(command, ref strSerial))
            {
                // Closed here because a throwing constructor returns no object whose dispose could
                // close it later.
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
            return this.IsCommandPossible(_function) ? CCommandFactory.getCommand(_function) : new CCommand();
        }

        public override CUsb getUsb()
        {
            return this.m_Usb;
        }

        public override bool Init()
        {
            // PowerOnReset with its default wait of 0 only sends the reset, so success means just
            // that the command was accepted.
            return this.PowerOnReset();
        }
    }
}
