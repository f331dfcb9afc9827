/*
 * Maps each FUNCTIONS value to a CCommand subclass. Each subclass turns its parameters into dotted
 * paths in the instrument's tree and sends them through the CService it is handed. Most action
 * commands send a series of "Path=value" assignments with setAction, stop at the first one that
 * returns false, and end by sending GO (or HOLD or STOP) to the parent path. Query commands build
 * a single path and read it with getValue into their ref argument. The measurement commands share
 * CCommandMeasBase, which sends the common measuring settings first; the subclass then adds its
 * own settings and starts the mode.
 */
using System;
using System.Linq;

namespace Velvivel.IC.OEMInterface.SourceFiles
{
    /// <summary>
    /// Creates the command object that carries out a requested instrument function.
    /// </summary>
    internal class CCommandFactory
    {
        /// <summary>
        /// Builds a new instance on every call, so two requests never share a command object. The
        /// six *_STATUS functions all build CCommandMeasStatus and differ only in the service they
        /// pass. The nine GET_MEAS* functions all build CCommandMeasInfo and differ only in the
        /// sub-path they pass. Any function without a case falls to default and gets a plain
        /// CCommand.
        /// </summary>
        internal static CCommand getCommand(FUNCTIONS eFunction)
        {            
            switch (eFunction) 
            {
                // System-module specific
                case FUNCTIONS.GET_CYL_VOLUME:          return new CCommandGetCycleVolume();
                case FUNCTIONS.SET_COCK:                return new CCommandSetCock();
                case FUNCTIONS.DO_COCK:                 return new CCommandDoCock();
                case FUNCTIONS.BURET_STATUS:            return new CCommandBuretStatus();
                case FUNCTIONS.CHANGER_STATUS:          return new CCommandChangerStatus();
                case FUNCTIONS.ZERO_ADJUST:             return new CCommandZeroAdjust();
                case FUNCTIONS.ADJUST:                  return new CCommandAdjust();
                case FUNCTIONS.GO_POS:                  return new CCommandGoPos();
                case FUNCTIONS.TO_END:                  return new CCommandToEnd();
                case FUNCTIONS.SET_FILL:                return new CCommandSetFill();
                case FUNCTIONS.DO_FILL:                 return new CCommandDoFill();
                case FUNCTIONS.GET_PROGRAM_VERSION:     return new CCommandProgramVersion();
                case FUNCTIONS.SET_EXCHANGE:            return new CCommandSetExchange();
                case FUNCTIONS.DO_EXCHANGE:             return new CCommandDoExchange();
                case FUNCTIONS.SET_MAKE_STEP:           return new CCommandSetMakeStep();
                case FUNCTIONS.DO_MAKE_STEP:            return new CCommandDoMakeStep();
                case FUNCTIONS.SET_PREP_EMPTY:          return new CCommandSetPrepEmpty();
                case FUNCTIONS.PREP:                    return new CCommandPrep();
                case FUNCTIONS.EMPTY:                   return new CCommandEmpty();
                case FUNCTIONS.STIRRER:                 return new CCommandStirrer();
                case FUNCTIONS.C_STOP:                  return new CCommandStop();
                case FUNCTIONS.C_HOLD:                  return new CCommandHold();
                case FUNCTIONS.C_CONTINUE:              return new CCommandContinue();
                case FUNCTIONS.GET_STOP_TYPE:           return new CCommandStopType();
                case FUNCTIONS.GET_GENERAL_ERROR:       return new CCommandGetGeneralError();
                case FUNCTIONS.GET_SPECIFIC_ERROR:      return new CCommandGetSpecificError();
                case FUNCTIONS.REMOTEBOX_OUTPUT:        return new CCommandRemoteBoxOutput();
                case FUNCTIONS.REMOTEBOX_INPUT:         return new CCommandRemoteBoxInput();               
                case FUNCTIONS.RACK_WRITE:              return new CCommandRackWrite();
                case FUNCTIONS.RACK_WRITE_GO:           return new CCommandRackWriteGo();
                case FUNCTIONS.LIFT:                    return new CCommandLift();
                case FUNCTIONS.MOVE:                    return new CCommandMove();
                case FUNCTIONS.SWING:                   return new CCommandSamplerSwing();
                case FUNCTIONS.RACK_RESET:              return new CCommandRackReset();
                case FUNCTIONS.LIFT_INFO:               return new CCommandLiftInfo();
                case FUNCTIONS.SWINGHEAD_INFO:          return new CCommandSwingheadInfo();
                case FUNCTIONS.RACK_INFO:               return new CCommandRackInfo();
                case FUNCTIONS.RACK_CODE:               return new CCommandRackCode();                                           
                case FUNCTIONS.CONFIG_WRITE:            return new CCommandSamplerConfigWrite();
                case FUNCTIONS.CONFIG_WRITE_GO:         return new CCommandSamplerConfigWriteGo();
                case FUNCTIONS.CONFIG_READ:             return new CCommandSamplerConfigRead();
                case FUNCTIONS.CONFIG_READ_LOG:         return new CCommandSamplerConfigReadLog();
                case FUNCTIONS.PUMP:                    return new CCommandPump();
                case FUNCTIONS.VALVE:                   return new CCommandValve();
                case FUNCTIONS.CHANGER_STIRRER:         return new CCommandSamplerStirrer();
                case FUNCTIONS.PER_PUMP:                return new CCommandPerPump();
                case FUNCTIONS.INJECT:                  return new CCommandInject();
                case FUNCTIONS.PISTON_POS:              return new CCommandPistonPos();
                case FUNCTIONS.VOLUME:                  return new CCommandVolume();
                case FUNCTIONS.COCK_POS:                return new CCommandCockPos();
                case FUNCTIONS.CLEAR_ERROR_STACK:       return new CCommandClearErrorStack();
                case FUNCTIONS.MEAS_PH:                 return new CCommandMeasPh();
                case FUNCTIONS.MEAS_U:                  return new CCommandMeasU();
                case FUNCTIONS.MEAS_IPOL:               return new CCommandMeasIpol();
                case FUNCTIONS.MEAS_UPOL:               return new CCommandMeasUpol();
                case FUNCTIONS.MEAS_T:                  return new CCommandMeasT();
                case FUNCTIONS.MEAS_COND:               return new CCommandMeasCond();
                // The service passed here picks which prefix CCommandMeasStatus reads its status
                // from.
                case FUNCTIONS.MEAS_PH_STATUS:          return new CCommandMeasStatus( SERVICE.MEAS_PH_SERVICE );
                case FUNCTIONS.MEAS_U_STATUS:           return new CCommandMeasStatus( SERVICE.MEAS_U_SERVICE );
                case FUNCTIONS.MEAS_IPOL_STATUS:        return new CCommandMeasStatus( SERVICE.MEAS_IPOL_SERVICE );
                case FUNCTIONS.MEAS_UPOL_STATUS:        return new CCommandMeasStatus( SERVICE.MEAS_UPOL_SERVICE );
                case FUNCTIONS.MEAS_T_STATUS:           return new CCommandMeasStatus( SERVICE.MEAS_T_SERVICE );
                case FUNCTIONS.MEAS_COND_STATUS:        return new CCommandMeasStatus( SERVICE.MEAS_COND_SERVICE );
                // Each suffix starts with a dot so it joins straight onto ".Info". For example,
                // ".Var.TempInit" becomes <process>.Info.Var.TempInit.
                case FUNCTIONS.GET_MEASVAL_TIME:        return new CCommandMeasInfo(".MeasVal.Time");
                case FUNCTIONS.GET_MEASVAL_MEAS:        return new CCommandMeasInfo(".MeasVal.Meas");
                case FUNCTIONS.GET_MEASVAL_TEMP:        return new CCommandMeasInfo(".MeasVal.Temp");
                case FUNCTIONS.GET_MEASRES_TIME:        return new CCommandMeasInfo(".Var.Time");
                case FUNCTIONS.GET_MEASRES_TEMPMEAS:    return new CCommandMeasInfo(".Var.TempMeas");
                case FUNCTIONS.GET_MEASRES_TEMPINIT:    return new CCommandMeasInfo(".Var.TempInit");
                case FUNCTIONS.GET_MEASRES_TEMPFINAL:   return new CCommandMeasInfo(".Var.TempFinal");
                case FUNCTIONS.GET_MEASRES_MEASINIT:    return new CCommandMeasInfo(".Var.MeasInit");
                case FUNCTIONS.GET_MEASRES_MEASFINAL:   return new CCommandMeasInfo(".Var.MeasFinal");
                case FUNCTIONS.INIT_POS:                return new CCommandInitPos();               
                default:                                return new CCommand();
            }
        }            
    }

