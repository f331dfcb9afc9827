/*
 * Describes one measuring range as a pair of a resistor setting and a sense setting, each chosen
 * from a fixed set of enum-like instances that carry a device parameter and a scaling factor. The
 * main constructor passes the up and down wait settings to the UtilVaRange base. FillValues then
 * writes the base's calcFactor, calcOffset, resistorPar and sensePar from the chosen pair.
 * VaCommandDetectorAbs.addRange creates one of these for each table entry after mapping its option
 * enums to the nested types.
 */
using System;
using System.Collections.Generic;

namespace Velvivel.IC.Control.VADetector.Components
{
    public class UtilVaRangeDetector : UtilVaRange
    {
        /// <summary>
        /// Both constructors overwrite this through FillValues, using the ToString overrides; for
        /// example, R_2MA with V_1 gives "R_2MA_V_1".
        /// </summary>
        private string rangeName = "R_NOT_INITIALICED";

        public UtilVaRangeDetector(UtilVaRangeDetector.Resistor resistor, UtilVaRangeDetector.Sense sense, RangefinderWait parUp, RangefinderWait parDown)
            : base(parUp, parDown)
        {
            this.FillValues(resistor, sense, parUp, parDown);
        }

        private void FillValues(Resistor resistor, Sense sense, RangefinderWait parUp, RangefinderWait parDown)
        {
            this.rangeName = resistor + "_" + sense;
            // The ADC factor literal is divided by the resistor factor and then by the sense
            // factor. For example, R_2MA with V_1 gives 1.52587890625E-4 / 2000.0 / 1.0 =
            // 7.62939453125E-8, and R_200NA with V_1000 gives 7.62939453125E-15. Every defined
            // instance, including the NOT_DEF ones (2000.0 and 1.0), has a nonzero factor, so the
            // division always yields a finite value.
            base.calcFactor = 1.52587890625E-4 / resistor.getFactor() / sense.getFactor();
            base.calcOffset = 0.0;
            // For the NOT_DEF entries, both stored parameters are -1.
            base.resistorPar = resistor.getParameter();
            base.sensePar = sense.getParameter();
        }

        /// <summary>
        /// Uses the NOT_DEF resistor and sense. Because their factors are 2000.0 and 1.0, this
        /// range gets the same calcFactor as R_2MA with V_1, but both of its parameters are -1.
        /// </summary>
        public UtilVaRangeDetector()
        {
            this.FillValues(UtilVaRangeDetector.Resistor.R_NOT_DEF, UtilVaRangeDetector.Sense.V_NOT_DEF, RangefinderWait.W_2560us, RangefinderWait.W_2560us);
        }

        /// <summary>
        /// This does not override object.ToString; it returns the name built in FillValues.
        /// </summary>
        public string toString()
        {
            return this.rangeName;
        }

        /// <summary>
        /// An enum-like class: a fixed set of static instances, each with a name, an ordinal, a
        /// matching InnerEnum member, a device parameter and a scaling factor.
        /// </summary>
        public sealed class Resistor
        {
            private const bool ELCD_PROTOTYP = false;
            public static readonly Resistor R_20MA = new Resistor("R_20MA", InnerEnum.R_20MA, 0, 178.6);
            public static readonly Resistor R_2MA = new Resistor("R_2MA", InnerEnum.R_2MA, 16, 2000.0);
            public static readonly Resistor R_200UA = new Resistor("R_200UA", InnerEnum.R_200UA, 24, 20000.0);
            public static readonly Resistor R_20UA = new Resistor("R_20UA", InnerEnum.R_20UA, 28, 200000.0);
            public static readonly Resistor R_2UA = new Resistor("R_2UA", InnerEnum.R_2UA, 30, 2000000.0);
            public static readonly Resistor R_200NA = new Resistor("R_200NA", InnerEnum.R_200NA, 31, 20000000.0);
            public static readonly Resistor R_NOT_DEF = new Resistor("R_NOT_DEF", InnerEnum.R_NOT_DEF, -1, 2000.0);

            /// <summary>
            /// Filled by the static constructor in declaration order; values() and valueOf read it.
            /// </summary>
            private static readonly IList<Resistor> valueList = new List<Resistor>();

            private readonly string nameValue;
            private readonly int ordinalValue;
            private readonly InnerEnum innerEnumValue;
            /// <summary>
            /// Static initializers run in textual order. The seven instances above are therefore
            /// built while this counter is still at its default of 0 and receive ordinals 0 to 6 in
            /// declaration order, after which this initializer sets it back to 0. Reordering the
            /// declarations changes the ordinals.
            /// </summary>
            private static int nextOrdinal = 0;
            internal int parameter;
            internal double factor;

