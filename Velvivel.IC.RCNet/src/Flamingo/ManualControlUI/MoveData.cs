/*
 * Holds the five integer settings that the move dialog shows and writes back. The defaults select
 * a rack position, the first external position (stored 1-based), vial 1 and lift home.
 */
namespace Velvivel.IC.RCNet.Flamingo.ManualControlUI
{
	public class MoveData
	{
		#region Construction

		public MoveData()
		{
			PositionType = 0; //Rack position
			ExternalPosition = 1; //Use Rinse instead of None
			Vial = 1;
			LiftPosition = 0; //Home
			Depth = 0;
		}

		#endregion Construction

		#region Public/Protected Properties

		public int Depth { get; set; }

		public int ExternalPosition { get; set; }

		public int LiftPosition { get; set; }

		public int PositionType { get; set; }

		public int Vial { get; set; }


		#endregion Public/Protected Properties
	}
}
