/*
 * Plain holder of one integer offset per module kind; every property is an unchecked
 * auto-property, so each starts at zero and keeps any value assigned, negative included.
 */
namespace Velvivel.IC.RCNet.Virgo
{
    public class Offsets
    {
        public int Co2Suppressor
        {
            get;
            set;
        }

        public int ConductivityDetector
        {
            get;
            set;
        }

        public int Degasser
        {
            get;
            set;
        }

        public int Injector
        {
            get;
            set;
        }

        public int PeristalticPump
        {
            get;
            set;
        }

        public int Pump
        {
            get;
            set;
        }

        public int Suppressor
        {
            get;
            set;
        }

        public int VADetector
        {
            get;
            set;
        }
    }
}
