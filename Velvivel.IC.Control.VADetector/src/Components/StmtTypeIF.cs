namespace Velvivel.IC.Control.VADetector.Components
{
	/// <summary>
	/// Type of a method statement.
	/// </summary>
	public interface StmtTypeIF
	{
	}
}
