/*
 * Statement controller for switching the detector heater. On start it switches the temperature
 * actuator and the temperature controller together and sets the target temperature, then completes
 * at once. During hardware initialisation it can instead wait for the temperature to settle. If
 * the statement asks for monitoring, it subscribes to heater-tolerance events, requests one, and
 * sends work done only when a valid event reports a stable temperature. An invalid event is
 * requested again, while an instable one leaves the statement open. Hardware start and stop
 * messages are answered with a lock, and all other messages go to the base controller.
 */
namespace Velvivel.IC.Control.VADetector.Components
{
    using global::Velvivel.IC.Control.VADetector;
    using global::Velvivel.IC.Control.VADetector.Components;
    using global::Velvivel.IC.Control.VADetector.Utilities;
    using global::Velvivel.IC.Method.Instruments.Modules;
    using System;
    using System.Messaging;

    public class ELCDetectorHeaterOnOffStmtCtrl : ELCDetectorStmtCtrlAbs
    {
        /// <summary>
        /// Becomes true only when the hardware-init message arrives with monitoring enabled. It is
        /// only ever set to true here, and it gates whether tolerance events are evaluated.
        /// </summary>
        private bool hwInit;

        // ------------------ ca 2.8 -------------------
        public ELCDetectorHeaterOnOffStmtCtrl(SubroutineCtrlIF subroutineCtrl, BaseStmtModelIF stmtModel, bool recalc) : base(subroutineCtrl, (ElcdHeaterOnOffStmtModelIF)stmtModel, recalc)
        {
        }

        #region "methods"

        /// <summary>
        /// A message matches a definition when CompareTo returns 0. CM_START_HARDWARE and
        /// CM_STOP_HARDWARE skip every other branch and go to the lock at the end.
        /// </summary>
        protected void processMsg(Message msg)
        {
            // Methodenaufrufteil
            // warten bis das Starten des Geräteteils abgeschlossen ist

            if (!CompCtrlMsgDefsEnum.CM_START_HARDWARE.CompareTo(msg).Equals(0) && !CompCtrlMsgDefsEnum.CM_STOP_HARDWARE.CompareTo(msg).Equals(0))
            {
                // With monitoring on, the init message is consumed here and the statement waits
                // for tolerance events. Otherwise, the base controller handles the init message.
                if (CompCtrlMsgDefsEnum.CM_START_HARDWARE_INIT.CompareTo(msg).Equals(0))
                {
                    // ist die Überwachung gegeben, dann Hardwaretoleranz anfordern
                    if (isTempMonitored())
                    {
                        // This flag must be set before the request goes out; otherwise a quick
                        // reply would fall into the branch that sends work done without checking
                        // stability.
                        hwInit = true;
                        // The subscription must exist before the request, so that the adapter's
                        // reply comes back as CM_STATE_HEATER_TOLERANCE.
                        subscribeEvents();
                        getDevAdapter().getHeaterToleranceEvent();
                    }
                    else
                    {
                        base.processMsg(msg);
                    }
                }
                else if (ELCDetectorStmtMsgDefsEnum.CM_STATE_HEATER_TOLERANCE.CompareTo(msg).Equals(0))
                {
                    if (isTempMonitored() && hwInit)
                    {
                        // The message body is expected to be a VaDetectorHeaterToleranceEvent; any
                        // other body type makes this cast throw.
                        VaDetectorHeaterToleranceEvent h = (VaDetectorHeaterToleranceEvent)msg.Body;

                        if (h.isValid() && h.isStable())
                        {
                            // Temperatur ist stabil, StopCondition = Work_Done wird gesendet
                            Debug.GetInstance().Log(1, "ELCD Temperatur stabil");
                            // Work done is sent only when the event is both valid and stable.
                            sendWorkDone();
                        }
                        else if (h.isValid() && h.isInstable())
                        {
                            // Temperatur ist instabil, StopCondition != WD, andere Überwachungsstatements müssen das setzen
                            Debug.GetInstance().Log(1, "ELCD Temperatur instabil");
                        }
                        else
                        {
                            // Reached when the event is invalid, or valid but neither stable nor
                            // instable. A new event is requested, which repeats until one of the
                            // other branches applies.
                            Debug.GetInstance().Log(1, "ELCD heaterToleranceEvent war ungültig, Event nochmals anfordern");
                            this.getDevAdapter().getHeaterToleranceEvent();
                        }
                    }
                    else
                    {
                        // A tolerance message that arrives without monitoring, or before hardware
                        // init, completes the statement immediately.
                        sendWorkDone();
                    }
                }
                else
                {
                    // Everything that is not init or tolerance is handed to the base controller.
                    base.processMsg(msg);
                }
            }
            else
            {
                // Hardware start and stop are answered with a lock instead of being processed.
                doSendLockToStmtCtrl();
            }
        }