            /// <summary>
            /// Runs after all static field initializers, so every instance and the empty list
            /// already exist. A new instance must also be added here, or values() and valueOf will
            /// not see it.
            /// </summary>
            static Resistor()
            {
                valueList.Add(R_20MA);
                valueList.Add(R_2MA);
                valueList.Add(R_200UA);
                valueList.Add(R_20UA);
                valueList.Add(R_2UA);
                valueList.Add(R_200NA);
                valueList.Add(R_NOT_DEF);
            }

            internal Resistor(string name, InnerEnum innerEnum, int parameter, double factor)
            {
                this.parameter = parameter;
                this.factor = factor;

                nameValue = name;
                ordinalValue = nextOrdinal++;
                innerEnumValue = innerEnum;
            }

            public int getParameter()
            {
                return parameter;
            }

            public double getFactor()
            {
                return factor;
            }

            /// <summary>
            /// Returns the shared list itself, in declaration order.
            /// </summary>
            public static IList<Resistor> values()
            {
                return valueList;
            }

            public InnerEnum InnerEnumValue()
            {
                return innerEnumValue;
            }

            public int ordinal()
            {
                return ordinalValue;
            }

            public override string ToString()
            {
                return nameValue;
            }

            /// <summary>
            /// Linear search on the exact, case-sensitive name, for example "R_20UA". An unknown
            /// name or null matches nothing and throws ArgumentException.
            /// </summary>
            public static Resistor valueOf(string name)
            {
                foreach (Resistor enumInstance in Resistor.valueList)
                {
                    if (enumInstance.nameValue == name)
                    {
                        return enumInstance;
                    }
                }
                throw new System.ArgumentException(name);
            }

            /// <summary>
            /// One member per instance in the same order, so its underlying value equals ordinal().
            /// </summary>
            public enum InnerEnum
            {
                R_20MA,
                R_2MA,
                R_200UA,
                R_20UA,
                R_2UA,
                R_200NA,
                R_NOT_DEF
            }
        }

        /// <summary>
        /// Follows the same pattern as Resistor, for the sense setting. V_NOT_DEF has parameter -1
        /// and factor 1.0, so it leaves calcFactor unscaled.
        /// </summary>
        public sealed class Sense
        {
            public static readonly Sense V_1 = new Sense("V_1", InnerEnum.V_1, 0, 1.0);
            public static readonly Sense V_10 = new Sense("V_10", InnerEnum.V_10, 4, 10.0);
            public static readonly Sense V_100 = new Sense("V_100", InnerEnum.V_100, 8, 100.0);
            public static readonly Sense V_1000 = new Sense("V_1000", InnerEnum.V_1000, 12, 1000.0);
            public static readonly Sense V_NOT_DEF = new Sense("V_NOT_DEF", InnerEnum.V_NOT_DEF, -1, 1.0);

            private static readonly IList<Sense> valueList = new List<Sense>();

            private readonly string nameValue;
            private readonly int ordinalValue;
            private readonly InnerEnum innerEnumValue;
            /// <summary>
            /// Same initialization order as in Resistor: the five instances take ordinals 0 to 4
            /// before this initializer resets the counter.
            /// </summary>
            private static int nextOrdinal = 0;
            internal int parameter;
            internal double factor;

            /// <summary>
            /// Must list every instance in declaration order, or values() and valueOf will miss it.
            /// </summary>
            static Sense()
            {
                valueList.Add(V_1);
                valueList.Add(V_10);
                valueList.Add(V_100);
                valueList.Add(V_1000);
                valueList.Add(V_NOT_DEF);
            }

            internal Sense(string name, InnerEnum innerEnum, int parameter, double factor)
            {
                this.parameter = parameter;
                this.factor = factor;

                nameValue = name;
                ordinalValue = nextOrdinal++;
                innerEnumValue = innerEnum;
            }

            public int getParameter()
            {
                return parameter;
            }

            public double getFactor()
            {
                return factor;
            }

            public static IList<Sense> values()
            {
                return valueList;
            }

            public InnerEnum InnerEnumValue()
            {
                return innerEnumValue;
            }

            public int ordinal()
            {
                return ordinalValue;
            }

            public override string ToString()
            {
                return nameValue;
            }

            /// <summary>
            /// Exact-name search as in Resistor.valueOf; an unknown name or null throws
            /// ArgumentException.
            /// </summary>
            public static Sense valueOf(string name)
            {
                foreach (Sense enumInstance in Sense.valueList)
                {
                    if (enumInstance.nameValue == name)
                    {
                        return enumInstance;
                    }
                }
                throw new System.ArgumentException(name);
            }
            /// <summary>
            /// Its member order matches the instance declarations, so its value equals ordinal().
            /// </summary>
            public enum InnerEnum
            {
                V_1,
                V_10,
                V_100,
                V_1000,
                V_NOT_DEF
            }
        }
    }
}
