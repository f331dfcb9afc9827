namespace Velvivel.IC.Control.VADetector.Properties
{
	/// <summary>
	/// Application settings of the detector library; UtilVaDetectorParam reads the defaults of the
	/// test parameters from them. No setting is defined here, so every key reads as not set.
	/// </summary>
	internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase
	{
		private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

		public static Settings Default
		{
			get { return defaultInstance; }
		}
	}
}
