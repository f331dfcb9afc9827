using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Velvivel.IC.Control.VADetector.Components
{
	/// <summary>
	/// Auto infos of a serial (RS) service system: what counts as one and who is told of it.
	/// </summary>
	public abstract partial class RSServiceSystem
	{
		/// <summary>
		/// An auto info is a line made only of the ';'-separated tokens handleAutoInfo knows:
		/// ".R" (ready), ".E" (error) and "E" with an error number. Group 1 holds the whole line.
		/// </summary>
		private static readonly Regex PATTERN_AUTO_INFO = new Regex(@"^((?:\.[RrEe]|E[0-9]{1,3})(?:;(?:\.[RrEe]|E[0-9]{1,3}))*)$");

		private readonly List<ServiceDataEventListener> serviceDataListeners = new List<ServiceDataEventListener>();

		/// <summary>Registers a listener for the items the auto infos produce.</summary>
		public void addServiceDataEventListener(ServiceDataEventListener listener)
		{
			lock (serviceDataListeners)
			{
				serviceDataListeners.Add(listener);
			}
		}

		/// <summary>Hands an item with the given node and int data to every registered listener.</summary>
		protected void fireRSServiceItemEvents(int nodeId, int data)
		{
			List<ServiceDataEventListener> listeners;
			lock (serviceDataListeners)
			{
				listeners = new List<ServiceDataEventListener>(serviceDataListeners);
			}
			foreach (ServiceDataEventListener listener in listeners)
			{
				RSServiceItem item = new RSServiceItem(listener, nodeId);
				item.setIntData(data);
				item.fireServiceData();
			}
		}
	}
}
