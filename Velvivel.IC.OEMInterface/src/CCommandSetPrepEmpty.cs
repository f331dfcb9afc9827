/*
 * Writes the wet-part setup for one dosing device through the system service: the cock ports for
 * flask, both tips and air, the diameter for flask and both tips, and the lengths of flask and
 * both tips. Ten settings are sent one by one with setAction under Sys.Setup.WetParts.<device>.
 * The first failure returns false, and the settings already written stay in place.
 */
using System.Globalization;

namespace Velvivel.IC.OEMInterface.SourceFiles
{
    /// <summary>
    /// Set prep empty - Command is a sub class of CCommand
    /// </summary>
    internal class CCommandSetPrepEmpty : CCommand
    {
        /// <summary>
        /// The Service ID
        /// </summary>
        /// <returns></returns>
        public override SERVICE getServiceID()
        {
            return (SERVICE.SYSTEM);
        }

        /// <summary>
        /// Command start (for special set prep empty command)
        /// </summary>
        /// <param name="_service">The service to use</param>
        /// <returns>The result of operation</returns>
        public override bool startCommand(CService _service)
        {
            string strAction = "Sys.Setup.WetParts.";
            // The device number comes from integer slot -1 and prefixes every setting path below.
            int iDeviceNr = getIntParameter(-1);
            strAction += iDeviceNr.ToString(CultureInfo.InvariantCulture);
            strAction += ".Flask.Cock=";
            // Integer slots 0 to 3 carry the cock ports of flask, tip 1, tip 2 and air, in that
            // order.
            int iFlaskPort = getIntParameter(0);
            strAction += iFlaskPort.ToString(CultureInfo.InvariantCulture);

            // Each write is checked before the next one is built, so the order of the ten writes
            // is also the order in which a failure stops them.
            if (false == _service.setAction(strAction))
                return (false);

            strAction = "Sys.Setup.WetParts.";
            strAction += iDeviceNr.ToString(CultureInfo.InvariantCulture);
            strAction += ".Tip1.Cock=";
            int iTip1Port = getIntParameter(1);
            strAction += iTip1Port.ToString(CultureInfo.InvariantCulture);

            if (false == _service.setAction(strAction))
                return (false);

            strAction = "Sys.Setup.WetParts.";
            strAction += iDeviceNr.ToString(CultureInfo.InvariantCulture);
            strAction += ".Tip2.Cock=";
            int iTip2Port = getIntParameter(2);
            strAction += iTip2Port.ToString(CultureInfo.InvariantCulture);

            if (false == _service.setAction(strAction))
                return (false);

            strAction = "Sys.Setup.WetParts.";
            strAction += iDeviceNr.ToString(CultureInfo.InvariantCulture);
            strAction += ".Air.Cock=";
            int iAirPort = getIntParameter(3);
            strAction += iAirPort.ToString(CultureInfo.InvariantCulture);

            if (false == _service.setAction(strAction))
                return (false);

            strAction = "Sys.Setup.WetParts.";
            strAction += iDeviceNr.ToString(CultureInfo.InvariantCulture);
            strAction += ".Flask.Diam=";
            // Float slot 0 is read through getFloatParameter, while integer slot 0 above gave the
            // flask port. This single diameter is written to flask, tip 1 and tip 2 alike.
            float fFlaskDiameter = getFloatParameter(0);
            // Invariant formatting keeps a dot as the decimal separator, e.g. 1.5 is sent as 1.5
            // under any culture.
            strAction += fFlaskDiameter.ToString(CultureInfo.InvariantCulture);

            if (false == _service.setAction(strAction))
                return (false);

            strAction = "Sys.Setup.WetParts.";
            strAction += iDeviceNr.ToString(CultureInfo.InvariantCulture);
            strAction += ".Tip1.Diam=";
            strAction += fFlaskDiameter.ToString(CultureInfo.InvariantCulture);

            if (false == _service.setAction(strAction))
                return (false);

            strAction = "Sys.Setup.WetParts.";
            strAction += iDeviceNr.ToString(CultureInfo.InvariantCulture);
            strAction += ".Tip2.Diam=";
            strAction += fFlaskDiameter.ToString(CultureInfo.InvariantCulture);

            if (false == _service.setAction(strAction))
                return (false);

            strAction = "Sys.Setup.WetParts.";
            strAction += iDeviceNr.ToString(CultureInfo.InvariantCulture);
            strAction += ".Flask.Length=";
            // Float slots 1 to 3 give the lengths of flask, tip 1 and tip 2; unlike the diameter,
            // each part gets its own value.
            float fFlaskLength = getFloatParameter(1);
            strAction += fFlaskLength.ToString(CultureInfo.InvariantCulture);

            if (false == _service.setAction(strAction))
                return (false);

            strAction = "Sys.Setup.WetParts.";
            strAction += iDeviceNr.ToString(CultureInfo.InvariantCulture);
            strAction += ".Tip1.Length=";
            float fTip1Length = getFloatParameter(2);
            strAction += fTip1Length.ToString(CultureInfo.InvariantCulture);

            if (false == _service.setAction(strAction))
                return (false);

            strAction = "Sys.Setup.WetParts.";
            strAction += iDeviceNr.ToString(CultureInfo.InvariantCulture);
            strAction += ".Tip2.Length=";
            float fTip2Length = getFloatParameter(3);
            strAction += fTip2Length.ToString(CultureInfo.InvariantCulture);

            // Once all previous writes have succeeded, the last length write decides the result.
            return (_service.setAction(strAction));
        }
    } // class CCommandSetPrepEmpty
} // namespace Velvivel.IC.OEMInterface.SourceFiles
