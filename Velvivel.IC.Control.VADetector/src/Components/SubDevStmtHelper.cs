/*
 * Provides a base for single sub-device statement controllers, together with a statement model and
 * a state info event. The controller's constructor keeps none of its arguments, and its steps
 * return without effect. Its checks give fixed answers: checkHardware and isAllowedToSendOnDevice
 * return true, and reserveHardware returns false. StmtModel builds a fresh input model on each
 * call. StateInfoEvent keeps a text value next to what its InfoEvent base receives.
 */
using System;
using Velvivel.IC.Method.Instruments.Modules;

namespace Velvivel.IC.Control.VADetector.Components
{
    public abstract class SingleSubDevStmtCtrl
    {
        protected SingleSubDevStmtCtrl(SubroutineCtrlIF subroutineCtrl,
            SingleSubDevStmtModelIF stmtModel, bool recalc)
        {
        }

        public void createUnitIdentifier(int subdevElcdetector)
        {
        }

        public void setDeviceRun(bool value)
        {

        }

        public void checkDevice()
        {

        }

        public bool checkHardware()
        {
            return true;
        }

        public void doSendResHardwareToStmtCtrl()
        {
        }

        public bool reserveHardware()
        {
            return false;
        }

        public void sendResHardwareOkToStmtCtrl()
        {
        }

        public int getActExtMsgId()
        {
            return 0;
        }

        public void observingCheckDev()
        {

        }

        public void devMonitoringCheck()
        {

        }

        public void sendWorkDoneToSubroutineCtrl()
        {

        }

        public bool isAllowedToSendOnDevice()
        {
            return true;
        }

        public void stopStmt()
        {

        }

        public void unsubscribeDevice()
        {

        }

        public void unlockHardware()
        {

        }

        public void cancelResHardware()
        {

        }

        public void subscribeAdapterEvent(AdapterMsgEnum adapterMsgEnum,
            ELCDetectorStmtMsgDefsEnum eLCDetectorStmtMsgDefsEnum)
        {

        }

        public bool isParamReadyToSend()
        {
            return true;
        }

        /// <summary>
        /// A statement parameter can be sent once it is given.
        /// </summary>
        public bool isParamReadyToSend(object param, bool isOptional)
        {
            // The parameterless overload returns true, so the result is just param != null. A
            // given value yields true and null yields false. isOptional does not change this, so a
            // null optional parameter also counts as not ready.
            return isParamReadyToSend() && param != null;
        }

        /// <summary>
        /// Messages the statement does not handle itself need no further handling here.
        /// </summary>
        protected void processMsg(System.Messaging.Message msg)
        {
        }

        protected void cleanUpRun()
        {
        }

        public StmtModel getStmtModel()
        {
            // Each call returns a new StmtModel. It has no fields, so no state carries over
            // between calls.
            return new StmtModel();
        }

        public object getFmlaValue(bool getIsOn)
        {
            return null;
        }

        public Exception createStmtCtrlException(StmtCtrlException.Type handleAdapterException)
        {
            // Whatever type is passed in, the result is a plain Exception with no message.
            return new Exception();
        }

        public SubRoutineCtrlIF getSubRoutineCtrlIF()
        {
            // Each call returns a new SubRoutineCtrlIF. Its getInstanceCtrlIF returns null, so the
            // path to a data module services adapter stops there and needs a null check.
            return new SubRoutineCtrlIF();
        }

        public DevStmtHelper getDevStmtHelper()
        {
            return new DevStmtHelper();
        }

        public void doSendLockToStmtCtrl()
        {
        }
    }

    public class StmtModel
    {
        public bool getIsOn()
        {
            return false;
        }

        public bool getTemp()
        { return false; }

        /// <summary>
        /// Each call builds a fresh mode parameter statement and gives it a detector model named
        /// "Vadetector" with index 1. It wraps that statement in an ELCDModeParamsStmtModel and
        /// lets the wrapper derive the input model from the method parameters.
        /// </summary>
        public InputBaseModelIF getInputModel(AmperometricDetector methodParameters)
        {
            DBElcdModeParamStmt dbModeParamStmt = new DBElcdModeParamStmt();
            dbModeParamStmt.setDetectorModel(new DBELCDetectorModel("Vadetector", 1));
            ELCDModeParamsStmtModel vaModel = new ELCDModeParamsStmtModel(dbModeParamStmt);
            return vaModel.getInputModel(methodParameters);
        }

        public bool getIsMonitoringTemp()
        {
            return false;
        }
    }

    /// <summary>
    /// An info event whose value is a state text.
    /// </summary>
    public class StateInfoEvent : InfoEvent
    {
        private string infoValue = string.Empty;

        public StateInfoEvent(string deviceId, int index, string value) : base(deviceId, index, value)
        {
            infoValue = value;
        }

        public StateInfoEvent(string deviceId, int index, USBServiceItem item) : base(deviceId, index, item)
        {
            // A null string from the item becomes empty here. The string constructor and
            // setInfoValue store their value as given, null included.
            infoValue = item.getString() ?? string.Empty;
        }

        public string getInfoValue()
        {
            return infoValue;
        }

        public void setInfoValue(string value)
        {
            infoValue = value;
        }
    }
}
