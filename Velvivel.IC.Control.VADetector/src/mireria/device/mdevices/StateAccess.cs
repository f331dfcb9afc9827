/*
 * Splits a device state word into three fields. Bits 28 to 31 give the global state (READY, GO,
 * HOLD), and bits 24 to 27 give the sequence (INAC, START, MAIN, GENERAL). Bits 0 to 27 give the
 * detail, which includes the sequence bits. The detail constants are therefore compared with
 * Detail, not with the whole word. The object cannot change once built, whether from a raw int or
 * from a state service item.
 */
namespace Velvivel.IC.Control.VADetector.mireria.device.mdevices
{
	public class StateAccess
	{
		public const int READY = 1;
		public const int GO = 2;
		public const int HOLD = 3;
		public const int INAC = 1;
		public const int START = 2;
		public const int MAIN = 3;
		public const int GENERAL = 4;
		private const int GLOBAL_MASK = unchecked((int) 0xf0000000);
		private const int GLOBAL_SHIFT = 28;
		private const int SEQUENCE_MASK = 0xf000000;
		private const int SEQUENCE_SHIFT = 24;
		/// <summary>
		/// For 0x13000006, State is 1 (READY), Sequence is 3 (MAIN) and Detail is 0x3000006, equal
		/// to MAIN_MEAS.
		/// </summary>
		private const int DETAIL_MASK = 0xfffffff;
        public const int READY_INAC = 0x1000000;
        public const int GO_RUN = 0x3000000;
        public const int GO_INAC = 0x3000001;
        public const int INIT = 0x3000002;
        public const int START_PAUSE = 0x2000005;
        public const int START_PAUSE1 = 0x2000003;
        public const int START_INIT = 0x2000008;
        public const int START_PAUSE2 = 0x200001e;
        public const int START_VOL = 0x2000000;
        public const int START_MEAS = 0x2000001;
        public const int START_SLOPE = 0x2000002;
        public const int MAIN_MEAS = 0x3000006;
        public const int MAIN_DOSING = 0x3000017;
        public const int MAIN_EXTRTIME = 0x3000018;
        public const int GENERAL_FILL = 0x4000000;
        public const int GENERAL_REFILL = 0x4000001;
        public const int MAIN_FILL = 0x3000009;
        public const int MAIN_EXCHANGE = 0x300000a;
        public const int MAIN_GOPOS = 0x300000b;
        public const int MAIN_ZEROADJUST = 0x300000c;
        public const int MAIN_ADJUST = 0x300000d;
        public const int MAIN_LEVEL = 0x300000e;
        public const int MAIN_COCK = 0x300000f;
        public const int MAIN_INITPOS = 0x3000010;
        public const int MAIN_TOEND = 0x3000011;
        public const int MAIN_MAKESTEP = 0x3000012;
        public const int MAIN_PREP = 0x3000013;
        public const int MAIN_EMPTY = 0x3000014;
        public const int MAIN_CONDOK = 0x3000015;
        public const int MAIN_CONDNOTOK = 0x3000016;
        public const int MAIN_CONDOVERTITRATED = 0x3000024;
        public const int MAIN_COND_AUTOSTARTED = 0x3000022;
        public const int MAIN_FILLWAIT = 0x3000025;
        public const int MAIN_TITRATE = 0x3000019;
        public const int MAIN_DONE = 0x300001A;
        public static readonly int HOLD_INAC = 0x30000000;
		private readonly int mState;

		internal virtual int State
		{
			get
			{
				// The shift is arithmetic on int, so top-nibble values 8 to 15 come back negative;
				// states 1 to 3 are unaffected.
				return (mState & GLOBAL_MASK) >> GLOBAL_SHIFT;
			}
		}

		public virtual int Sequence
		{
			get
			{
				return (mState & SEQUENCE_MASK) >> SEQUENCE_SHIFT;
			}
		}

		public virtual int Detail
		{
			get
			{
				return (mState & DETAIL_MASK);
			}
		}

		public virtual bool Ready
		{
			get
			{
				return State == READY;
			}
		}

		public virtual bool Go
		{
			get
			{
				return State == GO;
			}
		}

		public virtual bool Hold
		{
			get
			{
				return State == HOLD;
			}
		}

		public StateAccess(int state)
		{
			mState = state;
		}

		/// <summary>
		/// The state code of a device that is ready, with the given sequence and detail.
		/// </summary>
		public static int getStateCode(int detail)
		{
			// Example: READY_INAC gives 0x11000000. Detail bits above 27 are masked off, so they
			// cannot change the global state.
			return (READY << GLOBAL_SHIFT) | (detail & DETAIL_MASK);
		}

		public StateAccess(ServiceItem si)
		{
			// Accepts only the state item id. If GetInt throws because the meaning is not 0 and
			// the assertion returns, mState stays 0, so Ready, Go and Hold are all false.
			if (!(si.ID == 3145728))
			{
				mireria.sys.Utils.AssertM("kann kein State item sein");
			}
			try
			{
				mState = si.GetInt();
			}
			catch (ServiceException)
			{
				mireria.sys.Utils.AssertM("StateAccess");
			}
		}

		public bool isReady()
		{
			return Ready;
		}
	}
}
