namespace Velvivel.IC.Control.VADetector.Components
{
	/// <summary>
	/// Flex parameter set together with the detector options (ranges, filters, range finder).
	/// </summary>
	public interface VaDetectorParamFlexOptionsIF : VaDetectorParamFlexIF, VaDetectorParamOptionsIF
	{
	}
}