    internal sealed class CCommandGetCycleVolume : CCommand
    {
        public override SERVICE getServiceID()
        {
            return SERVICE.SYSTEM;
        }

        /// <summary>
        /// Reads one integer from the system tree; the result of getValue is returned unchanged.
        /// With getIntParameter(-1) equal to 2 the path is "Sys.Info.Assembly.DosUnits.2.ExV".
        /// </summary>
        public override bool startCommand(CService _service, ref Int32 _iVolume)
        {
            string strCommand = "Sys.Info.Assembly.DosUnits.";
            int iDosPortNumber = getIntParameter(-1);
            strCommand += (iDosPortNumber).ToString();
            strCommand += ".ExV";
            
            return _service.getValue(strCommand, ref _iVolume);
        }
    }

    internal class CCommandGetGeneralError : CCommand
    {
        public override SERVICE getServiceID()
        {
            return SERVICE.SYSTEM;
        }

        /// <summary>
        /// Reads the numeric code of entry getIntParameter(0) in the system error list.
        /// formatErrorMessage then turns it into text in _strErrorCode. For position 0 the path is
        /// "Sys.Info.Error.0.Code".
        /// </summary>
        public override bool startCommand(CService _service, ref string _strErrorCode)
        {
            string strCommand = "Sys.Info.Error.";
            int iPos = getIntParameter(0);
            strCommand += iPos.ToString(System.Globalization.CultureInfo.InvariantCulture);
            strCommand += ".Code";
            int iErrorCode = 0;

            // On a failed read it returns before formatErrorMessage, so _strErrorCode keeps
            // whatever the caller passed in.
            if (!_service.getValue(strCommand, ref iErrorCode))
                return false;

            formatErrorMessage(iErrorCode, ref _strErrorCode);
            return true;
        }
    }

