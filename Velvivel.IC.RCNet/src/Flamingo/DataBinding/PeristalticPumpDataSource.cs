/*
 * Holds a peristaltic pump rate as a settable double that starts at 1, with no range check.
 */
namespace Velvivel.IC.RCNet.Flamingo.DataBinding
{
    public class PeristalticPumpDataSource
    {
        #region Property

        public PeristalticPumpDataSource()
        {
            this.Rate = 1d;
        }

        public double Rate { get; set; }

        #endregion
    }
}
