namespace Velvivel.IC.Control.VADetector.Components
{
	/// <summary>
	/// Live event telling that the mode of the ELCD was modified.
	/// </summary>
	public interface ELCDModifyModeLiveEventIF
	{
	}
}
