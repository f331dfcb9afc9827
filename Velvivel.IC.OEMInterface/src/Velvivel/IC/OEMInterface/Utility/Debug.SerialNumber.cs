using System.IO;
using log4net.Appender;

namespace Velvivel.IC.OEMInterface.Utility
{
    partial class Debug
    {
        /// <summary>
        /// Puts the device serial number into the names of this module's log files, once: the first
        /// non-empty number, e.g. 1234, turns "OEM.log" into "OEM_1234.log"; later ones are ignored.
        /// </summary>
        private void SetSerialNumber(string serialNumber)
        {
            if (serialNumberSet || string.IsNullOrEmpty(serialNumber) || driverLoggerforAppenders == null) return;

            foreach (var appender in driverLoggerforAppenders.Appenders)
            {
                var fileAppender = appender as FileAppender;
                if (fileAppender == null || string.IsNullOrEmpty(fileAppender.File)) continue;

                fileAppender.File = Path.Combine(Path.GetDirectoryName(fileAppender.File),
                    Path.GetFileNameWithoutExtension(fileAppender.File) + "_" + serialNumber + Path.GetExtension(fileAppender.File));
                fileAppender.ActivateOptions();
            }
            serialNumberSet = true;
        }
    }
}
