namespace Velvivel.IC.Control.VADetector.Components
{
	/// <summary>
	/// Variables a method test reads values from; no member of it is read.
	/// </summary>
	public interface VarsIF
	{
	}
}
