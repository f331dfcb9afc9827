using Velvivel.IC.Control.VADetector.Utilities;
using Velvivel.IC.Control.VADetector.Components;

namespace Velvivel.IC.Control.VADetector.Components
{
	/// <summary>
	/// <para>
	/// DevStateIF - interface to set the various device states and getting state information.
	/// </para>
	/// </summary>
	public abstract class DevStateIF
	{
		/// <summary>
		/// <para>
		/// State - defines the current device states.
		/// </para>
		/// <para>
		/// This state information is used to determine the current state of a module.
		/// </para>
		/// </summary>
		public enum State
		{ 
			/// <summary>
			/// <para>
			/// instance is new; i.e. it was never initialized or known by the system before.
			/// </para>
			/// </summary>
			NEW_DEVICE,

			/// <summary>
			/// <para>
			/// instance is not connected.
			/// </para>
			/// </summary>
			NOT_CONNECTED,

			/// <summary>
			/// <para>
			/// instance is connected, but not initialized.
			/// </para>
			/// </summary>
			CONNECTED,

			/// <summary>
			/// <para>
			/// instance is re-initialized (after it was known to the system before).
			/// </para>
			/// </summary>
			RE_INITIALIZED,

			/// <summary>
			/// <para>
			/// instance was initialized, but the firmware version is different from the one required.
			/// </para>
			/// </summary>
			WRONG_FIRMWARE,

			/// <summary>
			/// <para>
			/// instance is new and was initialized.
			/// </para>
			/// </summary>
			NEWDEV_INITIALIZED,

			/// <summary>
			/// <para>
			/// instance is basic initialized.
			/// </para>
			/// </summary>
			INITIALIZED,

			/// <summary>
			/// <para>
			/// instance has an overload state.
			/// </para>
			/// </summary>
			OVERLOADED,

			/// <summary>
			/// <para>
			/// instance is in an error state.
			/// </para>
			/// </summary>
			ERROR,

			/// <summary>
			/// <para>
			/// instance is ready for the next operation.
			/// </para>
			/// </summary>
			READY,

			/// <summary>
			/// <para>
			/// instance is busy with an operation.
			/// </para>
			/// </summary>
			BUSY,

			/// <summary>
			/// <para>
			/// instance basic init was requested from application.
			/// </para>
			/// </summary>
			BASIC_INIT_REQUESTED
		}

		/// <summary>
		/// States are kept per device id string; the rules for storing them and for the queries
		/// below belong to the implementation.
		/// </summary>
		public abstract State getState(string deviceId);

		public abstract void setState(string deviceId, State state);

		/// <summary>
		/// Listeners are registered on the state holder as a whole, not per device id.
		/// </summary>
		public abstract void addDevStateListener(DevStateListener listener);

		public abstract bool removeDevStateListener(DevStateListener listener);

		public abstract bool isConnected(string deviceId);

		public abstract bool isNotConnected(string deviceId);

		public abstract bool isNewDevice(string deviceId);

		public abstract bool isInitialized(string deviceId);

		public abstract bool isNewDevInitialized(string deviceId);

		public abstract bool isOverloaded(string deviceId);

		public abstract bool isError(string deviceId);

		public abstract bool isWrongFirmware(string deviceId);

		public abstract bool isReady(string deviceId);

		public abstract bool isBusy(string deviceId);

		public abstract bool isReInitialized(string deviceId);

		public abstract bool isAvailable(string deviceId);
	}
}
