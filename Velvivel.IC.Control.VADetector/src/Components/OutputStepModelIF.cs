namespace Velvivel.IC.Control.VADetector.Components
{
	/// <summary>
	/// One step of an output model: how long it lasts, the voltage at its start and end, and what
	/// it does. The measuring modes carry the values of StepMeasMode, so a measuring step's mode
	/// can be cast to it.
	/// </summary>
	public interface OutputStepModelIF
	{
		StepMode getStepMode();

		/// <summary>Duration in milliseconds.</summary>
		int getStepDuration();

		double getStepStartVoltage();

		double getStepEndVoltage();

		public enum StepMode
		{
			MEAS_ADD = StepMeasMode.MEAS_ADD,
			/// <summary>Holds a fixed potential without measuring.</summary>
			POT_FIX = 4
		}
	}
}
