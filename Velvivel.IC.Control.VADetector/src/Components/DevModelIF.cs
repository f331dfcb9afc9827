namespace Velvivel.IC.Control.VADetector.Components
{
	/// <summary>
	/// Model of a device that a statement takes its device parameters from; no member of it is read.
	/// </summary>
	public interface DevModelIF
	{
	}
}
