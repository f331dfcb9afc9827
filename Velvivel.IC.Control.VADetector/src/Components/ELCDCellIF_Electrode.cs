namespace Velvivel.IC.Control.VADetector.Components
{
	/// <summary>
	/// Read-only view of one electrode of an ELCD cell.
	/// </summary>
	public interface ELCDCellIF_Electrode
	{
	}
}