    internal sealed class CCommandGetSpecificError : CCommand
    {
        /// <summary>
        /// Works like CCommandGetGeneralError, except that the root of the path comes from
        /// getStringParameter(0), so any subtree can be queried. For example, "Buret" with position
        /// 1 gives "Buret.Info.Error.1.Code".
        /// </summary>
        public override bool startCommand(CService _service, ref string _strErrorCode)
        {
            string strCommand = getStringParameter(0);
            strCommand += ".Info.Error.";

            int iPos = getIntParameter(0);
            strCommand += iPos.ToString(System.Globalization.CultureInfo.InvariantCulture);
            strCommand += ".Code";
            int iErrorCode = 0;

            bool bFailed = !_service.getValue(strCommand, ref iErrorCode);
            if (bFailed)
                return false;

            formatErrorMessage(iErrorCode, ref _strErrorCode);
            return true;
        }
    }

    internal class CCommandGoPos : CCommand
    {
        public override SERVICE getServiceID()
        {
            return SERVICE.BURET_SERVICE;
        }

        /// <summary>
        /// Sends four steps in order: the Reverse and Forward values, the target position, and then
        /// GO on Buret.GoPos. A false return at any step aborts before GO is sent.
        /// </summary>
        public override bool startCommand(CService _service)
        {
            string strCommand = "Buret.Parameters.Reverse=";
            float fReverse = getFloatParameter(0);
            strCommand += fReverse.ToString(System.Globalization.CultureInfo.InvariantCulture);

            if (!_service.setAction(strCommand))
                return false;

            // Forward is sent the same value from getFloatParameter(0) that was just sent as
            // Reverse.
            strCommand = "Buret.Parameters.Forward=";
            strCommand += fReverse.ToString(System.Globalization.CultureInfo.InvariantCulture);

            if (!_service.setAction(strCommand))
                return false;

            strCommand = "Buret.GoPos.Pos=";
            // The target position is an integer from getIntParameter(0), kept apart from the float
            // that drives Reverse and Forward.
            int iDU = getIntParameter(0);
            strCommand += iDU.ToString(System.Globalization.CultureInfo.InvariantCulture);

            if (!_service.setAction(strCommand))
                return false;

            strCommand = "Buret.GoPos";
            return _service.setAction(strCommand, ACTION.GO);
        }
    }

    internal sealed class CCommandHold : CCommand
    {
        /// <summary>
        /// Starts with SERVICE.NONE. With that service ID, startCommand takes its default branch
        /// and uses the device state.
        /// </summary>
        public CCommandHold()
        {
            setServiceID(SERVICE.NONE);
        }
        
        /// <summary>
        /// Picks the one path that HOLD is sent to. For the six measurement services it uses the
        /// tree name of that measurement process. For any other service it maps the device state in
        /// getIntParameter(0) to a buret or changer path.
        /// </summary>
        public override bool startCommand(CService _service)
        {
            string strCommand;
            SERVICE eService = getServiceID();
            switch (eService)
            {
                case SERVICE.MEAS_PH_SERVICE:
                case SERVICE.MEAS_U_SERVICE:
                case SERVICE.MEAS_IPOL_SERVICE:
                case SERVICE.MEAS_UPOL_SERVICE:
                case SERVICE.MEAS_T_SERVICE:
                case SERVICE.MEAS_COND_SERVICE:
                    strCommand = CCommand.getProcessNameInTree(eService);
                    break;
                default:
                    DeviceState eDevState = (DeviceState)getIntParameter(0);
                    // A running state and its matching hold state map to the same path. For
                    // example, DosStatToenddos and DosStatHoldToenddos both send HOLD to
                    // "Buret.ToEnd", so holding an operation that is already on hold targets the
                    // same node again.
                    switch (eDevState)
                    {
                        case DeviceState.DosStatPosition:
                            strCommand = "Buret.GoPos"; break;
                        case DeviceState.DosStatHoldPosition:
                            strCommand = "Buret.GoPos"; break;
                        case DeviceState.DosStatToenddos:
                            strCommand = "Buret.ToEnd"; break;
                        case DeviceState.DosStatHoldToenddos:
                            strCommand = "Buret.ToEnd"; break;
                        case DeviceState.DosStatDos:
                            strCommand = "Buret.MakeStep"; break;
                        case DeviceState.DosStatHoldDos:
                            strCommand = "Buret.MakeStep"; break;
                        case DeviceState.DosStatPrepar:
                            strCommand = "Buret.Prep"; break;
                        case DeviceState.DosStatHoldPrepar:
                            strCommand = "Buret.Prep"; break;
                        case DeviceState.DosStatEmpty:
                            strCommand = "Buret.Empty"; break;
                        case DeviceState.DosStatHoldEmpty:
                            strCommand = "Buret.Empty"; break;
                        case DeviceState.DosStatBusy:
                            strCommand = "Buret"; break;
                        case DeviceState.ChgStatBusy:
                            strCommand = "Changer.Assembly.Move"; break;
                        default:
                            // A state that is not listed returns false without sending anything to
                            // the service.
                            return false;    // done
                    }
                    break;
            }

            return _service.setAction(strCommand, ACTION.HOLD); // RFI SCF2PORT_910128 - SCF2 does not recognize the command hold
        }
    }

    internal sealed class CCommandInject : CCommand
    {
        public override SERVICE getServiceID()
        {
            return SERVICE.CHANGER_SERVICE;
        }

        /// <summary>
        /// Sends one assignment and no GO. Zero selects "fill" and any other value, negatives
        /// included, selects "inject".
        /// </summary>
        public override bool startCommand(CService _service)
        {
            string strCommand = (getIntParameter(0) == 0 ? "Changer.Assembly.Inject.Position=fill" : "Changer.Assembly.Inject.Position=inject");
            return _service.setAction(strCommand.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }
    }

