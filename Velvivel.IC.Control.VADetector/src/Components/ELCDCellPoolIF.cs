namespace Velvivel.IC.Control.VADetector.Components
{
	/// <summary>
	/// Pool of known ELCD cells held by the statement dependencies; no member of it is called.
	/// </summary>
	public interface ELCDCellPoolIF
	{
	}
}
