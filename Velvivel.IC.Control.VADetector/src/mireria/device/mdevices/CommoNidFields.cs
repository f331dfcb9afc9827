namespace Velvivel.IC.Control.VADetector.mireria.device.mdevices
{
	/// <summary>
	/// Node ids common to all services (the COMMONid fields).
	/// </summary>
	public static class CommoNidFields
	{
		/// <summary>The root node of a service.</summary>
		public const int ROOT = 0;
	}
}
