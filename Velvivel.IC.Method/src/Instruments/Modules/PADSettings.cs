/*
 * Holds pulsed amperometric settings and their profile steps, each raising PropertyChanged and
 * validated through IDataErrorInfo. The outer Duration check reads the Profile list, so editing
 * the first step can change whether the outer Duration is valid, even though only the step raises
 * a notification. Range is a plain code turned into text through GetRangeDescription.
 * PADProfileLine checks each step's own potential and duration on their own.
 */
namespace Velvivel.IC.Method.Instruments.Modules
{
    #region using Directives

    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;

    #endregion

    /// <summary>
    /// Pulsed amperometric settings: range code, Duration and a list of profile steps. Duration is
    /// bounded by the first profile step when Profile holds at least one line.
    /// </summary>
    [Serializable]
    public class PADSettings : PropertyBindingBase, IDataErrorInfo
    {
        #region Fields

        private int myDuration;

        #endregion

        #region Static Strings

        /// <summary>
        /// Maps display text to the Range code; GetRangeDescription holds the reverse mapping, and
        /// the two must be kept in step.
        /// </summary>
        public static Dictionary<string, int> GetRangeSelection()
        {
            return new Dictionary<string, int>
            {
                { "200 nA", 1 },
                { "2 µA", 2 },
                { "20 µA", 3 },
                { "200 µA", 4 },
                { "2 mA", 5 }
            };
        }

        public static Dictionary<int, string> GetRangeDescription()
        {
            var rangeDescription = new Dictionary<int, string>
                                              {
                                                  { 1, "200 nA" },
                                                  { 2, "2 µA" },
                                                  { 3, "20 µA" },
                                                  { 4, "200 µA" },
                                                  { 5, "2 mA" },
                                              };

            return rangeDescription;
        }

        /// <summary>
        /// The defaults pass validation: the first step is 300, so Duration may be up to 250 and
        /// 100 passes. Every step lies within 1 to 2000 ms and -5 to 5 V.
        /// </summary>
        public static PADSettings CreateNew()
        {
            return new PADSettings
            {
                Range = 4,
                Duration = 100,
                Profile = new BindingList<PADProfileLine>
                {
                    new PADProfileLine { Duration = 300, Potential = 0.05f },
                    new PADProfileLine { Duration = 50, Potential = 0.55f },
                    new PADProfileLine { Duration = 200, Potential = -0.1f }
                }
            };
        }

        #endregion

        #region Static ReadOnlyPredicate

        private static readonly Predicate<PADSettings>[] CheckDuration =
            {
                IsAtLeastMinDuration,
                IsAtMostMaxDuration,
            };

        #endregion

        #region Properties

        /// <summary>
        /// Must be non-null before Duration is validated, since the Duration validators read Count
        /// and index 0 directly.
        /// </summary>
        public BindingList<PADProfileLine> Profile { get; set; }

        /// <summary>
        /// Throws KeyNotFoundException when Range is not one of the codes 1 to 5, and rebuilds the
        /// dictionary on each read.
        /// </summary>
        public string RangeDescription => GetRangeDescription()[Range];

        /// <summary>
        /// An auto-property, so changing Range raises no PropertyChanged, neither for itself nor
        /// for RangeDescription.
        /// </summary>
        public int Range { get; set; }

        public int Duration
        {
            get
            {
                return this.myDuration;
            }

            set
            {
                // Both operands are int, so the tolerance amounts to an equality check.
                if (Math.Abs(value - this.myDuration) < 0.01)
                {
                    return;
                }

                this.myDuration = value;

                this.RaisePropertyChanged("Duration");
            }
        }

        private static bool IsAtLeastMinDuration(PADSettings set)
            => set.myDuration >= 1;

        /// <summary>
        /// Duration must leave at least 50 ms of the first profile step and never exceed 2000. For
        /// example, a first step of 300 gives a maximum of 250. When Profile is empty only the
        /// 2000 limit applies.
        /// </summary>
        private static bool IsAtMostMaxDuration(PADSettings set)
            => (set.Profile.Count == 0 || set.myDuration <= set.Profile[0].Duration - 50) && set.myDuration <= 2000;

        /// <summary>
        /// The upper bound in the message follows the same rule as the check: with the default
        /// profile it reads "Duration range:  1 - 250 ms", and with an empty profile it shows 2000.
        /// </summary>
        private static string ValidateDuration(PADSettings set)
            => !CheckDuration.All(v => v(set)) ? $"Duration range:  1 - {(set.Profile.Count > 0 ? set.Profile[0].Duration - 50 : 2000)} ms" : string.Empty;
        #endregion

