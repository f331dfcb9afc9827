using System.Collections.Generic;

namespace Velvivel.IC.Control.VADetector.Components
{

	/// <summary>
	/// Transforms the defined behavior using the <seealso cref="DCInputModelIF"/> into an <seealso cref="OutputModelIF"/>.
	/// </summary>
	public class DCTransformer
	{

		/// <summary>
		/// Transforms an <seealso cref="DCInputModelIF"/> as defined behavior into an <seealso cref="OutputModelIF"/>.
		/// </summary>
		/// <param name="inputModel"> definition of behavior </param>
		/// <returns> mapped definition of behavior </returns>
		public OutputModelIF transform(DCInputModelIF inputModel)
		{
			// A null input model yields a null result instead of an exception.
			OutputFlexModel model = null;
			if (inputModel != null)
			{
				// The cast holds because createSteps always builds a List.
				model = new OutputFlexModel(inputModel.getVoltage(), ELCDOutputParamOptionsIF.MeasMode.CURRENT_CHARGE, (List<OutputStepModelIF>) createSteps(inputModel), createRangeSettings(inputModel));
			}
			return model;
		}

		private IList<OutputStepModelIF> createSteps(DCInputModelIF inputModel)
		{
			// A single step lasting one DC cycle, with equal start and end voltage, so the
			// potential is held constant.
			int cycle = ELCDInfoIF.getDC().getCycleTime();
			OutputStepModelIF defaultStep = new OutputStepModel(cycle, inputModel.getVoltage(), inputModel.getVoltage(), OutputStepModelIF.StepMode.MEAS_ADD);
			return new List<OutputStepModelIF>() {defaultStep};
		}

		private RangeSettingsIF createRangeSettings(DCInputModelIF inputModel)
		{
			return new DCRangeSettings(inputModel.getRange(), inputModel.isDamping());
		}
	}

}
