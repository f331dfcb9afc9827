/*
 * Reads the digital inputs of one remote box through the system service and returns them as a bit
 * string. It writes mask 0 for the box, sends GO to the box, waits 500 ms, sends GO to the poll
 * setting, then reads the Inputs value. Each step must succeed before the next one runs.
 */
using System;
using System.Globalization;
using System.Threading;


namespace Velvivel.IC.OEMInterface.SourceFiles
{
    /// <summary>
    /// Remote box input - Command is a sub class <see cref="Velvivel.IC.OEMInterface.SourceFiles.CCommand"/>
    /// </summary>
    internal class CCommandRemoteBoxInput : CCommand
    {
        /// <inheritdoc cref="Velvivel.IC.OEMInterface.SourceFiles.CCommand.getServiceID"/>
        public override SERVICE getServiceID()
        {
            return (SERVICE.SYSTEM);
        }

        /// <inheritdoc cref="Velvivel.IC.OEMInterface.SourceFiles.CCommand.startCommand(CService, ref string)"/>
        public override bool startCommand(CService _service, ref string _strInput)
        {
            string strCommand = "Sys.Assembly.RemBox.";
            // The box number comes from integer parameter slot -1 and is reused in all four
            // setting paths below.
            int iRemoteBoxNo = getIntParameter(-1);
            strCommand += iRemoteBoxNo.ToString(CultureInfo.InvariantCulture);
            strCommand += ".mask=";
            strCommand += 0.ToString(CultureInfo.InvariantCulture);

            if (false == _service.setAction(strCommand))
                return (false);

            strCommand = "Sys.Assembly.RemBox.";
            strCommand += iRemoteBoxNo.ToString(CultureInfo.InvariantCulture);

            if (false == _service.setAction(strCommand, ACTION.GO))
                return (false);

            // allow (remote) device to respond
            Thread.Sleep(500);

            strCommand = "Sys.Info.Assembly.RemBox.Poll.";
            strCommand += iRemoteBoxNo.ToString(CultureInfo.InvariantCulture);

            if (false == _service.setAction(strCommand, ACTION.GO))
                return (false);

            // The string is cleared only here, so a failure in the earlier steps leaves the
            // caller's string unchanged, while a failed read returns it empty.
            _strInput = "";
            strCommand = "Sys.Info.Assembly.RemBox.";
            strCommand += iRemoteBoxNo.ToString(CultureInfo.InvariantCulture);
            strCommand += ".Inputs";

            int iInput = 0;
            bool fError = !(_service.getValue(strCommand, ref iInput));

            if (fError)
                return (false);

            // Converts the value to base-2 text padded to eight digits, e.g. 5 gives 00000101.
            // PadLeft never shortens, so values above 255 give more than eight characters.
            _strInput = Convert.ToString(iInput, 2).PadLeft(8, '0');

            return (true);
        }
    } // class CCommandRemoteBoxInput
} // namespace Velvivel.IC.OEMInterface.SourceFiles
