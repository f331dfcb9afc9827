/*
 * Holds the tubing settings of one dosing port: port, length, diameter and cylinder volume. Range
 * checks for Length and Diameter are exposed for data binding through IDataErrorInfo. The allowed
 * length depends on CylinderVolume, computed by GetMaxTubeLength and truncated to one decimal,
 * while the diameter has a fixed range.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;
using Velvivel.IC.Method;

namespace Velvivel.IC.MethodOld.Dosinos
{
    public class TubingParameters : PropertyBindingBase, IDataErrorInfo

    {
        /// <summary>
        /// The private name is assigned first in the initializer, so the Port setter's log line
        /// already includes it. Port, Length and Diameter raise PropertyChanged only if the given
        /// value differs from the field's default.
        /// </summary>
        public static TubingParameters CreateNew(TubingPort portx, float length, float diameter, string name, int cylinderVolume)
        {
            return new TubingParameters
            {
                name = name,
                Port = portx,
                Length = length,
                Diameter = diameter,
                CylinderVolume = cylinderVolume
            };
        }

        /// <summary>
        /// A value of 0 means not yet known: Dosino fills it in only in that case, and
        /// GetMaxTubeLength then allows lengths up to 999.9.
        /// </summary>
        public int CylinderVolume { get; set; }

        /// <summary>
        /// The formula reduces to CylinderVolume * 100 / π and does not use the Diameter property.
        /// Example: 10 gives 40000 / 125.66 = 318.31, cut to 318.3; 2 gives 63.6.
        /// </summary>
        private float GetMaxTubeLength()
        {
            if (CylinderVolume == 0)
            {
                return 999.9f;
            }
            
            var dividedBy = ((float)Math.Pow(2, 2)*(float)Math.PI*10f);
            var maxLength = (CylinderVolume * 1000 * 4)/dividedBy;
            return RoundDown(maxLength, 1);
        }

        /// <summary>
        /// Round down float to number of digits
        /// </summary>
        private static float RoundDown(float value, int numberOfDigits)
        {
            // Truncates instead of rounding. For example, 318.309 with one digit becomes 3183.09,
            // then 3183, then 318.3, so a positive limit never exceeds its exact value.
            float factor = (float)Math.Pow(10, numberOfDigits);
            return (float)(Math.Truncate(value * factor)) / factor;
        }

        private static readonly Predicate<TubingParameters>[] CheckLength =
        {
            IsAtLeastMinLength,
            IsAtMostMaxLength
        };

        private string name;


        private TubingPort port;

        public TubingPort Port
        {
            get { return port; }
            set
            {
                Debug.GetInstance().LogFormat(Debug.LogContent.Method, "{2} old: {0}, new: {1}", port, value, name);
                if (value == port)
                    return;

                port = value;
                RaisePropertyChanged("Port");
            }
        }

        private float length;

        public float Length
        {
            get { return length; }
            set
            {
                Debug.GetInstance().LogFormat(Debug.LogContent.Method, "old: {0}, new: {1}", length, value);
                // Changes under 0.001 are ignored, so no PropertyChanged is raised for them;
                // Diameter uses the same rule.
                if (Math.Abs(value - length) < 0.001)
                    return;
                
                length = value;
                RaisePropertyChanged("Length");
            }
        }

        private static bool IsAtLeastMinLength(TubingParameters tubing)
        {
            return tubing.Length >= 0.0f;
        }

        private static bool IsAtMostMaxLength(TubingParameters tubing)
        {
            return tubing.Length <= tubing.GetMaxTubeLength();
        }

        /// <summary>
        /// Returns an empty string when Length is between 0.0 and the max inclusive; otherwise it
        /// returns a message with the max to one decimal, e.g. Range: 0.0 – 318.3.
        /// </summary>
        private static string ValidateLength(TubingParameters tubing)
        {
            return CheckLength.All(f => f.Invoke(tubing)) ? string.Empty : string.Format("Range: 0.0 – {0:F1}",tubing.GetMaxTubeLength());
        }

        private static readonly Predicate<TubingParameters>[] CheckDiameter =
        {
            IsAtLeastMinDiameter,
            IsAtMostMaxDiameter
        };
        private float diameter;

        public float Diameter
        {
            get { return diameter; }
            set
            {
                Debug.GetInstance().LogFormat(Debug.LogContent.Method, "old: {0}, new: {1}", diameter, value);
                if (Math.Abs(value - diameter) < 0.001)
                    return;
                
                diameter = value;
                RaisePropertyChanged("Diameter");
            }
        }
        private static bool IsAtLeastMinDiameter(TubingParameters tubing)
        {
            return tubing.Diameter >= 0.0f;
        }

        private static bool IsAtMostMaxDiameter(TubingParameters tubing)
        {
            return tubing.Diameter <= 9.9f;
        }

        /// <summary>
        /// The diameter range is fixed at 0.0 to 9.9 inclusive and does not depend on the cylinder
        /// volume.
        /// </summary>
        private static string ValidateDiameter(TubingParameters port)
        {
            return CheckDiameter.All(f => f.Invoke(port)) ? string.Empty : "Range: 0.0 - 9.9";
        }

        /// <summary>
        /// Checks only Length and Diameter; Port, CylinderVolume and unknown names give an empty
        /// string, meaning no error.
        /// </summary>
        public string this[string propertyName]
        {
            get
            {
                Debug.GetInstance().LogFormat(Debug.LogContent.Method, "{0}", propertyName);
                switch (propertyName)
                {
                    case "Length":
                        return ValidateLength(this);
                    case "Diameter":
                        return ValidateDiameter(this);
                    default:
                        return string.Empty;
                }
            }
        }

        public string Error
        {
            get { return string.Empty; }
        }
    }
}
