namespace Velvivel.IC.Control.VADetector.Components
{
	/// <summary>
	/// Service system of a device reached over a serial (RS) line.
	/// </summary>
	public interface RSServiceSystemIF
	{
	}
}
