namespace Velvivel.IC.Control.VADetector.Components
{
	using System;
	using System.Messaging;
	using System.Threading;
	
	using Velvivel.IC.Control.VADetector.Utilities;
	
	/// <summary>Diese Klasse ist die Basisimplementation des IC-Adapters für ein über Instrumenten-USB angeschlossenes Gerät.
	/// Sie basiert auf der USBServiceSystemIF-Schnittstelle. 
	/// </summary>
	public abstract class DevAdapterMUsbBase : DevAdapterMBase
	{
		private Semaphore mSemaphore;
		public DevAdapterMUsbBase(String deviceId, int index) : base(deviceId, index)
		{}
		/// <summary>{@inheritDoc}
		/// 
		/// Stellt den IC-lokalen USB-COM-Service bereit. </summary>
		protected override ServiceSystemIF getServiceSystem()
		{
			// The service system is looked up per device id on every call.
			USBServiceSystemIF userSrv = DevAdapterBaseDependencies.getInst().getUsbComContainer().getProtocol(deviceId);
			// If no service system is registered for this device id, the lookup ends in
			// NoConnectionException instead of returning null.
			if (userSrv == null)
			{
				Debug.GetInstance().Log(1, "Für das Geräte mit der Id: " + deviceId + " ist kein ServiceSystem vorhanden");
				throw new NoConnectionException();
			}
			return (ServiceSystemIF)userSrv;
		}
	}
}