    internal sealed class CCommandLift : CCommand
    {
        public override SERVICE getServiceID()
        {
            return SERVICE.CHANGER_SERVICE;
        }

        /// <summary>
        /// Sends four assignments and then GO: station, the fixed type "pos", position, and lift
        /// rate. Station comes from getIntParameter(0), position from getFloatParameter(1) and rate
        /// from getIntParameter(2). Any false return stops the sequence before GO.
        /// </summary>
        public override bool startCommand(CService _service)
        {
            string strCommand = "Changer.Assembly.Lift.Station=";
            int iStation = getIntParameter(0);
            strCommand += iStation.ToString(System.Globalization.CultureInfo.InvariantCulture);

            if (!_service.setAction(strCommand))
                return false;

            strCommand = "Changer.Assembly.Lift.Type=pos";

            if (!_service.setAction(strCommand))
                return false;

            strCommand = "Changer.Assembly.Lift.Position=";
            float fPos = getFloatParameter(1);
            strCommand += fPos.ToString(System.Globalization.CultureInfo.InvariantCulture);

            if (!_service.setAction(strCommand))
                return false;

            strCommand = "Changer.Assembly.Lift.LiftRate=";
            int iRaiseRate = getIntParameter(2);
            strCommand += iRaiseRate.ToString(System.Globalization.CultureInfo.InvariantCulture);

            if (!_service.setAction(strCommand))
                return false;

            strCommand = "Changer.Assembly.Lift";

            return _service.setAction(strCommand, ACTION.GO);
        }
    }

    internal sealed class CCommandLiftInfo : CCommand
    {
        public override SERVICE getServiceID()
        {
            return SERVICE.CHANGER_SERVICE;
        }

        /// <summary>
        /// Reads the lift height of one tower as a float. Tower 1 gives
        /// "Changer.Info.Tower.1.Lift.Height".
        /// </summary>
        public override bool startCommand(CService _service, ref float fPosition)
        {
            string strCommand = "Changer.Info.Tower.";
            string strTower = getIntParameter(0).ToString(System.Globalization.CultureInfo.InvariantCulture);

            // strTower is already a string, so this ToString returns it unchanged and the path is
            // not affected.
            strCommand += strTower.ToString(System.Globalization.CultureInfo.InvariantCulture);
            strCommand += ".Lift.Height";
            return _service.getValue(strCommand, ref fPosition);
        }
    }

    /// <summary>
    /// Every measurement subclass calls sendCommonParameters first, then sends its own settings,
    /// then calls startMeasure. The common block uses getIntParameter(-1), (0) and (1) and
    /// getFloatParameter(0), (1) and (2). For that reason the subclasses start their own settings
    /// at getIntParameter(2) and getFloatParameter(3).
    /// </summary>
    internal class CCommandMeasBase : CCommand
    {
        /// <summary>
        /// Sends seven assignments under ModePrefix.Parameters in a fixed order and stops at the
        /// first false return. MaxTime, SignalDrift and StopMeas can each be sent as the literal
        /// "OFF" in place of a number.
        /// </summary>
        protected virtual bool sendCommonParameters(CService _service, string ModePrefix)
        {
            string strCommand = ModePrefix + ".Parameters.Measuring.MeasInput=";
            int iMeasInput = getIntParameter(-1);
            strCommand += iMeasInput.ToString(System.Globalization.CultureInfo.InvariantCulture);

            if (!_service.setAction(strCommand))
                return false;

            strCommand = ModePrefix + ".Parameters.Measuring.MinTime=";
            int inMinTime = getIntParameter(0);
            strCommand += inMinTime.ToString(System.Globalization.CultureInfo.InvariantCulture);

            if (!_service.setAction(strCommand))
                return false;

            strCommand = ModePrefix + ".Parameters.Measuring.MaxTime=";
            // The integer -999999 is treated as a marker for "OFF". For example, 600 is sent as
            // "MaxTime=600", while -999999 is sent as "MaxTime=OFF".
            if (getIntParameter(1) == -999999)
                strCommand += "OFF";
            else
            {
                int inMaxTime = getIntParameter(1);
                strCommand += inMaxTime.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }

            if (!_service.setAction(strCommand))
                return false;

            strCommand = ModePrefix + ".Parameters.Measuring.SignalDrift=";
            // Any drift value below CVelvivelOEMInterfaceConst.OFF_VAL_F_CHECK is sent as OFF.
            // Values at or above it are sent as invariant-culture numbers, for example
            // "SignalDrift=0.5".
            if (getFloatParameter(0) < CVelvivelOEMInterfaceConst.OFF_VAL_F_CHECK)
                strCommand += "OFF";
            else
            {
                float fDrift = getFloatParameter(0);
                strCommand += fDrift.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }

            if (!_service.setAction(strCommand))
                return false;

            strCommand = ModePrefix + ".Parameters.Measuring.StopMeas=";
            // Uses the same threshold test as SignalDrift, applied to getFloatParameter(1).
            if (getFloatParameter(1) < CVelvivelOEMInterfaceConst.OFF_VAL_F_CHECK)
                strCommand += "OFF";
            else
            {
                float fBreak = getFloatParameter(1);
                strCommand += fBreak.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }

            if (!_service.setAction(strCommand))
                return false;

            strCommand = ModePrefix + ".Parameters.Measuring.Temp=";
            // Temperature has no OFF marker and is always sent as a number.
            float fTemp = getFloatParameter(2);
            strCommand += fTemp.ToString(System.Globalization.CultureInfo.InvariantCulture);

            if (!_service.setAction(strCommand))
                return false;

            // RFI SP2PORT_143760 - Stirrer MEAS Stop Option
            strCommand = ModePrefix + ".Parameters.Peripherals.Stirrer.Select=OFF";            
            // This value is fixed rather than taken from a parameter. Its setAction result becomes
            // the return value of the whole common block.
            return _service.setAction(strCommand);
        }

