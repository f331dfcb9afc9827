namespace Velvivel.IC.Method.Instruments.Modules
{
    #region using Directives

    using System;
    using System.Collections.Generic;
    using System.ComponentModel;

    #endregion

    /// <summary>
    /// Flexible integrated pulsed amperometric (FlexIPAD) settings: range code, the measuring window
    /// Start..End in ms from the beginning of the profile, and a list of profile steps, each with a
    /// potential ramp from StartPotential to EndPotential in V. The detector takes the range code
    /// shifted up by four onto its range scale.
    /// </summary>
    [Serializable]
    public class FlexIPADSettings : PropertyBindingBase
    {
        /// <summary>
        /// Range codes 0 to 4, one decade apart from 2 µA to 20 mA.
        /// </summary>
        private static readonly Dictionary<int, string> RangeDescriptions = new Dictionary<int, string>
        {
            { 0, "2 µA" },
            { 1, "20 µA" },
            { 2, "200 µA" },
            { 3, "2 mA" },
            { 4, "20 mA" }
        };

        /// <summary>
        /// Defaults are Range 2 ("200 µA") and the three steps of the PAD default (300, 50 and
        /// 200 ms), each at one potential; the window measures 100 ms and ends 50 ms before the
        /// end of the first step.
        /// </summary>
        public static FlexIPADSettings CreateNew()
        {
            return new FlexIPADSettings
            {
                Range = 2,
                Start = 150,
                End = 250,
                Profile = new BindingList<FlexIPADProfileLine>
                {
                    new FlexIPADProfileLine { Duration = 300, StartPotential = 0.05f, EndPotential = 0.05f },
                    new FlexIPADProfileLine { Duration = 50, StartPotential = 0.55f, EndPotential = 0.55f },
                    new FlexIPADProfileLine { Duration = 200, StartPotential = -0.1f, EndPotential = -0.1f }
                }
            };
        }

        public BindingList<FlexIPADProfileLine> Profile { get; set; }

        public int Range { get; set; }

        /// <summary>
        /// Throws KeyNotFoundException when Range is outside 0..4.
        /// </summary>
        public string RangeDescription => RangeDescriptions[Range];

        /// <summary>
        /// Begin of the measuring window in ms.
        /// </summary>
        public int Start { get; set; }

        /// <summary>
        /// End of the measuring window in ms.
        /// </summary>
        public int End { get; set; }

        /// <summary>
        /// One profile step: duration in ms and the potential in V at its start and at its end.
        /// </summary>
        [Serializable]
        public class FlexIPADProfileLine : PropertyBindingBase
        {
            public int Duration { get; set; }

            public float StartPotential { get; set; }

            public float EndPotential { get; set; }

            /// <summary>
            /// Time in ms at which this step ends, counted from the start of the profile (the running
            /// total of the durations); set by the detector control when it lays out the steps.
            /// </summary>
            public int DurationSum { get; set; }
        }
    }
}
