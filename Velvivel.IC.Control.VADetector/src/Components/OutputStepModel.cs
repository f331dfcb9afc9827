/*
 * An immutable step for the output models. The constructor stores duration, start voltage, end
 * voltage and mode once, and each getter returns the stored value unchanged.
 */
namespace Velvivel.IC.Control.VADetector.Components
{
	/// <summary>
	/// A step of an output model as the transformers build it.
	/// </summary>
	public class OutputStepModel : OutputStepModelIF
	{
		/// <summary>
		/// The duration is in milliseconds. The readonly fields keep a built step from changing
		/// after a transformer hands it on.
		/// </summary>
		private readonly int stepDuration;
		private readonly double stepStartVoltage;
		private readonly double stepEndVoltage;
		private readonly OutputStepModelIF.StepMode stepMode;

		/// <param name="stepDuration">duration in milliseconds</param>
		public OutputStepModel(int stepDuration, double stepStartVoltage, double stepEndVoltage, OutputStepModelIF.StepMode stepMode)
		{
			this.stepDuration = stepDuration;
			this.stepStartVoltage = stepStartVoltage;
			this.stepEndVoltage = stepEndVoltage;
			this.stepMode = stepMode;
		}

		public OutputStepModelIF.StepMode getStepMode()
		{
			return stepMode;
		}

		public int getStepDuration()
		{
			return stepDuration;
		}

		public double getStepStartVoltage()
		{
			return stepStartVoltage;
		}

		public double getStepEndVoltage()
		{
			return stepEndVoltage;
		}
	}
}
