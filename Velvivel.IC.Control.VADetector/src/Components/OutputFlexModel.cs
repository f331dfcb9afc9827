using System.Collections.Generic;

namespace Velvivel.IC.Control.VADetector.Components
{
	/// <summary>
	/// Output model of a flexible step sequence: the steps of one cycle, the measuring mode, the
	/// range settings and the voltage the cell keeps once the measurement stops.
	/// </summary>
	public class OutputFlexModel : OutputFlexModelIF
	{
		private readonly double cellVoltageAfterStop;
		private readonly ELCDOutputParamOptionsIF.MeasMode measMode;
		private readonly List<OutputStepModelIF> steps;
		private readonly RangeSettingsIF rangeSettings;

		public OutputFlexModel(double cellVoltageAfterStop, ELCDOutputParamOptionsIF.MeasMode measMode, List<OutputStepModelIF> steps, RangeSettingsIF rangeSettings)
		{
			this.cellVoltageAfterStop = cellVoltageAfterStop;
			this.measMode = measMode;
			this.steps = steps;
			this.rangeSettings = rangeSettings;
		}

		public List<OutputStepModelIF> getSteps()
		{
			return steps;
		}

		public RangeSettingsIF getRangeSettings()
		{
			return rangeSettings;
		}

		public double getCellVoltageAfterStop()
		{
			return cellVoltageAfterStop;
		}

		public ELCDOutputParamOptionsIF.MeasMode getMeasMode()
		{
			return measMode;
		}
	}
}