        /// <summary>
        /// Sends GO to the bare mode prefix, such as "MEASU", after all of its parameters have been
        /// set.
        /// </summary>
        protected virtual bool startMeasure(CService _service, string ModePrefix)
        {
            return _service.setAction(ModePrefix, ACTION.GO);
        }
    }

    internal class CCommandMeasCond : CCommandMeasBase
    {
        public override SERVICE getServiceID()
        {
            return SERVICE.MEAS_COND_SERVICE;
        }

        /// <summary>
        /// After the common block it sends the cell constant from getFloatParameter(3) and the
        /// reference temperature from getFloatParameter(4). It then picks one of two temperature
        /// compensation setups based on getIntParameter(2), and starts the measurement only if
        /// every step succeeded.
        /// </summary>
        public override bool startCommand(CService _service)
        {
            const string ModePrefix = "MEASCond";

            if (!sendCommonParameters(_service, ModePrefix))
                return false;

            string strCommand = ModePrefix + ".Parameters.Measuring.CellConst=";
            float fConst = getFloatParameter(3);
            strCommand += fConst.ToString(System.Globalization.CultureInfo.InvariantCulture);

            if (!_service.setAction(strCommand))
                return false;

            strCommand = ModePrefix + ".Parameters.Measuring.RefTemp=";
            float fRefTemp = getFloatParameter(4);
            strCommand += fRefTemp.ToString(System.Globalization.CultureInfo.InvariantCulture);
            if (!_service.setAction(strCommand))
                return false;
            
            // temp. compensation
            if (getIntParameter(2) != 0)
            {
                // Any nonzero value, such as 1 or -1, takes this branch. The coefficients c0 to c4
                // and the limits lowTemp and highTemp are literals, not parameters, so changing
                // them means editing these strings.
                strCommand = ModePrefix + ".Parameters.Measuring.SelTC=cal";
                if (!_service.setAction(strCommand))
                    return false;

                strCommand = ModePrefix + ".Parameters.Measuring.c0=1.73629";
                if (!_service.setAction(strCommand))
                    return false;

                strCommand = ModePrefix + ".Parameters.Measuring.c1=3.59617E-1";
                if (!_service.setAction(strCommand))
                    return false;

                strCommand = ModePrefix + ".Parameters.Measuring.c2=1.22314E-2";
                if (!_service.setAction(strCommand))
                    return false;

                strCommand = ModePrefix + ".Parameters.Measuring.c3=-5.7081E-4";
                if (!_service.setAction(strCommand))
                    return false;

                strCommand = ModePrefix + ".Parameters.Measuring.c4=5.86311E-5";
                if (!_service.setAction(strCommand))
                    return false;

                strCommand = ModePrefix + ".Parameters.Measuring.lowTemp=0.0";
                if (!_service.setAction(strCommand))
                    return false;

                strCommand = ModePrefix + ".Parameters.Measuring.highTemp=36.0";
                if (!_service.setAction(strCommand))
                    return false;
            }
            else
            {
                // In this branch the compensation is the single value Alpha from
                // getFloatParameter(5). "const." is sent exactly as written, dot included.
                strCommand = ModePrefix + ".Parameters.Measuring.SelTC=const.";
                if (!_service.setAction(strCommand))
                    return false;

                strCommand = ModePrefix + ".Parameters.Measuring.Alpha=";
                float fAlpha = getFloatParameter(5);
                strCommand += fAlpha.ToString(System.Globalization.CultureInfo.InvariantCulture);
                if (!_service.setAction(strCommand))
                    return false;
            }

            return startMeasure(_service, ModePrefix);
        }
    }

    internal sealed class CCommandMeasInfo : CCommand
    {
        /// <summary>
        /// Sub-path appended after ".Info". It is fixed at construction and the factory always
        /// passes it with a leading dot.
        /// </summary>
        private readonly string m_InfoSubTree;
        
        public CCommandMeasInfo(string InfoSubTree)
        {
            m_InfoSubTree = InfoSubTree;
        }
        
        /// <summary>
        /// The path is the process name that getProcessNameInTree gives for getServiceID(),
        /// followed by ".Info" and the stored sub-path. With process name P and ".MeasVal.Temp" the
        /// path is P.Info.MeasVal.Temp. The read value goes to f.
        /// </summary>
        public override bool startCommand(CService _service, ref float f)
        {
            string strCommand = CCommand.getProcessNameInTree(getServiceID()) + ".Info" + m_InfoSubTree;
            
            return _service.getValue(strCommand, ref f);
        }

        /// <summary>
        /// Builds the same path as the float overload but reads the value as a string.
        /// </summary>
        public override bool startCommand(CService _service, ref string s)
        {
            string strCommand = CCommand.getProcessNameInTree(getServiceID()) + ".Info" + m_InfoSubTree;

            return _service.getValue(strCommand, ref s);
        }
    }

