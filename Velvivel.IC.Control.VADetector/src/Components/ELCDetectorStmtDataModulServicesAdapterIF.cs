namespace Velvivel.IC.Control.VADetector.Components
{
	/// <summary>
	/// Services of the data module to the ELCD statements; present only in data module mode.
	/// </summary>
	public interface ELCDetectorStmtDataModulServicesAdapterIF
	{
	}
}
