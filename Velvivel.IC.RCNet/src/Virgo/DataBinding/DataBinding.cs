/*
 * Five data-source objects that each hold settings with starting defaults: heater temperatures of
 * 35 and 30, an auto step interval of 1, a peristaltic rate of 1, and a pump flow of 0.5 with
 * pressure limits from 0 to 50 MPa. The setters accept any value without range checks.
 */
namespace Velvivel.IC.RCNet.Virgo.DataBinding
{
    public class AmperometricDetectorHeaterDataSource
    {
        public AmperometricDetectorHeaterDataSource()
        {
            this.Temperature = 35;
        }

        public double Temperature { get; set; }
    }

    public class ColumnHeaterDataSource
    {
        public ColumnHeaterDataSource()
        {
            this.Temperature = 30;
        }

        public double Temperature { get; set; }
    }

    public class MSMDataSource
    {
        public MSMDataSource()
        {
            this.AutoStepInterval = 1;
        }

        public double AutoStepInterval { get; set; }
    }

    public class PeristalticPumpDataSource
    {
        public PeristalticPumpDataSource()
        {
            this.Rate = 1;
        }

        public double Rate { get; set; }
    }

    public class PumpDataSource
    {
        public PumpDataSource()
        {
            this.Flow = 0.5;
            // Nothing here keeps PMinMPa below PMaxMPa.
            this.PMaxMPa = 50;
            this.PMinMPa = 0;
        }

        public double Flow { get; set; }

        public double PMaxMPa { get; set; }

        public double PMinMPa { get; set; }
    }
}
