/*
 * Represents one step of a dosing gradient: a ratio in %, a time in min and a curve, bindable
 * through PropertyBindingBase and checked through IDataErrorInfo. Each setter logs, skips a value
 * equal to the stored one and otherwise raises PropertyChanged. The indexer and IsValid run the
 * same predicate arrays, so a bound editor's messages and the overall check agree. The time limit
 * lives in one static property that is set through MaxTime, so every step shares it.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Velvivel.IC.Method;

namespace Velvivel.IC.Method.TimeProgram.TimeProgramData.Dosino
{
    public class GradientStep : PropertyBindingBase, IDataErrorInfo
    {
        public GradientStep() : this(string.Empty)
        {
        }

        /// <summary>
        /// Error is set only here and by its own setter; nothing in the class updates it from
        /// validation.
        /// </summary>
        public GradientStep(string error)
        {
            this.Error = error;
            this.Ratio = 0;
            this.Curve = Curve.Linear;
            this.Time = 0;
        }

        /// <summary>
        /// Ratio must lie between 0 and 100 inclusive. A NaN ratio fails both checks, because every
        /// comparison with NaN is false.
        /// </summary>
        private static readonly Predicate<GradientStep>[] CheckRatio = new Predicate<GradientStep>[]
                                                       {
                                                           IsAtLeastMinRatio,
                                                           IsAtMostMaxRatio
                                                       };

        private static readonly Predicate<GradientStep>[] CheckTime = new Predicate<GradientStep>[]
                                                  {
                                                      IsAtLeastMinTime,
                                                      IsAtMostMaxTime
                                                  };

        private Curve curve;

        private float ratio;

        private float time;

        public Curve Curve
        {
            get
            {
                return this.curve;
            }

            set
            {
                Debug.GetInstance().LogFormat(Debug.Verbosity.Normal, "old: {0}, new: {1}", this.curve, value);
                if (value == this.curve)
                {
                    return;
                }

                this.curve = value;
                this.RaisePropertyChanged("Curve");
            }
        }

        public string Error { get; set; }

        /// <summary>
        /// This property is write-only. Setting it replaces the limit of every GradientStep, not
        /// just this one, so the last value set applies to all steps.
        /// </summary>
        public double MaxTime
        {
            set { MostMaxTime = value; }
        }

        public float Ratio
        {
            get
            {
                Debug.GetInstance().Log(Debug.Verbosity.Normal, "start");
                return this.ratio;
            }

            set
            {
                Debug.GetInstance().LogFormat(Debug.Verbosity.Normal, "old: {0}, new: {1}", this.ratio, value);
                if (FloatExtensions.AlmostEquals(value, this.ratio, 0.0001f))
                {
                    return;
                }

                this.ratio = value;
                this.RaisePropertyChanged("Ratio");
            }
        }

        public float Time
        {
            get
            {
                Debug.GetInstance().Log(Debug.Verbosity.Normal, "start");
                return this.time;
            }

            set
            {
                Debug.GetInstance().LogFormat(Debug.Verbosity.Normal, "old: {0}, new: {1}", this.time, value);
                if (FloatExtensions.AlmostEquals(value, this.time, 0.0001f))
                {
                    return;
                }

                this.time = value;
                this.RaisePropertyChanged("Time");

            }
        }

        /// <summary>
        /// Stays 0 until MaxTime is set, so until then only a time of 0 passes.
        /// </summary>
        private static double MostMaxTime { get; set; }

        /// <summary>
        /// Implements the IDataErrorInfo lookup. It returns the message for Ratio or Time and an
        /// empty string for any other name, so Curve is never flagged.
        /// </summary>
        public string this[string propertyName]
        {
            get
            {
                Debug.GetInstance().LogFormat(Debug.Verbosity.Normal, "{0}", propertyName);
                switch (propertyName)
                {
                    case "Ratio":
                        return ValidateRatio(this);

                    case "Time":
                        return ValidateTime(this);

                    default:
                        return string.Empty;
                }
            }
        }

        /// <summary>
        /// Checks time before ratio and stops at the first failing predicate.
        /// </summary>
        public bool IsValid()
        {
            return CheckTime.All(f => f(this)) && CheckRatio.All(f => f(this));
        }

        private static bool IsAtLeastMinRatio(GradientStep gradientStep)
        {
            return (gradientStep.Ratio >= 0f);
        }

        private static bool IsAtLeastMinTime(GradientStep gradientStep)
        {
            return (gradientStep.Time >= 0f);
        }

        private static bool IsAtMostMaxRatio(GradientStep gradientStep)
        {
            return (gradientStep.Ratio <= 100f);
        }

        private static bool IsAtMostMaxTime(GradientStep gradientStep)
        {
            // The limit is rounded to a whole minute with Math.Round's default to-even rule. A
            // MostMaxTime of 29.6 allows up to 30, 29.4 allows only up to 29, and 2.5 rounds to 2.
            return (gradientStep.Time <= Math.Round(MostMaxTime));
        }

        private static string ValidateRatio(GradientStep gradientStep)
        {
            if (CheckRatio.All(f => f(gradientStep)))
            {
                return string.Empty;
            }

            return "Target dosing ratio range: 0.0 - 100.0 %";
        }

        private static string ValidateTime(GradientStep gradientStep)
        {
            if (CheckTime.All(f => f(gradientStep)))
            {
                return string.Empty;
            }

            // The message shows the same rounded limit the check uses, for example "Time range:
            // 0.00 – 30 min" when MostMaxTime is 29.6.
            return string.Format("Time range: 0.00 – {0} min", Math.Round(MostMaxTime));
        }
    }
}