    internal class CCommandMeasInputSerialNumber : CCommand
    {
        public override SERVICE getServiceID()
        {
            return SERVICE.SYSTEM;
        }
        
        /// <summary>
        /// Reads a measuring controller's serial number as a string. With getIntParameter(-1) equal
        /// to 1 the path is "SYS.Info.Assembly.Meas.1.Serial".
        /// </summary>
        public override bool startCommand(CService _service, ref string _strSerialNumber)
        {
            string strCommand = "SYS.Info.Assembly.Meas.";
            int iMeasController = getIntParameter(-1);
            strCommand += iMeasController.ToString(System.Globalization.CultureInfo.InvariantCulture);
            strCommand += ".Serial";

            return _service.getValue(strCommand, ref _strSerialNumber);
        }
    }

    internal sealed class CCommandMeasIpol : CCommandMeasBase
    {
        public override SERVICE getServiceID()
        {
            return SERVICE.MEAS_IPOL_SERVICE;        
        }

        /// <summary>
        /// After the common block it sends the integer Ipol from getIntParameter(2) and then starts
        /// the mode.
        /// </summary>
        public override bool startCommand(CService _service)
        {
            const string ModePrefix = "MEASIpol";
            if (!sendCommonParameters(_service, ModePrefix))
                return false;

            string strCommand = ModePrefix + ".Parameters.Measuring.Ipol=";
            int iIpol = getIntParameter(2);
            strCommand += iIpol.ToString(System.Globalization.CultureInfo.InvariantCulture);

            if (!_service.setAction(strCommand))
                return false;

            return startMeasure(_service, ModePrefix);
        }
    }

    internal sealed class CCommandMeasPh : CCommandMeasBase
    {
        public override SERVICE getServiceID()
        {
            return SERVICE.MEAS_PH_SERVICE;        
        }

        /// <summary>
        /// After the common block it sends pHas from getFloatParameter(3) and Slope from
        /// getFloatParameter(4).
        /// </summary>
        public override bool startCommand(CService _service)
        {
            const string ModePrefix = "MEASpH";
            if (!sendCommonParameters(_service, ModePrefix))
                return false;

            string strCommand = ModePrefix + ".Parameters.Measuring.pHas=";
            float fpHas = getFloatParameter(3);
            strCommand += fpHas.ToString(System.Globalization.CultureInfo.InvariantCulture);

            if (!_service.setAction(strCommand))
                return false;

            strCommand = ModePrefix + ".Parameters.Measuring.Slope=";
            float fSlope = getFloatParameter(4);
            strCommand += fSlope.ToString(System.Globalization.CultureInfo.InvariantCulture);

            // The && short-circuits, so GO is sent only if the Slope assignment returned true.
            return _service.setAction(strCommand) 
                && startMeasure(_service, ModePrefix);
        }

    }

    internal sealed class CCommandMeasStatus : CCommand
    {
        private readonly CCommand.union cnv = new CCommand.union();

        /// <summary>
        /// Stores the service straight in m_Service. The switch in startCommand reads that field
        /// rather than calling getServiceID().
        /// </summary>
        public CCommandMeasStatus(SERVICE measService)
        {
            m_Service = measService;
        }

        /// <summary>
        /// Reads the mode's status string and turns it into a single SCF2_RESULT value in _iStatus.
        /// Any service outside the six measurement modes reads "sys.Info.Status".
        /// </summary>
        public override bool startCommand(CService _service, ref int _iStatus)
        {
            string ModePrefix;

            switch (m_Service)
            {
                case SERVICE.MEAS_PH_SERVICE:
                    ModePrefix = "MEASpH";
                    break;
                case SERVICE.MEAS_U_SERVICE:
                    ModePrefix = "MEASU";
                    break;
                case SERVICE.MEAS_IPOL_SERVICE:
                    ModePrefix = "MEASIpol";
                    break;
                case SERVICE.MEAS_UPOL_SERVICE:
                    ModePrefix = "MEASUpol";
                    break;
                case SERVICE.MEAS_T_SERVICE:
                    ModePrefix = "MEAST";
                    break;
                case SERVICE.MEAS_COND_SERVICE:
                    ModePrefix = "MEASCond";
                    break;
                default:
                    ModePrefix = "sys";
                    break;
            }

            ModePrefix += ".Info.Status";
            string strCommand = String.Empty;

            // A failed read sets _iStatus to the fail code and returns false. Despite its name,
            // strCommand here holds the status string that was read, not a command.
            if (!_service.getValue(ModePrefix, ref strCommand))
            {
                _iStatus = (int)SCF2_RESULT.SCF2_RESULT_CHECK_COMMAND_STATUS_FAIL;
                return false;
            }

            CStatus state;
            // CUtility.StateFromInt parses the status string into a CStatus with global and
            // sequence fields.
            CUtility.StateFromInt(strCommand, out state);

            // The conditions exclude each other, so at most one assignment takes effect. For
            // example, global 2 with sequence 3 gives MEAS_FINISH, and global 3 gives FINISHED
            // whatever the sequence. Any other combination assigns nothing, and true is still
            // returned.
            if (state.global == 1)
                _iStatus = (int)SCF2_RESULT.SCF2_RESULT_CHECK_COMMAND_STATUS_NOT_EXECUTED;
            if (state.global == 2 && state.sequence == 1)
                _iStatus = (int)SCF2_RESULT.SCF2_RESULT_CHECK_COMMAND_STATUS_RUNNING;
            if (state.global == 2 && state.sequence == 2)
                _iStatus = (int)SCF2_RESULT.SCF2_RESULT_CHECK_COMMAND_STATUS_RUNNING;
            if (state.global == 2 && state.sequence == 3)
                _iStatus = (int)SCF2_RESULT.SCF2_RESULT_CHECK_COMMAND_STATUS_MEAS_FINISH;
            if (state.global == 3)
                _iStatus = (int)SCF2_RESULT.SCF2_RESULT_CHECK_COMMAND_STATUS_FINISHED;

            return true;
        }
    }

