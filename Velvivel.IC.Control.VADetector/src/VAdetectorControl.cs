/*
 * Start runs a detector mode-parameter controller against a subroutine control and a statement
 * model whose members return fixed values: null, empty, zero, false or FINISHED. It then returns
 * whatever parametrizeDetector reports for a newly created AmperometricDetector. The model's only
 * configured value is the auto range from getRange, and getInputModel returns the model itself, so
 * one object serves as both statement model and input model.
 */
using Velvivel.IC.Control.VADetector.Components;
using Velvivel.IC.Method.Instruments.Modules;
using System;
using System.Messaging;

namespace Velvivel.IC.Control.VADetector
{
    public class VAdetectorControl 
    {
        public bool Start()
        {
            SubroutineCtrlIF ctrlIF = new StubSubroutineCtrl();
            BaseStmtModelIF elcDModeParams = new StubModeParamsStmtModel();
            
            // elcDModeParams is a StubModeParamsStmtModel, so it also implements
            // ELCDModeParamsStmtModelIF and InputBaseModelIF besides the declared BaseStmtModelIF.
            ELCDetectorModeParamsStmtCtrl elcDMModeParams = new ELCDetectorModeParamsStmtCtrl(ctrlIF, elcDModeParams, false);
            // A new detector is created on each call, so nothing carries over between Start calls.
            return elcDMModeParams.parametrizeDetector(new AmperometricDetector());
        }

        /// <summary>
        /// Reports a finished, idle subroutine with no received conditions and no statements, and
        /// it discards every message passed to putMsg.
        /// </summary>
        private class StubSubroutineCtrl : SubroutineCtrlIF
        {
            public override InstanceCtrlIF getInstanceCtrlIF()
            {
                // Callers get no instance control and must cope with null.
                return null;
            }

            public override void putMsg(Message msg)
            {
            }

            public override void clearMsgQueue()
            {
            }

            public override string getName()
            {
                return "";
            }

            public override void init()
            {
            }

            public override StateEnum getState()
            {
                return StateEnum.FINISHED;
            }

            public override bool isRunning()
            {
                return false;
            }

            public override object getMatchObject()
            {
                return new Object();
            }

            public override GroupObject getResGroupObject()
            {
                // Returns a new group with an empty name on each call rather than a shared object.
                return new GroupObject(string.Empty);
            }

            public override bool hasCondReceived()
            {
                return false;
            }

            public override bool isInCond()
            {
                return false;
            }

            public override void setDeleteOldData(bool deleteOldData)
            {
            }

            /// <summary>
            /// Every statement lookup returns null whatever ID or type is given.
            /// </summary>
            public override StmtCtrlIF getFirstStmt(string startIndexStmtID, StmtTypeIF stmtType)
            {
                return null;
            }

            public override StmtCtrlIF getLastStmt(string startIndexStmtID, StmtTypeIF stmtType)
            {
                return null;
            }

            public override StmtCtrlIF getStartStmt()
            {
                return null;
            }

            
            public void run()
            {
            }
        }

        /// <summary>
        /// Statement identity members return null, the time is 0, and acknowledgement is off.
        /// </summary>
        private class StubModeParamsStmtModel : ELCDModeParamsStmtModelIF, BaseStmtModelIF, InputBaseModelIF
        {
            public string getMac()
            {
                return null;
            }

            public string getStmtID()
            {
                return null;
            }

            public StmtTypeIF getStmtType()
            {
                return null;
            }

            public double getTime()
            {
                return 0;
            }

            public string getTypenametid()
            {
                return null;
            }

            public bool isWithAcknowledge()
            {
                return false;
            }
            
            public Range getRange() 
            {
                // Builds a new auto-range Range on each call; the display ID comes from
                // TID.getID("DGEN_P_AUTO").
                return new Range("RANGE_AUTO", Range.InnerEnum.RANGE_AUTO, TID.getID("DGEN_P_AUTO"), 0);
            }

            public InputBaseModelIF getInputModel(AmperometricDetector methodParameters)
            {
                // Ignores methodParameters and returns this same object.
                return this;
            }
        }
    }
}
