/*
 * Holds integer settings for a move, starting at position type 0, external position 1, depth 0,
 * vial 1, lift position 0 and a vial limit of 99. The properties are plain settable values, and
 * none of them is checked against another, so Vial may exceed MaxVial.
 */
using ic = Velvivel.IC.Control.Interfaces;

namespace Velvivel.IC.RCNet.Flamingo.DataBinding
{
    public class MoveDataSource
    {
        #region Property

        public MoveDataSource()
        {
            this.PositionType = 0;
            this.ExternalPosition = 1;
            this.Depth = 0;
            this.Vial = 1;
            this.LiftPosition = 0;
            this.MaxVial = 99;
        }

        public int PositionType { get; set; }

        public int ExternalPosition { get; set; }
        
        public int Depth { get; set; }
        
        public int Vial { get; set; }
        
        public int LiftPosition { get; set; }

        public int MaxVial { get; set; }
        #endregion
    }
}
