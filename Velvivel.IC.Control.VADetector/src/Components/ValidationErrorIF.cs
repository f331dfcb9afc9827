using System.Collections.Generic;

namespace Velvivel.IC.Control.VADetector.Components
{
	/// <summary>
	/// Stellt den Fehlerzustand und eine Fehlerbeschreibung einer VA-ChronoPad Validierung bereit.
	/// 
	/// Wird vom ValidationService zurueckgegeben.
	/// </summary>
	public abstract class ValidationErrorIF
	{

		public abstract Type getType();

		public abstract List<System.Tuple<TID, string[]>> getErrorMessage();

		public abstract List<int> getStepNumber();

		/// <summary>
		/// Formatiert den Fehlerzustand des ValidationService dezimal,
		/// fuer die Errorstatus-Ausgabe der Methode im PASV.
		/// </summary>
		public enum Type
		{
			/// <summary>
			/// The numeric values are part of the decimal error-status output, so existing numbers
			/// must not change.
			/// </summary>
			NO_ERROR = 0,
			INVALID_POTENTIAL = 1,
			INVALID_SWEEPRATE = 2,
			STEP_DURATION_OUTSIDE_LIMITS = 3,
			INVALID_RANGE = 4,
			INVALID_RANGE_DAMPING_COMBINATION = 5,
			MEAS_DURATION_OUTSIDE_LIMITS = 6,
			TOO_MUCH_STEPS = 7,
			TOO_FEW_STEPS = 8,
			CYCLE_TIME_TOO_LONG = 9,
			INVALID_CHANNEL = 10,
			MEAS_START_OUTSIDE_LIMITS = 11,
			MEAS_END_OUTSIDE_LIMITS = 12,
			MEAS_END_LESS_OR_EQUAL_THAN_START = 13,
			MEAS_NO_RAMP_ALLOWED = 14,
			MEAS_END_GREATER_THAN_CYCLE_TIME = 15,
			MEAS_START_GREATER_THAN_CYCLE_TIME = 16,
			CV_INVALID_CYCLETIME = 17,
			CV_INVALID_NUM_PREPARINGCYCLES = 18,
			CV_INVALID_NUM_MEASURINGCYCLES = 19,
			CV_INVALID_NUM_TOTALCYCLES = 20

		}
	}

}
