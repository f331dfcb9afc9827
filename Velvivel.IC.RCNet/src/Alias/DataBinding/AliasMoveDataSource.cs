/*
 * Carries move settings for data binding. The constructor sets column 1, position type 0 and depth
 * 6, while Row and the three maximums keep their type defaults: null, zero and the null character.
 */
namespace Velvivel.IC.RCNet.Alias.DataBinding
{
    public class AliasMoveDataSource
    {
        #region Constructors

        public AliasMoveDataSource()
        {
            this.Column = 1;
            this.PositionType = 0;
            this.Depth = 6f;
        }

        #endregion Constructors

        #region Properties

        public int PositionType { get; set; }
        public float Depth { get; set; }
        public string Row { get; set; }
        public int Column { get; set; }
        public int MaxVial { get; set; }
        public char MaxRow { get; set; }
        public int MaxColumn { get; set; }

        #endregion Properties
    }
}
