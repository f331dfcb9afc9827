namespace Velvivel.IC.Control.VADetector.Components
{
	/// <summary>
	/// One step of a flex parameter set; VaDetectorParamFlexIF.createNewStep makes the
	/// measuring (VaDetectorParamFlexStepMeasIF) or potential (VaDetectorParamFlexStepPotIF) kind.
	/// </summary>
	public interface VaDetectorParamFlexStepIF
	{
	}
}