        protected override void subscribeEvents()
        {
            // Maps the adapter's heater-tolerance event onto this controller's own
            // CM_STATE_HEATER_TOLERANCE message.
            subscribeAdapterEvent(AdapterMsgEnum.DEVADAPTER_VADETECTOR_HEATER_TOLERANCE_INFO_EVENT, ELCDetectorStmtMsgDefsEnum.CM_STATE_HEATER_TOLERANCE);
        }

        /// <summary>
        /// Each missing parameter only logs a warning, and work done is sent either way. An
        /// AdapterException is converted into a statement-control exception.
        /// </summary>
        protected override void startStmt()
        {
            try
            {
                // ist der Temp-Aktuator und Temp-Mess-Controller true angegeben, dann diese auf ON schalten
                // Starttemperatur setzen
                // Methodenaufrufteil

                if (this.isParamReadyToSend(getStmtModel().getIsOn(), false))
                {
                    // The same on/off value drives both the actuator and the controller, so the
                    // two are always switched together.
                    OnOff onOff = (bool)getFmlaValue(getStmtModel().getIsOn()) ? OnOff.ON : OnOff.OFF;
                    this.getDevAdapter().setTempActuator(onOff);
                    this.getDevAdapter().setTempController(onOff);
                }
                else
                {
                    Debug.GetInstance().LogWarning(1, "OnOff-Flag fehlt, das Stmt hat keine Funktion!");
                }
                if (this.isParamReadyToSend(getStmtModel().getTemp(), false))
                {
                    double t = (double)getFmlaValue(getStmtModel().getTemp());
                    // The target temperature is sent whether the on flag is true, false or
                    // missing.
                    this.getDevAdapter().setTargetTemperature((double)t);
                }
                else
                {
                    Debug.GetInstance().LogWarning(1, "Temperatur fehlt, das Stmt hat keine Funktion!");
                }
                // Sent even if both parameters were missing, so the statement never blocks in
                // startStmt.
                sendWorkDone();
            }
            catch (AdapterException ae)
            {
                throw createStmtCtrlException(getDevStmtHelper().handleAdapterException(ae));
            }
        }

        protected override void stopStmt()
        {
            // Methodenaufrufteil

            sendWorkDone();
        }

        protected override void setLivePanel()
        {
        }

        /// <summary>
        /// An on flag that is present and false returns false immediately. A missing on flag only
        /// logs a warning. The result is true only when the monitoring flag is present and true.
        /// For example, a missing on flag with monitoring true gives true, while an on flag of
        /// false with monitoring true gives false.
        /// </summary>
        private bool isTempMonitored()
        {
            var onOffFmla = getStmtModel().getIsOn();

            if (isParamReadyToSend(onOffFmla, false))
            {
                if (!(bool)getFmlaValue(onOffFmla))
                {
                    return false;
                }
            }
            else
            {
                Debug.GetInstance().LogWarning(1, "getIsOn nicht gesetzt, das Stmt hat keine Funktion!");
            }

            var monitorIOFmla = getStmtModel().getIsMonitoringTemp();

            if (this.isParamReadyToSend(monitorIOFmla, false))
            {
                if ((bool)getFmlaValue(monitorIOFmla))
                {
                    return true;
                }
            }
            else
            {
                Debug.GetInstance().LogWarning(1, "monitoring nicht gesetzt, das Stmt hat keine Funktion!");
            }
            // Also reached when the monitoring flag is missing or false.
            return false;
        }
        #endregion
    }
}
