using Velvivel.IC.Control.VADetector.Utilities;

namespace Velvivel.IC.Control.VADetector.Components
{
	/// <summary>
	/// <para>
	/// DevAdapterBaseDependencies - contains all (static) dependencies for the device adapter base class.
	/// </para>
	/// </summary>
	public class DevAdapterBaseDependencies
	{

		// the singleton instance
		private static readonly DevAdapterBaseDependencies instance = new DevAdapterBaseDependencies();

		/// <summary>
		/// <para>
		/// gets the singleton.
		/// </para>
		/// </summary>
		/// 
		/// <returns>the singleton.</returns>
		public static DevAdapterBaseDependencies getInst()
		{
			// The instance is created eagerly by the static initializer, so every caller shares
			// one object.
			return instance;
		}

		/// <summary>
		/// <para>
		/// contains the state information of all instruments.
		/// </para>
		/// </summary>
		private DevStateIF devState;

		/// <summary>
		/// <para>
		/// gets state information of all instruments.
		/// </para>
		/// </summary>
		/// 
		/// <returns>state information of all instruments.</returns>
		public DevStateIF getDevState()
		{
			// This is null until setDevState is called.
			return devState;
		}

		/// <summary>
		/// <para>
		/// sets state information of all instruments.
		/// </para>
		/// </summary>
		/// 
		public void setDevState(DevStateIF devState)
		{
			this.devState = devState;
		}

		/// <summary>
		/// <para>
		/// contains the device commands for all known instruments.
		/// </para>
		/// </summary>
		private DevInfoIF devInfo;

		/// <summary>
		/// <para>
		/// gets all known instruments.
		/// </para>
		/// </summary>
		/// 
		/// <returns>device commands for all known instruments.</returns>
		public DevInfoIF getDevInfo()
		{
			// This is null until setDevInfo is called.
			return this.devInfo;
		}

		/// <summary>
		/// <para>
		/// sets all known instruments.
		/// </para>
		/// </summary>
		/// 
		public void setDevInfo(DevInfoIF devInfo)
		{
			this.devInfo = devInfo;
		}

		/// <summary>
		/// <para>
		/// contains the communication protocol container for all connections.
		/// </para>
		/// </summary>
		private ProtocolContainerIF<USBServiceSystemIF> comContainer;

		/// <summary>
		/// <para>
		/// gets communication protocol container for all connections.
		/// </para>
		/// </summary>
		/// 
		/// <returns>communication protocol container for all connections.</returns>
		public ProtocolContainerIF<USBServiceSystemIF> getUsbComContainer()
		{
			// This is null until setUsbComContainer is called.
			return comContainer;
		}

		/// <summary>
		/// <para>
		/// sets communication protocol container for all connections.
		/// </para>
		/// </summary>
		/// 
		/// <param name="comContainer">communication protocol container for all connections.</param>
		public void setUsbComContainer(ProtocolContainerIF<USBServiceSystemIF> comContainer)
		{
			this.comContainer = comContainer;
		}
	}
}
