/*
 * Drives and reads back the outputs of one remote box through the system service. The
 * parameterless startCommand writes the output mask and level, then sends GO to the box. The
 * string overload instead writes mask 0, sends GO, waits 500 ms, sends GO to the poll setting and
 * reads the Outputs value as a 16-digit bit string. Both overloads return false at the first
 * failed service call.
 */
using System;
using System.Threading;
using System.Globalization;


namespace Velvivel.IC.OEMInterface.SourceFiles
{
    /// <summary>
    /// Remote box output - Command is a sub class <see cref="Velvivel.IC.OEMInterface.SourceFiles.CCommand"/>
    /// </summary>
    internal class CCommandRemoteBoxOutput : CCommand
    {
        /// <inheritdoc cref="Velvivel.IC.OEMInterface.SourceFiles.CCommand.getServiceID"/>
        public override SERVICE getServiceID()
        {
            return (SERVICE.SYSTEM);
        }

        /// <inheritdoc cref="Velvivel.IC.OEMInterface.SourceFiles.CCommand.startCommand(CService)"/>
        public override bool startCommand(CService _service)
        {
            string strCommand = "Sys.Assembly.RemBox.";
            // The box number comes from integer slot -1, the mask from slot 0 and the level from
            // slot 1.
            int iRemoteBoxNo = getIntParameter(-1);
            strCommand += iRemoteBoxNo.ToString(CultureInfo.InvariantCulture);
            strCommand += ".mask=";
            int iMask = getIntParameter(0);
            strCommand += iMask.ToString(CultureInfo.InvariantCulture);
            if (false == _service.setAction(strCommand))
                return (false);

            strCommand = "Sys.Assembly.RemBox.";
            strCommand += iRemoteBoxNo.ToString(CultureInfo.InvariantCulture);
            strCommand += ".level=";
            int iLevel = getIntParameter(1);
            strCommand += iLevel.ToString(CultureInfo.InvariantCulture);

            if (false == _service.setAction(strCommand))
                return (false);

            strCommand = "Sys.Assembly.RemBox.";
            strCommand += iRemoteBoxNo.ToString(CultureInfo.InvariantCulture);

            // The GO is sent last, only after both the mask and level writes succeeded. A failed
            // level write leaves the new mask written without this GO.
            return (_service.setAction(strCommand, ACTION.GO));
        }

        /// <inheritdoc cref="Velvivel.IC.OEMInterface.SourceFiles.CCommand.startCommand(CService, ref string)"/>
        public override bool startCommand(CService _service, ref string _strOutputs)
        {
            string strCommand = "Sys.Assembly.RemBox.";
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

            // The string is cleared only after the trigger and the poll succeed; earlier failures
            // leave the caller's string as it was.
            _strOutputs = "";
            strCommand = "Sys.Info.Assembly.RemBox.";
            strCommand += iRemoteBoxNo.ToString(CultureInfo.InvariantCulture);
            strCommand += ".Outputs";

            int iOutput = 0;
            bool fError = !(_service.getValue(strCommand, ref iOutput));
            if (fError)
                return (false);

            // Example: 259 becomes 0000000100000011. Padding only lengthens the text, so values
            // wider than 16 bits stay longer than 16 characters.
            _strOutputs = Convert.ToString(iOutput, 2).PadLeft(16, '0');

            return (true);
        }
    } // class CCommandRemoteBoxOutput
} // namespace Velvivel.IC.OEMInterface.SourceFiles
