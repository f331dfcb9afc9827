namespace Velvivel.IC.Control.VADetector.Components
{
	/// <summary>
	/// Model of a statement that addresses a single sub-device.
	/// </summary>
	public interface SingleSubDevStmtModelIF
	{
	}
}
