using System;
using System.ComponentModel;

namespace Velvivel.IC.Method.Instruments.MSBDevices
{
    /// <summary>
    /// Tubing on one port of a dosing unit: port, length in cm and inner diameter in mm. The longest
    /// allowed tube holds the cylinder volume at 2 mm inner diameter.
    /// </summary>
    public class TubingParameters : PropertyBindingBase, IDataErrorInfo
    {
        private TubingPort port;
        private float length;
        private float diameter;

        public static TubingParameters CreateNew(TubingPort port, float length, float diameter, int cylinderVolume)
        {
            return new TubingParameters { Port = port, Length = length, Diameter = diameter, CylinderVolume = cylinderVolume };
        }

        /// <summary>
        /// Cylinder volume in mL of the unit; 0 means not known, and the length limit is then 999.9.
        /// </summary>
        public int CylinderVolume { get; set; }

        public TubingPort Port
        {
            get { return port; }
            set
            {
                if (value == port) return;
                port = value;
                RaisePropertyChanged("Port");
            }
        }

        public float Length
        {
            get { return length; }
            set
            {
                if (Math.Abs(value - length) < 0.001) return;
                length = value;
                RaisePropertyChanged("Length");
            }
        }

        public float Diameter
        {
            get { return diameter; }
            set
            {
                if (Math.Abs(value - diameter) < 0.001) return;
                diameter = value;
                RaisePropertyChanged("Diameter");
            }
        }

        /// <summary>
        /// Length in cm at which a 2 mm tube holds the cylinder volume, truncated to one decimal:
        /// 10 mL gives 318.3.
        /// </summary>
        internal float GetMaxTubeLength()
        {
            if (CylinderVolume == 0)
            {
                return 999.9f;
            }
            var maxLength = CylinderVolume * 1000 * 4 / (4f * (float)Math.PI * 10f);
            return (float)Math.Truncate(maxLength * 10) / 10;
        }

        public string this[string propertyName]
        {
            get
            {
                switch (propertyName)
                {
                    case "Length":
                        return Length >= 0f && Length <= GetMaxTubeLength() ? string.Empty : string.Format("Range: 0.0 – {0:F1}", GetMaxTubeLength());
                    case "Diameter":
                        return Diameter >= 0f && Diameter <= 9.9f ? string.Empty : "Range: 0.0 - 9.9";
                    default:
                        return string.Empty;
                }
            }
        }

        public string Error => string.Empty;
    }
}
