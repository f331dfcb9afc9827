namespace Velvivel.IC.Control.VADetector.Components
{
	/// <summary>
	/// Information about a device, handed around by the adapter dependencies; no member of it is read.
	/// </summary>
	public interface DevInfoIF
	{
	}
}
