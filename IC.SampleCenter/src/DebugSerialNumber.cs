using System.IO;
using System.Linq;
using log4net.Appender;

namespace IC.SampleCenter
{
    internal partial class Debug
    {
        /// <summary>
        /// Puts the instrument's serial number into the names of the driver logger's log files, so
        /// SampleCenter.log becomes SampleCenter_1234.log. An empty serial number changes nothing; a file that
        /// already carries the number is left as it is, since the appenders are shared by the
        /// per-thread instances.
        /// </summary>
        private void SetSerialNumber(string serialNumber)
        {
            if (string.IsNullOrEmpty(serialNumber) || driverLoggerforAppenders == null)
            {
                return;
            }

            foreach (var appender in driverLoggerforAppenders.Appenders.OfType<FileAppender>())
            {
                var file = appender.File;
                if (file == null || Path.GetFileNameWithoutExtension(file).EndsWith("_" + serialNumber))
                {
                    continue;
                }

                var name = Path.GetFileNameWithoutExtension(file) + "_" + serialNumber + Path.GetExtension(file);
                appender.File = Path.Combine(Path.GetDirectoryName(file) ?? string.Empty, name);
                appender.ActivateOptions();
            }

            serialNumberSet = true;
        }
    }
}
