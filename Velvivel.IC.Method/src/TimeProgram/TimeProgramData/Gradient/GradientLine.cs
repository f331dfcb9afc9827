/*
 * Holds one step of a gradient time program (time, flow, eluent A–D percentages, curve) and
 * validates it for data binding. Setting a property raises a change notification through
 * PropertyBindingBase. The binding layer then reads the IDataErrorInfo indexer, which runs the
 * static predicate arrays for that property and maps any failure to a fixed message. IsValid runs
 * the same predicates across all properties at once. The upper time limit is a static value shared
 * by every instance, so setting MaxTime on one line changes the time validation of all lines.
 */
using System.ComponentModel;
using System.Linq;
using Velvivel.IC.Method;

namespace Velvivel.IC.Method.TimeProgram.TimeProgramData.Gradient
{
    // Inside this namespace the simple name Gradient means the namespace itself.
    using Gradient = Velvivel.IC.Method.Instruments.Modules.Gradient;
    using Curve = Velvivel.IC.Method.TimeProgram.TimeProgramData.Dosino.Curve;

    /// <summary>
    /// The error message is only the one passed to the constructor, and no method here changes it.
    /// Per-property errors come from the indexer.
    /// </summary>
    public class GradientLine : PropertyBindingBase, IDataErrorInfo
    {
        /// <summary>
        /// Each array lists the rules one property must pass, and the indexer and IsValid both read
        /// it, so a rule added here affects both. Order does not change the outcome, because every
        /// check only reads state.
        /// </summary>
        private static readonly System.Predicate<GradientLine>[] CheckTime =
        {
            IsAtLeastMinTime,
            IsAtMostMaxTime
        };

        private static readonly System.Predicate<GradientLine>[] CheckFlow =
        {
            IsAtLeastMinFlow,
            IsAtMostMaxFlow
        };

        /// <summary>
        /// Every eluent array also includes the shared total check. Editing any single eluent can
        /// therefore report an error caused by the others.
        /// </summary>
        private static readonly System.Predicate<GradientLine>[] CheckEluentAPercentage =
        {
            IsAtLeastMinEluentAPercentage,
            IsAtMostMaxEluentAPercentage,
            IsAtMostMaxEluentTotalPercentage
        };

        private static readonly System.Predicate<GradientLine>[] CheckEluentBPercentage =
        {
            IsAtLeastMinEluentBPercentage,
            IsAtMostMaxEluentBPercentage,
            IsAtMostMaxEluentTotalPercentage
        };

        private static readonly System.Predicate<GradientLine>[] CheckEluentCPercentage =
        {
            IsAtLeastMinEluentCPercentage,
            IsAtMostMaxEluentCPercentage,
            IsAtMostMaxEluentTotalPercentage
        };

        private static readonly System.Predicate<GradientLine>[] CheckEluentDPercentage =
        {
            IsAtLeastMinEluentDPercentage,
            IsAtMostMaxEluentDPercentage,
            IsAtMostMaxEluentTotalPercentage
        };

        private Curve myCurve;
        private int myEluentAPercentage;
        private int myEluentBPercentage;
        private int myEluentCPercentage;
        private int myEluentDPercentage;
        private float myFlow;
        private float myTime;

        public GradientLine() : this(string.Empty)
        {
        }

        public GradientLine(string error) : this(new Gradient(), error)
        {
        }

        /// <summary>
        /// The total check dereferences Gradient.NumberOfPumps, so parent must not be null if
        /// validation will run. Eluents are set through their properties and raise change events,
        /// while time and flow are written straight to fields and raise none.
        /// </summary>
        public GradientLine(Gradient parent, string error)
        {
            Gradient = parent;
            Error = error;

            myTime = 0F;
            EluentAPercentage = 100;
            EluentBPercentage = 0;
            EluentCPercentage = 0;
            EluentDPercentage = 0;
            myFlow = 0.5F;
        }

        /// <summary>
        /// Shared across all GradientLine instances. Until MaxTime is set it is 0, so only Time ==
        /// 0 passes the upper time check.
        /// </summary>
        private static float MostMaxTime { get; set; }

        /// <summary>
        /// Only the setter has an effect: it narrows the value to float and stores it in the shared
        /// static limit used by IsAtMostMaxTime and ValidateTime.
        /// </summary>
        public double MaxTime
        {
            get { return 0; }
            set { MostMaxTime = (float) value; }
        }

        public Curve Curve
        {
            get { return myCurve; }
            set
            {
                // Raises PropertyChanged only when the value actually changes, unlike the eluent
                // and time setters, which raise it on every assignment.
                if (value != myCurve)
                {
                    myCurve = value;
                    RaisePropertyChanged(nameof(Curve));
                }
            }
        }

