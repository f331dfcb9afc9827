using System.Collections.Generic;

namespace Velvivel.IC.Control.VADetector.Components
{
	/// <summary>
	/// This classes are responsible for the current mapping of values between the VA-Detector-Services and this driver.
	/// </summary>
	public class DevAdapterVaDetectorMapping
	{
		/// <summary>
		/// Defines the current list of info-flags.
		/// </summary>
		public static Dictionary<UtilVaMeas.VadData.Info, VaDetectorMeaspointEvent.Info> MEAS_POINT_INFO = new Dictionary<UtilVaMeas.VadData.Info, VaDetectorMeaspointEvent.Info>();
		/// <summary>
		/// Info values missing from this map have no event counterpart, so lookups for them fail.
		/// </summary>
		static DevAdapterVaDetectorMapping()
		{
				MEAS_POINT_INFO.Add(UtilVaMeas.VadData.Info.VALID, VaDetectorMeaspointEvent.Info.VALID);
				MEAS_POINT_INFO.Add(UtilVaMeas.VadData.Info.VALUE_IS_INTERPOLATED, VaDetectorMeaspointEvent.Info.VALID_INTERPOLATED);
				MEAS_POINT_INFO.Add(UtilVaMeas.VadData.Info.INVALID_RANGE_INDEX, VaDetectorMeaspointEvent.Info.INVALID_RANGE_INDEX);
				MEAS_POINT_INFO.Add(UtilVaMeas.VadData.Info.INVALID_VALUE_RANGE_CHANGED, VaDetectorMeaspointEvent.Info.INVALID_VALUE_RANGE_CHANGED);
				MEAS_POINT_INFO.Add(UtilVaMeas.VadData.Info.INVALID_VALUE_OVERFLOW, VaDetectorMeaspointEvent.Info.INVALID_VALUE_OVERFLOW);
		}
	}
}
