/*
 * Carries syringe settings for data binding: volume, valve port, speed and mode. A new instance
 * starts at volume 1, the Inject port, Slow speed and Fill mode, and the syringe manual control
 * reads Mode from it when it builds its form.
 */
using IC.SampleCenter.SparkClasses;
using Velvivel.IC.Method.Instruments.Modules;

namespace Velvivel.IC.RCNet.Alias.DataBinding
{
    public class AliasSyringeDataSource
    {
        #region Constructors

        public AliasSyringeDataSource()
        {
            this.Volume = 1;
            this.Port = SyringeValvePosition.Inject;
            this.Speed = SyringeSpeed.Slow;
            this.Mode = SyringeMode.Fill;
        }

        #endregion Constructors

        #region Properties

        public int Volume { get; set; }
        public SyringeValvePosition Port { get; set; }
        public SyringeSpeed Speed { get; set; }
        public SyringeMode Mode { get; set; }

        #endregion Properties
    }
}