        public int EluentAPercentage
        {
            get { return myEluentAPercentage; }
            set
            {
                myEluentAPercentage = value;
                RaisePropertyChanged(nameof(EluentAPercentage));
            }
        }

        public int EluentBPercentage
        {
            get { return myEluentBPercentage; }
            set
            {
                myEluentBPercentage = value;
                RaisePropertyChanged(nameof(EluentBPercentage));
            }
        }

        public int EluentCPercentage
        {
            get { return myEluentCPercentage; }
            set
            {
                myEluentCPercentage = value;
                RaisePropertyChanged(nameof(EluentCPercentage));
            }
        }

        public int EluentDPercentage
        {
            get { return myEluentDPercentage; }
            set
            {
                myEluentDPercentage = value;
                RaisePropertyChanged(nameof(EluentDPercentage));
            }
        }

        public string Error { get; }

        public float Flow
        {
            get { return myFlow; }
            set
            {
                // When AlmostEquals reports a match within 0.0001, the field is left as it is and
                // no event is raised. This keeps float noise from bound editors from causing
                // repeated notifications.
                if (value.AlmostEquals(myFlow, 0.0001f)) return;
                myFlow = value;
                RaisePropertyChanged(nameof(Flow));
            }
        }

        public Gradient Gradient { get; set; }

        /// <summary>
        /// The eluent line (1 = A to 4 = D) this step switches to when the gradient is simulated
        /// without a gradient pump; 0 is none (see GradientDataTimeTableChanger).
        /// </summary>
        public int Line { get; set; }

        /// <summary>
        /// End of the step in min.
        /// </summary>
        public float TimeTo { get; set; }

        /// <summary>
        /// Duration of the step's command in s.
        /// </summary>
        public float CommandDuration { get; set; }

        public float Time
        {
            get { return myTime; }
            set
            {
                myTime = value;
                RaisePropertyChanged(nameof(Time));
            }
        }

        public string this[string propertyName]
        {
            // Returns an empty string when the property is valid and null for property names it
            // does not validate. Bindings treat both as "no error".
            get
            {
                switch (propertyName)
                {
                    case nameof(Time):
                        return ValidateTime(this);
                    case nameof(EluentAPercentage):
                        return ValidateEluentAPercentage(this);
                    case nameof(EluentBPercentage):
                        return ValidateEluentBPercentage(this);
                    case nameof(EluentCPercentage):
                        return ValidateEluentCPercentage(this);
                    case nameof(EluentDPercentage):
                        return ValidateEluentDPercentage(this);
                    case nameof(Flow):
                        return ValidateFlow(this);
                    default:
                        return null;
                }
            }
        }

        public bool IsValid()
        {
            // The && chains short-circuit, so evaluation stops at the first property group with a
            // failing rule.
            return CheckTime.All(f => f(this)) && CheckFlow.All(f => f(this))
                   && CheckEluentAPercentage.All(f => f(this))
                   && CheckEluentBPercentage.All(f => f(this))
                   && CheckEluentCPercentage.All(f => f(this))
                   && CheckEluentDPercentage.All(f => f(this));
        }

        private static bool IsAtLeastMinEluentAPercentage(GradientLine gradientLine)
        {
            return gradientLine.myEluentAPercentage >= 0;
        }

        private static bool IsAtLeastMinEluentBPercentage(GradientLine gradientLine)
        {
            return gradientLine.myEluentBPercentage >= 0;
        }

        private static bool IsAtLeastMinEluentCPercentage(GradientLine gradientLine)
        {
            return gradientLine.myEluentCPercentage >= 0;
        }


        private static bool IsAtLeastMinEluentDPercentage(GradientLine gradientLine)
        {
            return gradientLine.myEluentDPercentage >= 0;
        }

        private static bool IsAtLeastMinFlow(GradientLine gradientLine)
        {
            return gradientLine.myFlow >= 0;
        }

        private static bool IsAtLeastMinTime(GradientLine gradientLine)
        {
            return gradientLine.myTime >= 0;
        }

        private static bool IsAtMostMaxEluentAPercentage(GradientLine gradientLine)
        {
            return gradientLine.myEluentAPercentage <= 100;
        }

        private static bool IsAtMostMaxEluentBPercentage(GradientLine gradientLine)
        {
            return gradientLine.myEluentBPercentage <= 100;
        }

        private static bool IsAtMostMaxEluentCPercentage(GradientLine gradientLine)
        {
            return gradientLine.myEluentCPercentage <= 100;
        }

