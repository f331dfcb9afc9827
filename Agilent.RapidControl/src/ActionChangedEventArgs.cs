using System;
using Agilent.RapidControl.UI.PlugInProviderInterfaces;
using Agilent.RapidControl.UI.DashboardPlugInInterfaces;

namespace Agilent.RapidControl
{
	/// <summary>
	/// ActionChangedEventArgs
	/// </summary>
	public class ActionChangedEventArgs : EventArgs
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="deviceId">device identifier</param>
		/// <param name="plugIns">PlugIns</param>
		public ActionChangedEventArgs(int deviceId, IRCStatusDashboardPlugIn[] plugIns)
		{
			// The array is stored as given, not copied, and null is accepted, so later changes to
			// it by the caller show through PlugIns.
			this.PlugIns = plugIns;
			this.DeviceId = deviceId;
		}

		/// <summary>
		/// Device ID
		/// </summary>
		public int DeviceId
		{
			get
			{
				return this.deviceId;
			}

			set
			{
				this.deviceId = value;
			}
		}

		/// <summary>
		/// PlugIns of a device
		/// </summary>
		public IRCStatusDashboardPlugIn[] PlugIns
		{
			get
			{
				return this.plugIns;
			}

			// Because the setter is public, any handler can replace the array that later handlers
			// of the same event see.
			set
			{
				this.plugIns = value;
			}
		}

		private int deviceId;
		private IRCStatusDashboardPlugIn[] plugIns;
	}
}
