namespace Velvivel.IC.Control.VADetector.Components
{
	/// <summary>
	/// Key of a parameter carried by a StmtCtrlException.
	/// </summary>
	public interface ParamKeyIF
	{
	}
}
