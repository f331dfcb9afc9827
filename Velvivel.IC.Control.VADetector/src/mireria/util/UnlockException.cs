using System;

namespace Velvivel.IC.Control.VADetector.mireria.util
{
	/// <summary> Wird geworfen, wenn ein Lock nicht freigegeben werden kann.
	/// </summary>
	[Serializable]
	public class UnlockException : SystemException
	{
		/// <summary>
		/// Thrown by Lock.Unlock when the calling thread is not the owner or holds no lock.
		/// </summary>
		public UnlockException(String message) : base(message)
		{
		}
	}
}
