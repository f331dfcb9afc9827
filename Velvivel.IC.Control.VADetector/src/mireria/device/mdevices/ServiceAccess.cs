/*
 * Names the numeric service ids and uses a ServiceSystem to end processes on the device. Kill
 * writes the pid into item 2, fires action 5 and frees that pid's bit in the system's mask.
 * KillAll fires action 55 and clears the whole mask. Both lock this instance, so two calls through
 * one ServiceAccess do not interleave their write and action steps.
 */
namespace Velvivel.IC.Control.VADetector.mireria.device.mdevices
{
	public class ServiceAccess
	{
		public const int IC = 1;
		public const int SYSTEM = 0;
		public const int DIAG = 1;
		public const int VA = 2;
		public const int BURET = 3;
		public const int DOS = 4;
		public const int SAMPLECHANGER = 6;
		public const int SAMPLECHANGERDIAG = 7;
		public const int MEAS_PH = 10;
		public const int MEAS_U = 11;
		public const int MEAS_IPOL = 12;
		public const int MEAS_UPOL = 13;
		public const int MEAS_TEMP = 14;
		public const int MEAS_CONC = 15;
		public const int MEAS_COND = 16;
		public const int MEAS_TRANS = 17;
		public const int SET_PH = 20;
		public const int SET_U = 21;
		public const int SET_IPOL = 22;
		public const int SET_UPOL = 23;
		public const int MET_PH = 40;
		public const int MET_U = 41;
		public const int MET_IPOL = 42;
		public const int MET_UPOL = 43;
		public const int MET_COND = 44;
		public const int DET_PH = 50;
		public const int DET_U = 51;
		public const int DET_IPOL = 52;
		public const int DET_UPOL = 53;
        public const int KFT_IPOL = 62;
        public const int KFT_UPOL = 63;
		public const int STAT_PH = 70;
		public const int STAT_U = 71;
		public const int KFC = 80;
		public const int BRC = 81;
		public const int HEATER = 90;
		public const int PHOTO = 91;
		public const int PHOTODIAG = 92;
		public const int RANZI = 93;
		public const int LCS = 99;
		public const int ELT = 100;
		private readonly ServiceSystem mSys;

		public ServiceAccess(ServiceSystem ss)
		{
			mSys = ss;
		}

		/// <summary>
		/// Reports every service id as present.
		/// </summary>
		public virtual bool HasService(int sid)
		{
            return (true);
		}

		public virtual void Kill(int pid)
		{
			lock (this)
			{
				mSys.SetValue(2, pid);
				mSys.SetAction(5, 256);
				// The bit is freed only after both device calls return; if either throws, the pid
				// stays marked.
				mSys.PutPid(pid);
			}
		}

		public virtual void KillAll()
		{
			lock (this)
			{
				mSys.SetAction(55, 256);
				mSys.PutPid();
			}
		}
	}
}
