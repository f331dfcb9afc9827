namespace Velvivel.IC.Control.VADetector.Components
{
	/// <summary>
	/// Scan2 (cyclic sweep) parameter set together with the detector options.
	/// </summary>
	public interface VaDetectorParamScan2OptionsIF : VaDetectorParamScan2IF, VaDetectorParamOptionsIF
	{
	}
}
