/*
 * Abstract contract for controlling a subroutine: its message queue, its state, its condition
 * flags and the lookup of its first, last and start statements. The shared NULL instance is a null
 * object whose members do nothing and report a finished, non-running subroutine with no
 * statements. Callers can hold it in place of a real controller.
 */
using Velvivel.IC.Control.VADetector.Utilities;
using System.Messaging;

namespace  Velvivel.IC.Control.VADetector.Components
{

    public abstract class SubroutineCtrlIF
    {

		/// <summary>
		/// Created once when the class is first used, and shared by every caller.
		/// </summary>
		public static SubroutineCtrlIF NULL = new NullSubroutineCtrl();

		private class NullSubroutineCtrl : SubroutineCtrlIF
        {
            public override InstanceCtrlIF getInstanceCtrlIF()
            {
                // Returns null, so callers have to check before using the instance control.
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
                // Reports FINISHED rather than UNDEFINED, so state checks treat the null object as
                // done.
                return StateEnum.FINISHED;
            }

            public override bool isRunning()
            {
                return false;
            }

            public override object getMatchObject()
            {
                // Returns a new object on every call, so two calls never compare equal by
                // reference.
                return new object();
            }

            public override GroupObject getResGroupObject()
            {
                // Group object built with an empty name, also a new instance on each call.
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

            /// <summary>
            /// Not an override, since the abstract class declares no run member.
            /// </summary>
            public void run()
            {
            }
        }

        public abstract InstanceCtrlIF getInstanceCtrlIF();

        public abstract void putMsg(Message msg);

        public abstract void clearMsgQueue();

        public abstract string getName();

        public abstract void init();

        public abstract StateEnum getState();

        public abstract bool isRunning();

        public abstract object getMatchObject();

        public abstract GroupObject getResGroupObject();

        public abstract bool hasCondReceived();

        public abstract bool isInCond();

        public abstract void setDeleteOldData(bool deleteOldData);

        public abstract StmtCtrlIF getFirstStmt(string startIndexStmtID, StmtTypeIF stmtType);

        public abstract StmtCtrlIF getLastStmt(string startIndexStmtID, StmtTypeIF stmtType);

        public abstract StmtCtrlIF getStartStmt();

        /// <summary>
        /// UNDEFINED is the first member and therefore the default value of the enum.
        /// </summary>
        public enum StateEnum
        {
            UNDEFINED, STOP, ERROR, WORK, HOLD,
            WORK_DONE, READY_TO_FINISH, READY_TO_COND, FINISHED
        };
    }
}
