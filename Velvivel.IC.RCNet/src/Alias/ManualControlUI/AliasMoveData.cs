/*
 * Holds the manual-move settings for the Alias: a target position of row letter, 1-based column
 * and depth, plus the left and right rack types. Setting either rack type to a rack recomputes the
 * shared row and column bounds. Both racks write the same MaxRow and MaxColumn, so the rack set
 * last (other than None) defines the bounds.
 */
namespace Velvivel.IC.RCNet.Alias.ManualControlUI
{
    using Velvivel.IC.Method.Instruments.Modules;

    public class AliasMoveData
    {
        private RackType leftRackType;

        private RackType rightRackType;

        /// <summary>
        /// Defaults give a starting point of row "A", column 1, depth 6 and position type 0. MaxRow
        /// stays null and MaxColumn stays 0 until a rack type other than None is assigned.
        /// </summary>
        public AliasMoveData()
        {
            this.Depth = 6;
            this.Column = 1;  // 1-based
            this.PositionType = 0;
            this.Row = "A";
        }

        public int Column { get; set; }  // 1 based

        public float Depth { get; set; }

        public bool LeftRackAvailable
        {
            get
            {
                return (this.LeftRackType != RackType.None);
            }
        }

        public RackType LeftRackType
        {
            get
            {
                return this.leftRackType;
            }

            set
            {
                // Assigning the same value again skips the bound lookup. Assigning None leaves
                // MaxRow and MaxColumn at whatever the last real rack gave them.
                if (this.leftRackType != value)
                {
                    this.leftRackType = value;
                    if (this.leftRackType != RackType.None)
                    {
                        this.MaxRow = AliasRackHelper.GetMaxRow(this.leftRackType);
                        this.MaxColumn = AliasRackHelper.GetMaxColumn(this.leftRackType);
                    }
                }
            }
        }

        public int NeedlePosition { get; set; }

        public int PositionType { get; set; }

        /// <summary>
        /// Upper row letter for the current rack. AliasRackHelper gives the value, paired with
        /// MinRow "A" as the lower bound.
        /// </summary>
        public string MaxRow { get; private set; }

        public string MinRow
        {
            get
            {
                return "A";
            }
        }

        public int MinColumn
        {
            get
            {
                return 1; // 1-based
            }
        }

        public int MaxColumn { get; private set; } // based on rack type

        public bool RightRackAvailable
        {
            get
            {
                return (this.RightRackType != RackType.None);
            }
        }

        public RackType RightRackType
        {
            get
            {
                return this.rightRackType;
            }

            set
            {
                // Same logic as LeftRackType. It overwrites the shared bounds, so setting the
                // right rack after the left replaces the left rack's limits.
                if (this.rightRackType != value)
                {
                    this.rightRackType = value;
                    if (this.rightRackType != RackType.None)
                    {
                        this.MaxRow = AliasRackHelper.GetMaxRow(this.rightRackType);
                        this.MaxColumn = AliasRackHelper.GetMaxColumn(this.rightRackType);
                    }
                }
            }
        }

        public string Row { get; set; }
    }
}
