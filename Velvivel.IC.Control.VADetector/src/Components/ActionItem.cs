namespace Velvivel.IC.Control.VADetector.Components
{

	/// <summary>
	/// Action flags for the VA Detector Module.
	/// Gibt an was ein VA Detektor Messereignis bewirkt.
	/// </summary>
	public abstract class ActionItem
	{
		/// <summary>
		/// Action codes use the high byte for the main action (0x100 to 0x500). The GO/STOP
		/// variants share 0x100 and differ in the second nibble, e.g. 0x110 and 0x140.
		/// </summary>
		public const int GO = 0x100;
		public const int STOP = 0x200;
		public const int HOLD = 0x300;
		public const int QUIT = 0x400;
		public const int CONT = 0x500;
		public const int GO_COND2TITR = 0x110;
		public const int GO_TITR2COND = 0x120;
		public const int STOP_COND = 0x130;
		public const int GO_TITR = 0x140;
		public const int SPEZ_STOP = 0x150;
	}

}
