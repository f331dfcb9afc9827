/*
 * Event payload pairing a settable connection flag with an integer error code.
 */
using System;

namespace Velvivel.IC.Lumen
{
	public class ConnectionEventArgs : EventArgs
	{
		public bool IsConnected { get; set; }
		public int ErrorCode { get; set; }
	}
}