        #region DataErrorInfo
        #region IDataErrorInfo Members

        public string this[string propertyName]
        {
            get
            {
                Debug.GetInstance().LogFormat("{0}", propertyName);
                switch (propertyName)
                {
                    case "Duration":
                    {
                        return ValidateDuration(this);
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

        /// <summary>
        /// Same check as the indexer, without the message.
        /// </summary>
        public bool IsValidDuration() => CheckDuration.All(v => v(this));

        /// <summary>
        /// Checks that the first step is long enough for the outer Duration to have any valid
        /// value. A first step of 51 gives a maximum Duration of 1, the minimum, while 50 or less
        /// leaves no valid range; an empty Profile returns true.
        /// </summary>
        public bool IsValidPadDuration()
        {
            if (this.Profile.Count > 0)
                return this.Profile[0].Duration >= 51;

            return true;

        }

        #endregion
        #endregion

        /// <summary>
        /// One profile step with its own potential and duration limits; it does not see the owning
        /// PADSettings, so the first-step rule is checked only on the outer object.
        /// </summary>
        public class PADProfileLine : PropertyBindingBase, IDataErrorInfo
        {
            private static readonly Predicate<PADSettings.PADProfileLine>[] CheckPotential =
            {
                IsAtLeastMinDCPotential,
                IsAtMostMaxDCPotential,
            };

            private static readonly Predicate<PADSettings.PADProfileLine>[] CheckProfileLineDuration =
            {
                IsAtLeastMinDuration,
                IsAtMostMaxDuration,
            };

            #region constructors
            /// <summary>
            /// Sets through the properties, so Duration 100 raises PropertyChanged from the
            /// constructor, while Potential 0 equals the field's default and is skipped.
            /// </summary>
            public PADProfileLine()
            {
                this.Potential = 0.0f;
                this.Duration = 100;
            }
            #endregion

            public float Potential
            {
                get
                {
                    return this.myPotential;
                }

                set
                {
                    // Changes under 0.0009 are ignored without notification, the same tolerance as
                    // DCSettings.Potential.
                    if (Math.Abs(value - this.myPotential) < 0.0009)
                    {
                        return;
                    }

                    this.myPotential = value;

                    this.RaisePropertyChanged("Potential");
                }
            }

            private static bool IsAtLeastMinDCPotential(PADSettings.PADProfileLine set)
                => set.myPotential >= -5;

            private static bool IsAtMostMaxDCPotential(PADSettings.PADProfileLine set)
                => set.myPotential <= 5;

            private static string ValidatePotential(PADSettings.PADProfileLine set)
                => !CheckPotential.All(v => v(set)) ? "Potential range:  -5 - 5 V" : string.Empty;

            public int Duration
            {
                get
                {
                    return this.myDuration;
                }

                set
                {
                    if (Math.Abs(value - this.myDuration) < 0.01)
                    {
                        return;
                    }

                    this.myDuration = value;

                    this.RaisePropertyChanged("Duration");
                }
            }

            private static bool IsAtLeastMinDuration(PADSettings.PADProfileLine set)
                => set.myDuration >= 1;

            /// <summary>
            /// The step limit is 1 to 2000 ms, independent of the outer rule that the first step
            /// must exceed Duration by 50.
            /// </summary>
            private static bool IsAtMostMaxDuration(PADSettings.PADProfileLine set)
                => set.myDuration <= 2000;

            private static string ValidateDuration(PADSettings.PADProfileLine set)
                => !CheckProfileLineDuration.All(v => v(set)) ? $"Duration range:  1 - 2000 ms" : string.Empty;

            public int DurationSum { get; set; }

            #region IDataErrorInfo Members

            #region Properties

            private float myPotential;

            private int myDuration;
            #endregion Propertys

            /// <summary>
            /// Validates Duration and Potential of this step; other names return an empty string.
            /// </summary>
            public string this[string propertyName]
            {
                get
                {
                    Debug.GetInstance().LogFormat("{0}", propertyName);

                    switch (propertyName)
                    {
                        case "Duration":
                        {
                            return ValidateDuration(this);
                        }
                        case "Potential":
                        {
                            return ValidatePotential(this);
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
}
