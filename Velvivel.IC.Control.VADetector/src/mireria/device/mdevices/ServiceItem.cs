/*
 * Holds one value reported by a device service: the process, service and node ids, an index, a
 * meaning code, and an int, double, string or byte payload. Meaning 0 marks a valid value. The
 * numeric getters throw ServiceException(6) for any other meaning, and the numeric setters reset
 * it to 0. One listener at a time can be attached, and FireEvent hands it a copy rather than this
 * object.
 */
namespace Velvivel.IC.Control.VADetector.mireria.device.mdevices
{

	public class ServiceItem
	{
		public const int VALUE = 0;
		public const int OFF = 1;
		public const int MIN = 2;
		public const int MAX = 3;
		public const int INVALID = 4;
		public const int AUTO = 5;
		public const int TRACE_ON = 1792;
		public const int TRACE_OFF = 2048;
		public const int CLEAR = 3;
		public const int MEMORIZE = 4;
		public const int QUERY = 5;

		public int M_DEVICE_ID;
		private int mID;
		private int mSid;
		private readonly int mNid;
		private int mMeaning;
		private int mIndex;
		private int mInt;
		private double mDbl;
		private string mStr;
		private IServiceListener listener;
		private sbyte[] mBin;

		public virtual string String
		{
			get
			{
				return mStr;
			}
			set
			{
				mStr = value;
			}
		}

		public virtual sbyte[] Bin
		{
			get
			{
				return mBin;
			}
			set
			{
				mBin = value;
			}
		}

		public virtual int ID
		{
			get
			{
				return mNid;
			}
		}

		public virtual int ServiceID
		{
			get
			{
				return mSid;
			}
		}

		public virtual int ProcessID
		{
			get
			{
				return mID;
			}
		}

		public virtual bool Value
		{
			get
			{
				return mMeaning == 0;
			}
		}

		public ServiceItem(int pid, int sid, int nid, int meaning, int index)
		{
			mID = pid;
			mSid = sid;
			mNid = nid;
			mMeaning = meaning;
			mIndex = index;
			listener = null;
		}

		/// <summary>
		/// The one- and two-argument constructors leave the process, service and device ids at 0
		/// and the index at -1.
		/// </summary>
		public ServiceItem(int id, int meaning)
		{
			mNid = id;
			mMeaning = meaning;
			mIndex = - 1;
		}

		public ServiceItem(int id)
		{
			mNid = id;
			mMeaning = 0;
			mIndex = - 1;
		}

		public virtual int GetIndex()
		{
			return mIndex;
		}

		public virtual int GetMeaning()
		{
			return mMeaning;
		}

		protected internal virtual void SetMeaning(int meaning)
		{
			mMeaning = meaning;
		}

		protected internal virtual void SetIndex(int index)
		{
			mIndex = index;
		}

		/// <summary>
		/// The value is kept as a double and narrowed here; a float stored by SetFloat comes back
		/// unchanged.
		/// </summary>
		public virtual float GetFloat()
		{
			if (Value)
			{
				return (float)mDbl;
			}
			throw new ServiceException(6);
		}

		public virtual double GetDouble()
		{
			if (Value)
			{
				// Returned at full precision, so a double set through SetDouble keeps all its
				// digits.
				return mDbl;
			}
			throw new ServiceException(6);
		}

		public virtual int GetInt()
		{
			if (Value)
			{
				return mInt;
			}
			throw new ServiceException(6);
		}

		/// <summary>
		/// Replaces any earlier listener; RemoveListener clears it only when given that same
		/// instance.
		/// </summary>
		protected internal virtual void AddListener(IServiceListener sl)
		{
			lock (this)
			{
				listener = sl;
			}
		}

		protected internal virtual bool RemoveListener(IServiceListener sl)
		{
			lock (this)
			{
				if (sl == listener)
				{
					listener = null;
					return true;
				}
				return false;
			}
		}

		/// <summary>
		/// The listener runs while this item is locked, so AddListener or RemoveListener on other
		/// threads wait until it returns.
		/// </summary>
		protected internal virtual void  FireEvent()
		{
			lock (this)
			{
				if (listener != null)
				{
					listener.processItem(Copy());
				}
			}
		}

		protected internal virtual void SetInt(int i)
		{
			mMeaning = 0;
			mInt = i;
		}
		
		protected internal virtual void SetFloat(float f)
		{
			mMeaning = 0;
			mDbl = f;
		}
		
		protected internal virtual void SetDouble(double d)
		{
			mMeaning = 0;
			mDbl = d;
		}

		/// <summary>
		/// The byte array is shared by reference, so the copy and the original see the same bytes.
		/// </summary>
		public virtual ServiceItem Copy()
		{
			ServiceItem dw = new ServiceItem(mNid);
			dw.M_DEVICE_ID = M_DEVICE_ID;
			dw.mID = mID;
			dw.mSid = mSid;
			dw.mMeaning = mMeaning;
			dw.mIndex = mIndex;
			dw.mInt = mInt;
			dw.mDbl = mDbl;
			dw.mStr = mStr;
			dw.mBin = mBin;
			return dw;
		}
	}
}
