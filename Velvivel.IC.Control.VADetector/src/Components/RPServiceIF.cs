namespace Velvivel.IC.Control.VADetector.Components
{
	/// <summary>
	/// A service reached over the remote protocol; adapters only test for it.
	/// </summary>
	public interface RPServiceIF
	{
	}
}