    internal sealed class CCommandMeasT : CCommandMeasBase
    {
        public override SERVICE getServiceID()
        {
            return SERVICE.MEAS_T_SERVICE;
        }

        /// <summary>
        /// Sends only the common block, and sends GO only if every step in it returned true.
        /// </summary>
        public override bool startCommand(CService _service)
        {
            const string ModePrefix = "MEAST";
            return sendCommonParameters(_service, ModePrefix) && startMeasure(_service, ModePrefix);
        }
    }

    internal sealed class CCommandMeasU : CCommandMeasBase
    {

        public override SERVICE getServiceID()
        {
            return SERVICE.MEAS_U_SERVICE;
        }

        /// <summary>
        /// Like CCommandMeasT: the common block followed by GO, with no settings of its own.
        /// </summary>
        public override bool startCommand(CService _service)
        {
            const string ModePrefix = "MEASU";
            return sendCommonParameters(_service, ModePrefix) && startMeasure(_service, ModePrefix);
        }
    }

    internal sealed class CCommandMeasUpol : CCommandMeasBase
    {
        public override SERVICE getServiceID()
        {
            return SERVICE.MEAS_UPOL_SERVICE;        
        }

        /// <summary>
        /// After the common block it sends the integer Upol from getIntParameter(2), and starts the
        /// mode only if that assignment succeeds.
        /// </summary>
        public override bool startCommand(CService _service)
        {
            const string ModePrefix = "MEASUpol";
            if (!sendCommonParameters(_service, ModePrefix))
                return false;

            string strCommand = ModePrefix + ".Parameters.Measuring.Upol=";
            int iUpol = getIntParameter(2);
            strCommand += iUpol.ToString(System.Globalization.CultureInfo.InvariantCulture);

            return _service.setAction(strCommand) 
                && startMeasure(_service, ModePrefix);
        }

    }

    internal sealed class CCommandMove : CCommand
    {
        public override SERVICE getServiceID()
        {
            return SERVICE.CHANGER_SERVICE;
        }

        /// <summary>
        /// Reads all the integer parameters first, then sends eight steps in order: Target,
        /// SingleCmd=1, Type=pos, Position, SwingRate, ShiftRate, ShiftDir and GO. The align rate
        /// from index 2 is sent as ShiftRate, and the swing rate from index 4 as SwingRate.
        /// </summary>
        public override bool startCommand(CService _service)
        {
            int iTarget = getIntParameter(0);
            int iPosition = getIntParameter(1);
            int iAlignRate = getIntParameter(2);
            int iSwingRate = getIntParameter(4);

            string strCommand = "Changer.Assembly.Move.Target=";
            strCommand += iTarget.ToString(System.Globalization.CultureInfo.InvariantCulture);

            if (!_service.setAction(strCommand))
                return false;

            strCommand = "Changer.Assembly.Move.SingleCmd=1";
            if (!_service.setAction(strCommand))
                return false;

            strCommand = "Changer.Assembly.Move.Type=pos";
            if (!_service.setAction(strCommand))
                return false;

            strCommand = "Changer.Assembly.Move.Position=";
            strCommand += iPosition.ToString(System.Globalization.CultureInfo.InvariantCulture);
            if (!_service.setAction(strCommand))
                return false;

            strCommand = "Changer.Assembly.Move.SwingRate=";
            strCommand += iSwingRate.ToString(System.Globalization.CultureInfo.InvariantCulture);

            if (!_service.setAction(strCommand))
                return false;

            strCommand = "Changer.Assembly.Move.ShiftRate=";
            strCommand += iAlignRate.ToString(System.Globalization.CultureInfo.InvariantCulture);

            if (!_service.setAction(strCommand))
                return false;


            strCommand = "Changer.Assembly.Move.ShiftDir=";
            int iAlignDir = getIntParameter(3);
            // Only 0 and 1 give a fixed direction, "+" and "-". Any other value, for example 2 or
            // -1, sends "auto".
            if (iAlignDir == 0)
                strCommand += "+";
            else if (iAlignDir == 1)
                strCommand += "-";
            else
                strCommand += "auto";

            if (!_service.setAction(strCommand))
                return false;

            strCommand = "Changer.Assembly.Move";
            return _service.setAction(strCommand, ACTION.GO);
        }
    }

    internal sealed class CCommandPerPump : CCommand
    {
        public override SERVICE getServiceID()
        {
            return SERVICE.CHANGER_SERVICE;
        }

