namespace Velvivel.IC.Control.VADetector.Components
{
	/// <summary>
	/// Controller of the ELCD cell held by the statement dependencies; no member of it is called.
	/// </summary>
	public interface ELCDCellControllerIF
	{
	}
}
