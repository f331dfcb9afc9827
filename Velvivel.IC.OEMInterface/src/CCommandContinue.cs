/*
 * Chooses which device action receives GO to continue a process. The choice depends on the service
 * id set on the command and, for services other than measurement, on a DeviceState passed as
 * integer parameter 0.
 */
namespace Velvivel.IC.OEMInterface.SourceFiles
{
    /// <summary>
    /// Continues an error state of an operating process. 
    /// </summary>
    sealed class CCommandContinue : CCommand
    {
        /// <summary>
        /// Until setServiceID is called, the id stays NONE, so startCommand takes the DeviceState
        /// path below.
        /// </summary>
        public CCommandContinue()
        {
            setServiceID(SERVICE.NONE);
        }

        public override bool startCommand(CService _service)
        {
            string strVariableName;
            SERVICE service = getServiceID();
            // For the six measurement services, the action name is the service's tree name from
            // getProcessNameInTree; for example, MEAS_PH_SERVICE gives "MEASpH". Every other id,
            // NONE included, goes to the state mapping.
            switch (service) 
            { 
                case SERVICE.MEAS_PH_SERVICE :
                case SERVICE.MEAS_U_SERVICE :
                case SERVICE.MEAS_IPOL_SERVICE :
                case SERVICE.MEAS_UPOL_SERVICE :
                case SERVICE.MEAS_T_SERVICE :
                case SERVICE.MEAS_COND_SERVICE :
                    strVariableName = getProcessNameInTree(service);
                    break;
                default :
                    {
                        // This line is reached only on the default path, so a command for a
                        // measurement service never needs parameter 0. Here a missing parameter 0
                        // throws KeyNotFoundException from the SortedDictionary indexer.
                        DeviceState state = (DeviceState)this.getIntParameter(0); //state
                        switch (state)
                        { 
                            case DeviceState.DosStatPosition :
                                strVariableName = "Buret.GoPos";
                                break;
                            case DeviceState.DosStatHoldPosition :
                                strVariableName = "Buret.GoPos";
                                break;
                            case DeviceState.DosStatToenddos :
                                strVariableName = "Buret.ToEnd";
                                break;
                            case DeviceState.DosStatHoldToenddos :
                                strVariableName = "Buret.ToEnd";
                                break;
                            case DeviceState.DosStatDos :
                                strVariableName = "Buret.MakeStep";
                                break;
                            case DeviceState.DosStatHoldDos :
                                strVariableName = "Buret.MakeStep";
                                break;
                            case DeviceState.DosStatPrepar :
                                strVariableName = "Buret.Prep";
                                break;
                            case DeviceState.DosStatHoldPrepar :
                                strVariableName = "Buret.Prep";
                                break;
                            case DeviceState.DosStatEmpty :
                                strVariableName = "Buret.Empty";
                                break;
                            case DeviceState.DosStatHoldEmpty :
                                strVariableName = "Buret.Empty";
                                break;
                            case DeviceState.DosStatBusy :
                                strVariableName = "Buret";
                                break;
                            case DeviceState.ChgStatBusy :
                                strVariableName = "Changer.Assembly.Move";
                                break;
                            default :
                                // An unmapped state returns false without contacting the device.
                                return false;
                        }
                    }
                    break;
            }
            return _service.setAction(strVariableName, ACTION.GO);
        }
    }
}
