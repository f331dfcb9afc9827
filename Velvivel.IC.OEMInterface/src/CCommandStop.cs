/*
 * Stops a running process through CService.setAction with ACTION.STOP. The service ID starts as
 * NONE from the constructor. When the current ID is one of the listed services, the process path
 * comes from getProcessNameInTree; otherwise integer parameter 0 is read as a DeviceState and
 * mapped to a fixed buret or changer path. An idle state returns true without any stop call, and
 * an unmapped state returns false.
 */
namespace Velvivel.IC.OEMInterface.SourceFiles
{
    /// <summary>
    /// Stop-Command is a sub class of CCommand
    /// </summary>
    internal sealed class CCommandStop : CCommand
    {
        /// <summary>
        /// Simple c'tor for command
        /// </summary>
        public CCommandStop()
        {
            // NONE matches no case in startCommand, so unless the ID is changed afterwards, the
            // stop target is chosen from the device state parameter.
            setServiceID(SERVICE.NONE);
        }

        /// <summary>
        /// Command start (for special stop state command)
        /// </summary>
        /// <param name="_service">The service to use</param>
        /// <returns>The result of operation</returns>
        public override bool startCommand(CService _service)
        {
            string strProcess;
            // The service ID read here decides which of the two ways is used to name the process
            // to stop.
            SERVICE eProcessID = getServiceID();
            switch (eProcessID)
            {
                case SERVICE.DOSINO:
                    strProcess = getProcessNameInTree(eProcessID);
                    break;

                case SERVICE.CHANGER_SERVICE:
                    strProcess = getProcessNameInTree(eProcessID);
                    break;

                case SERVICE.DOSINO_REFERENCE_SERVICE:
                    strProcess = getProcessNameInTree(eProcessID);
                    break;

                case SERVICE.PSEUDO_DOSINO_SERVICE:
                    strProcess = getProcessNameInTree(eProcessID);
                    break;

                case SERVICE.SYSTEM:
                    strProcess = getProcessNameInTree(eProcessID);
                    break;

                // All six measurement services share one branch and look up their path the same
                // way as the services above.
                case SERVICE.MEAS_PH_SERVICE:
                case SERVICE.MEAS_U_SERVICE:
                case SERVICE.MEAS_IPOL_SERVICE:
                case SERVICE.MEAS_UPOL_SERVICE:
                case SERVICE.MEAS_T_SERVICE:
                case SERVICE.MEAS_COND_SERVICE:
                    strProcess = getProcessNameInTree(eProcessID);
                    break;

                default:

                    // Reached for NONE and for any other service not listed. Any integer that
                    // matches no named state lands in the inner default and returns false.
                    DeviceState eDeviceState = (DeviceState)getIntParameter(0);
                    switch (eDeviceState)
                    {
                        // Each running state and its hold state map to the same path; for example,
                        // DosStatHoldDos stops Buret.MakeStep just like DosStatDos.
                        case DeviceState.DosStatPosition:
                            strProcess = "Buret.GoPos";
                            break;

                        case DeviceState.DosStatHoldPosition:
                            strProcess = "Buret.GoPos";
                            break;

                        case DeviceState.DosStatToenddos:
                            strProcess = "Buret.ToEnd";
                            break;

                        case DeviceState.DosStatHoldToenddos:
                            strProcess = "Buret.ToEnd";
                            break;

                        case DeviceState.DosStatDos:
                            strProcess = "Buret.MakeStep";
                            break;

                        case DeviceState.DosStatHoldDos:
                            strProcess = "Buret.MakeStep";
                            break;

                        case DeviceState.DosStatPrepar:
                            strProcess = "Buret.Prep";
                            break;

                        case DeviceState.DosStatHoldPrepar:
                            strProcess = "Buret.Prep";
                            break;

                        case DeviceState.DosStatEmpty:
                            strProcess = "Buret.Empty";
                            break;

                        case DeviceState.DosStatHoldEmpty:
                            strProcess = "Buret.Empty";
                            break;

                        // A busy buret stops the Buret path itself rather than one of its named
                        // actions.
                        case DeviceState.DosStatBusy:
                            strProcess = "Buret";
                            break;

                        case DeviceState.ChgStatBusy:
                            strProcess = "Changer.Assembly.Move";
                            break;

                        // An idle buret has nothing to stop, so success is reported without
                        // calling the service.
                        case DeviceState.DosStatIdle:
                            return (true);

                        default:
                            return (false);
                    }
                    break;
            }
            // One stop call is made on whichever path was chosen, and its result is returned.
            return (_service.setAction(strProcess, ACTION.STOP));
        }
    } // class CCommandStop
} // namespace Velvivel.IC.OEMInterface.SourceFiles
