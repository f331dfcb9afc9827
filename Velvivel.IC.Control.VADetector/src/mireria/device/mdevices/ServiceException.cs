/*
 * Carries a numeric service failure code that the constructor fixes and the properties and getters
 * only read afterwards.
 */
namespace Velvivel.IC.Control.VADetector.mireria.device.mdevices
{
	using System;
	using Debug = mireria.sys.Debug;

	/// <summary>
	/// Carries one of the codes below; MessageId always returns -1, while both getter methods
	/// return the code.
	/// </summary>
	[Serializable]
	public class ServiceException: Exception
	{
		public const int INVALID_PROCESS = 0;
		public const int INVALID_SERVICE = 1;
		public const int INVALID_NODE = 2;
		public const int INVALID_DATA = 3;
		public const int DISCONNECTED = 4;
		public const int TIMEOUT = 5;
		public const int NO_VALUE = 6;
		public const int HEADER = 7;
		public const int NO_CONNECTION = 8;
		public const int COMM_ERROR = 9;
		public const int COMM_LOST = 10;
		
		private readonly int mExc;
		
		public virtual int MessageId
		{
			get
			{
				return - 1;
			}
		}

		/// <summary>
		/// Returns the same code as getMessageId and getExceptionNo, unlike the MessageId property.
		/// </summary>
		public virtual int MessageExc
		{
			get
			{
				return mExc;
			}
		}

		/// <summary>
		/// Any int is accepted without checking it against the codes above, and no message text is
		/// passed to the base exception.
		/// </summary>
		public ServiceException(int exc)
		{
			mExc = exc;
		}

		public int getMessageId()
		{
			return mExc;
		}

		public int getExceptionNo()
		{
			return mExc;
		}
	}
}
