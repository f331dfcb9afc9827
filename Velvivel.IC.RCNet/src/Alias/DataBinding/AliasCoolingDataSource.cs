/*
 * Holds one temperature value for data binding, starting at 20 when constructed; nothing here
 * bounds or converts it.
 */
namespace Velvivel.IC.RCNet.Alias.DataBinding
{
    public class AliasCoolingDataSource
    {
        #region Constructors

        public AliasCoolingDataSource()
        {
            this.Temperature = 20;
        }

        #endregion Constructors

        #region Properties

        public double Temperature { get; set; }

        #endregion Properties
    }
}
