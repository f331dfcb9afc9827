/*
 * Event payload carrying one settable flag for the automatic-adjustment state.
 */
using System;

namespace Velvivel.IC.Lumen
{
	public class AutoAdjustStateChangedEventArgs : EventArgs
	{
		public bool IsAutoAdjusting { get; set; }
	}
}
