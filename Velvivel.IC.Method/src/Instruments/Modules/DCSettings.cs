/*
 * Holds DC measurement settings, namely a potential, a numeric range code and a damping flag, with
 * PropertyChanged notification and per-property validation through IDataErrorInfo. Range codes
 * come from GetRangeSelection, where 1 is "auto". The Range and Damping checks both reject damping
 * combined with code 1, so a binding shows the error on whichever of the two fields it queries.
 * Potential must lie between -5 and 5.
 */
namespace Velvivel.IC.Method.Instruments.Modules
{
    #region using Directives

    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;

    #endregion

    [Serializable]
    public class DCSettings : PropertyBindingBase, IDataErrorInfo
    {
        #region Fields

        private float myPotential;

        private int myRange;

        private bool myDamping;

        #endregion

        #region Static StyleCop

        /// <summary>
        /// Maps display text to the code stored in Range; a new dictionary is built on each call,
        /// so callers may change it freely.
        /// </summary>
        public static Dictionary<string, int> GetRangeSelection()
        {
            return new Dictionary<string, int>
            {
                { "auto", 1 },
                { "2 nA", 2 },
                { "20 nA", 3 },
                { "200 nA", 4 },
                { "2 µA", 5 },
                { "20 µA", 6 },
                { "200 µA", 7 },
                { "2 mA", 8 }
            };
        }

        /// <summary>
        /// Starts with auto range and damping off, so the Range and Damping check passes whatever
        /// Range is later set to, until damping is turned on.
        /// </summary>
        public static DCSettings CreateNew()
        {
            return new DCSettings
            {
                Potential = 0,
                Range = 1,
                Damping = false
            };
        }

        #endregion

        #region Static ReadOnlyPredicate

        private static readonly Predicate<DCSettings>[] CheckPotential =
            {
                IsAtLeastMinDCPotential,
                IsAtMostMaxDCPotential,
            };

        private static readonly Predicate<DCSettings>[] CheckRange =
            {
                IsValidDCRange
            };

        private static readonly Predicate<DCSettings>[] CheckDamping =
            {
                IsValidDamping
            };

        #endregion

        #region Properties

        public float Potential
        {
            get
            {
                return this.myPotential;
            }

            set
            {
                // Changes smaller than 0.0009 are ignored without notification; for example,
                // setting 1.0005 over 1.0 keeps 1.0.
                if (Math.Abs(value - this.myPotential) < 0.0009)
                {
                    return;
                }

                this.myPotential = value;

                this.RaisePropertyChanged("Potential");
            }
        }

        /// <summary>
        /// Reads the field, so the check uses the value stored after the tolerance above.
        /// </summary>
        private static bool IsAtLeastMinDCPotential(DCSettings set)
            => set.myPotential >= -5;

        private static bool IsAtMostMaxDCPotential(DCSettings set)
            => set.myPotential <= 5;

        private static string ValidatePotential(DCSettings set)
            => !CheckPotential.All(v => v(set)) ? "DC Potential range:  -5 - 5 V" : string.Empty;

        public int Range
        {
            get
            {
                return this.myRange;
            }

            set
            {
                if (value == this.myRange)
                {
                    return;
                }

                this.myRange = value;

                this.RaisePropertyChanged("Range");
            }
        }

        /// <summary>
        /// True unless damping is on and Range is 1 (auto). For example, Damping true with Range 3
        /// passes, and Damping true with Range 1 fails; IsValidDamping holds the same condition.
        /// </summary>
        private static bool IsValidDCRange(DCSettings set) =>
            !set.Damping || (set.Damping && !(set.Range == 1));

        private static string ValidateRange(DCSettings set)
            => !CheckRange.All(v => v(set)) ? "Measuring range 'auto' is not permitted when damping is enabled." : string.Empty;

        public bool Damping
        {
            get
            {
                // Every read of Damping is logged, including the reads made by the two validators.
                Debug.GetInstance().Log("start");
                return this.myDamping;
            }

            set
            {
                Debug.GetInstance().LogFormat("old: {0}, new: {1}", this.myDamping, value);
                if (value == this.myDamping)
                {
                    return;
                }

                this.myDamping = value;

                this.RaisePropertyChanged("Damping");
            }
        }

        private static bool IsValidDamping(DCSettings set) =>
            !set.Damping || (set.Damping && !(set.Range == 1));

        private static string ValidateDamping(DCSettings set)
            => !CheckDamping.All(v => v(set)) ? "Damping is not permitted when measuring range is set to 'auto'." : string.Empty;

        #endregion

        #region IDataErrorInfo Members

        /// <summary>
        /// Unknown property names return an empty string, meaning no error.
        /// </summary>
        public string this[string propertyName]
        {
            get
            {
                Debug.GetInstance().LogFormat("{0}", propertyName);
                switch (propertyName)
                {
                    case "Potential":
                    {
                        return ValidatePotential(this);
                    }

                    case "Range":
                    {
                        return ValidateRange(this);
                    }

                    case "Damping":
                    {
                        return ValidateDamping(this);
                    }
                    default:
                    {
                        return string.Empty;
                    }
                }
            }
        }

        public string Error
        {
            get { return string.Empty; }
        }

        #endregion
    }
}