        private static bool IsAtMostMaxEluentDPercentage(GradientLine gradientLine)
        {
            return gradientLine.myEluentDPercentage <= 100;
        }

        /// <summary>
        /// Sums only the eluents the parent's pump count covers, and passes only if the sum is
        /// exactly 100, so 90 fails just like 110. Example: with 2 pumps, A=60 and B=40 gives 100
        /// and passes whatever C and D hold. With 3 pumps, C=10 makes the sum 110 and fails.
        /// </summary>
        private static bool IsAtMostMaxEluentTotalPercentage(GradientLine gradientLine)
        {
            int result = 0;
            // Any pump count other than 2, 3 or 4 leaves result at 0, so the check fails for every
            // eluent.
            switch (gradientLine.Gradient.NumberOfPumps)
            {
                case 2:
                    result = gradientLine.EluentAPercentage + gradientLine.EluentBPercentage;
                    break;
                case 3:
                    result = gradientLine.EluentAPercentage + gradientLine.EluentBPercentage + gradientLine.EluentCPercentage;
                    break;
                case 4:
                    result = gradientLine.EluentAPercentage + gradientLine.EluentBPercentage +
                             gradientLine.EluentCPercentage + gradientLine.EluentDPercentage;
                    break;
            }
            return result == 100;
        }

        private static bool IsAtMostMaxFlow(GradientLine gradientLine)
        {
            // Flow must lie between 0 and 20 inclusive, matching the range shown in ValidateFlow.
            return gradientLine.myFlow <= 20;
        }

        private static bool IsAtMostMaxTime(GradientLine gradientLine)
        {
            // The limit is rounded to two decimals before comparing. Example: with a limit of
            // 30.456 it becomes 30.46, so Time 30.46 passes and 30.47 fails.
            return gradientLine.myTime <= System.Math.Round(MostMaxTime, 2);
        }

        private static string ValidateEluentAPercentage(GradientLine gradientEluentAPercentage)
        {
            // Any failing rule yields the same message, so a single eluent above 100 or below 0 is
            // also reported as a total error. The B, C and D versions below behave the same on
            // their own arrays.
            var eluentAPercentageErrors = CheckEluentAPercentage.Where(
                f => !f(gradientEluentAPercentage));
            string result;
            if (eluentAPercentageErrors.Any())
            {
                // With no format arguments, string.Format returns the text unchanged.
                result = string.Format("Total of all eluents must be 100%");
            }
            else
            {
                result = string.Empty;
            }
            return result;
        }

        private static string ValidateEluentBPercentage(GradientLine gradientEluentBPercentage)
        {
            var eluentAPercentageErrors = CheckEluentBPercentage.Where(
                f => !f(gradientEluentBPercentage));
            string result;
            if (eluentAPercentageErrors.Any())
            {
                result = string.Format("Total of all eluents must be 100%");
            }
            else
            {
                result = string.Empty;
            }
            return result;
        }

        private static string ValidateEluentCPercentage(GradientLine gradientEluentCPercentage)
        {
            var eluentAPercentageErrors = CheckEluentCPercentage.Where(
                f => !f(gradientEluentCPercentage));
            string result;
            if (eluentAPercentageErrors.Any())
            {
                result = string.Format("Total of all eluents must be 100%");
            }
            else
            {
                result = string.Empty;
            }
            return result;
        }

        private static string ValidateEluentDPercentage(GradientLine gradientEluentDPercentage)
        {
            var eluentAPercentageErrors = CheckEluentDPercentage.Where(
                f => !f(gradientEluentDPercentage));
            string result;
            if (eluentAPercentageErrors.Any())
            {
                result = string.Format("Total of all eluents must be 100%");
            }
            else
            {
                result = string.Empty;
            }
            return result;
        }

        private static string ValidateFlow(GradientLine gradientLine)
        {
            var flowErrors = CheckFlow.Where(
                f => !f(gradientLine));
            string result;
            if (flowErrors.Any())
            {
                result = string.Format("Flow range:  0.000 – 20.000 ml/min");
            }
            else
            {
                result = string.Empty;
            }
            return result;
        }

        private static string ValidateTime(GradientLine gradientLine)
        {
            var timeErrors = CheckTime.Where(
                f => !f(gradientLine));
            string result;
            if (timeErrors.Any())
            {
                // The message shows the same rounded limit the check uses. Before MaxTime is set,
                // that limit prints as 0.
                result = string.Format("Time range: 0.00 – {0} min", System.Math.Round(MostMaxTime, 2));
            }
            else
            {
                result = string.Empty;
            }
            return result;
        }
    }
}
