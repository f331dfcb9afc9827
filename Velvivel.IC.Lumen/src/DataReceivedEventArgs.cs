/*
 * Event payload pairing a settable byte array with a separate integer count.
 */
using System;

namespace Velvivel.IC.Lumen
{
	public class DataReceivedEventArgs : EventArgs
	{
		public byte[] Buffer { get; set; }
		public int Count { get; set; }
	}
}
