/*
 * Cell description in fluent style: name and the two-argument lastSaveDate return the cell, while
 * the TimeUnit-only overload reads the date back.
 */
using Velvivel.IC.Method;

namespace Velvivel.IC.Control.VADetector.Components {
	public enum DevAdapterELCDCellIF_MonitoringAction {
		STOP = 0,
		REPORT = 1,
		DISPLAY = 2,
	}

	public interface DevAdapterELCDCellIF {
		DevAdapterELCDCellIF_Electrode workingElectrode();

		DevAdapterELCDCellIF_Electrode referenceElectrode();

		DevAdapterELCDCellIF name(string toString);

		DevAdapterELCDCellIF lastSaveDate(long time, TimeUnit unit);

		long lastSaveDate(TimeUnit timeUnit);
	}
}
