/*
 * Opens the FTDI device through a new FTDI instance, returns its serial number without the first
 * two characters, and closes the device only when the read reported FT_OK; otherwise the string is
 * returned unchanged.
 */
namespace Velvivel.IC.RCNet.Alias
{
    public static class UsbDeviceHelper
    {
        private static FTDI ftdi;

        public static string DiscoverAliasDevice()
        {
            ftdi = new FTDI();
            string serialNumber;
            var status = ftdi.GetSerialNumber(out serialNumber);

            if (status == FT_STATUS.FT_OK)
            {
                serialNumber = serialNumber.Substring(2);
                ftdi.Close();
            }
               
            
            return serialNumber;

        }
    }
}
