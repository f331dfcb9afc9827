using System;

namespace Velvivel.IC.Control.VADetector.Components
{

	/// <summary>
	/// Signalisiert Fehler am VA-Detektor .
	/// </summary>
	public class VaDetectorErrorEvent : InfoEvent, DevEventIF
	{
		public enum ErrorType
		{
			NONE,
			LEAK,
			FAILER_POWER_SUPPLY,
			DATABUFFER_OVERFLOW_FPGA,
			HEATER_ERROR_MEAS,
			NO_CONNECTION_EXCEPTION, // Tritt auf, wenn keine Verbindung zum Gerät aufgebaut werden kann
			COMMUNICATION_ERROR_EXCEPTION, // Allgemeiner Kommunikationsfehler bei einer Anfrage
			COMMUNICATION_LOST_EXCEPTION, // Verbindung zum Gerät wurde unterbrochen
			VA_DETECTOR_PARAM_EXCEPTION, // Parameter für VA-Detektor können nicht gesetzt werden, da VA-Detektor ausgeschaltet o.ä.
			EXCEPTION
		}
		/// <summary>
		/// The default info text is kept when the three-argument constructor is used.
		/// </summary>
		private readonly ErrorType errorType = ErrorType.NONE;
		private readonly string errorInfo = "No Information";

		public VaDetectorErrorEvent(string deviceId, int index, ErrorType errorType) : base(deviceId, index)
		{
			this.errorType = errorType;
		}

		public VaDetectorErrorEvent(string deviceId, int index, ErrorType errorType, string errorInfo) : base(deviceId, index)
		{
			this.errorType = errorType;
			this.errorInfo = errorInfo;
		}


		public ErrorType getErrorType()
		{
			return errorType;
		}

		public string getErrorInfo()
		{
			return errorInfo;
		}

		/// <summary>
		/// DeviceId and index are passed to the base, but these accessors throw. Callers must use
		/// the InfoEvent members instead.
		/// </summary>
		public string getDeviceId()
		{
			throw new NotSupportedException();
		}

		public int getIndex()
		{
			throw new NotSupportedException();
		}
	}

}
