namespace Velvivel.IC.Control.VADetector.Components
{
	/// <summary>
	/// A statement controller of a subroutine.
	/// </summary>
	public interface StmtCtrlIF
	{
	}
}