        /// <summary>
        /// The sign of getIntParameter(0) sets the direction and its size sets the rate. A step
        /// counts as failed if setAction returns false or if it reports -1 through iRetVal.
        /// </summary>
        public override bool startCommand(CService _service)
        {
            string strCommand;
            int    iRetVal = 0;
            bool   bSucceeded = false;

            // RFI SP2PORT_104928 - Perpump command: stop command and speed value fix
            int nSpeed = getIntParameter(0);
            // Zero sends STOP to the switch and returns at once, so no direction or rate is sent.
            if (nSpeed == 0)
            {
                strCommand = "changer.Assembly.Peri.Control.switch";

                return _service.setAction(strCommand, ACTION.STOP);
            }
            else if (nSpeed > 0)
            {
                strCommand = "changer.Assembly.Peri.Param.Dir=Forward";
            }
            else
            {
                strCommand = "changer.Assembly.Peri.Param.Dir=Backward";

                // The speed is made positive here so that only the direction string carries the
                // sign.
                nSpeed = nSpeed * -1;
            }

            bSucceeded = _service.setAction(strCommand, ref iRetVal);
            if (!bSucceeded || (iRetVal == -1))
                return false;

            strCommand = "changer.Assembly.Peri.Parameter.Rate=";
            // The rate sent is one less than the speed's size. For example, -5 sends Backward with
            // rate 4, and 1 sends Forward with rate 0.
            nSpeed = nSpeed - 1;
            strCommand += nSpeed.ToString(System.Globalization.CultureInfo.InvariantCulture);

            bSucceeded = _service.setAction(strCommand, ref iRetVal);
            if (!bSucceeded || (iRetVal == -1))
                return false;

            strCommand = "changer.Assembly.Peri.Control.switch";

            // GO is sent to the switch only after both the direction and the rate have been
            // accepted.
            return _service.setAction(strCommand, ACTION.GO);
        }
    }

    internal sealed class CCommandPistonPos : CCommand
    {
        public override SERVICE getServiceID()
        {
            return SERVICE.BURET_SERVICE;
        }

        /// <summary>
        /// Reads the piston position as an integer from a fixed buret path.
        /// </summary>
        public override bool startCommand(CService _service, ref int iPosition)
        {
            return _service.getValue("Buret.Info.MeasVal.PistonPos", ref iPosition);
        }
    }

    internal class CCommandPowerOnReset : CCommand
    {
        public override SERVICE getServiceID()
        {
            return SERVICE.SYSTEM;
        }
        
        /// <summary>
        /// Sends a single GO to a fixed system path, with no parameters.
        /// </summary>
        public override bool startCommand(CService _service)
        {
            return _service.setAction("SYS.Setup.Aux.PowerOn", ACTION.GO); // RFI SCF2PORT_908649 - can not start activate online mode (from teststand)            
        }
    }

    internal sealed class CCommandPrep : CCommand
    {
        public override SERVICE getServiceID()
        {
            return SERVICE.BURET_SERVICE;
        }

        /// <summary>
        /// Sets three flow rates, points the outlet at the sample port, and then sends GO on
        /// Buret.Prep. Each port and rate come in pairs at the same index: getIntParameter(n) with
        /// getFloatParameter(n), for n equal to 0, 1 and 2.
        /// </summary>
        public override bool startCommand(CService _service)
        {
            string strCommand = "Buret.Prep.DU.Rate";
            int iDUPort = getIntParameter(0);
            // The port number is appended right after "Rate" with no dot. For example, port 2 and
            // rate 1.5 give "Buret.Prep.DU.Rate2=1.5".
            strCommand += iDUPort.ToString(System.Globalization.CultureInfo.InvariantCulture);
            strCommand += "=";
            float fFlowRate = getFloatParameter(0);
            strCommand += fFlowRate.ToString(System.Globalization.CultureInfo.InvariantCulture);
            if (!_service.setAction(strCommand))
                return false;

            strCommand = "Buret.Prep.DU.Rate";
            int iSamplePort = getIntParameter(1);
            strCommand += iSamplePort.ToString(System.Globalization.CultureInfo.InvariantCulture);
            strCommand += "=";
            float fSampleFlowRate = getFloatParameter(1);
            strCommand += fSampleFlowRate.ToString(System.Globalization.CultureInfo.InvariantCulture);
            if (!_service.setAction(strCommand))
                return false;

            strCommand = "Buret.Prep.DU.Rate";
            int iWastePort = getIntParameter(2);
            strCommand += iWastePort.ToString(System.Globalization.CultureInfo.InvariantCulture);
            strCommand += "=";
            float fWasteFlowRate = getFloatParameter(2);
            strCommand += fWasteFlowRate.ToString(System.Globalization.CultureInfo.InvariantCulture);
            if (!_service.setAction(strCommand))
                return false;

            // The outlet reuses the sample port from getIntParameter(1), not a separate parameter.
            strCommand = "Buret.Prep.DU.Outlet=";
            strCommand += iSamplePort.ToString(System.Globalization.CultureInfo.InvariantCulture);

            if (!_service.setAction(strCommand))
                return false;

            strCommand = "Buret.Prep";

            return _service.setAction(strCommand, ACTION.GO);
        }
    }

    internal class CCommandProgramVersion : CCommand
    {
        public override SERVICE getServiceID()
        {
            return SERVICE.SYSTEM;
        }

        /// <summary>
        /// Reads the program version string from a fixed system path and returns the result of
        /// getValue.
        /// </summary>
        public override bool startCommand(CService _service, ref string _strProgramVersion)
        {
            return _service.getValue("Sys.Info.Assembly.Prog", ref _strProgramVersion);
        }
    }

}
