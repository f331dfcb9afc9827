/*
 * Groups three independently settable integers: a device ID, an index and a level.
 */
using System;
using Velvivel.IC.RCNet.TTEditor;

namespace Velvivel.IC.RCNet.Flamingo
{
	internal class RemoteBoxScanLinesInfo
	{
		public int DeviceID { get; set; }
		public int Index { get; set; }
		public int Level { get; set; }
	}
}
