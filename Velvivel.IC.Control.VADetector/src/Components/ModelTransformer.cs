using System;

namespace Velvivel.IC.Control.VADetector.Components
{
	/// <summary>
	/// Default model transformer (ELCDetectorStmtDependencies): hands each input model to the
	/// transformer of its mode. Only the DC mode has one (DCTransformer).
	/// </summary>
	public class ModelTransformer : ModelTransformerIF
	{
		/// <exception cref="NotSupportedException">for an input model of a mode without transformer</exception>
		public OutputModelIF transform(InputBaseModelIF inputModel)
		{
			if (inputModel == null || inputModel is DCInputModelIF)
			{
				return new DCTransformer().transform((DCInputModelIF)inputModel);
			}
			throw new NotSupportedException("No transformation for " + inputModel.GetType().Name);
		}
	}
}
