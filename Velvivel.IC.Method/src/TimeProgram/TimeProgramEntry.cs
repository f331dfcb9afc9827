using System;
using System.Collections.Generic;
using System.Linq;
using Velvivel.IC.Method.TimeProgram.TimeProgramData.General;
using Velvivel.IC.Method.TimeProgram.TimeProgramData.Sampler;
using System.Xml.Serialization;
using Velvivel.IC.Method.TimeProgram.TimeProgramData.SampleCenter;
using Velvivel.IC.Method.TimeProgram.TimeProgramData.UVVISDetector;
using Velvivel.IC.Method.TimeProgram.TimeProgramData.Dosino;
using Velvivel.IC.Method.TimeProgram.TimeProgramData.Gradient;

namespace Velvivel.IC.Method.TimeProgram
{
    /// <summary>
    /// One row of a time program: time, device, module, command, parameters and comment, serialized
    /// as XML attributes and exported as a report table row.
    /// </summary>
    public class TimeProgramEntry
    {
        /// <summary>
        /// Column 1 of table view: Time
        /// </summary>
        /// <value>time value, negative if not present</value>
        [XmlAttribute("time")]
        public float Time { get; set; }

        /// <summary>
        /// Whether this row has a valid Time part: Column 1 of table view
        /// </summary>
        /// <value>
        ///     <c>true</c> if this instance has time; otherwise, <c>false</c>.
        /// </value>
        [XmlAttribute("hasTime")]
        public bool HasTime { get; set; }

        /// <summary>
        /// Gets or sets the comment.
        /// </summary>
        /// <value>The comment.</value>
        [XmlAttribute("comment")]
        public string Comment { get; set; }

        /// <summary>
        /// Column 2 of table view: Device
        /// </summary>
        /// <value>The device.</value>
        [XmlAttribute("device")]
        public string Device { get; set; }

        /// <summary>
        /// Column 3 of table view: Device Module
        /// </summary>
        /// <value>The device module.</value>
        [XmlAttribute("deviceModule")]
        public string DeviceModule { get; set; }

        /// <summary>
        /// Gets or sets the instrument ID.
        /// </summary>
        /// <value>The instrument ID.</value>
        [XmlAttribute("instrumentID")]
        public int InstrumentID { get; set; }

        /// <summary>
        /// Gets or sets the device ID.
        /// </summary>
        /// <value>The device ID.</value>
        [XmlAttribute("deviceID")]
        public int DeviceID { get; set; }

        /// <summary>
        /// Gets or sets the index.
        /// </summary>
        /// <value>The index.</value>
        [XmlAttribute("index")]
        public int Index { get; set; }

        /// <summary>
        /// Column 4 of table view: Command
        /// </summary>
        /// <value>column 4 of table view</value>
        public Function Function { get; set; }

        /// <summary>
        /// Command to serialize into file
        /// </summary>
        /// <value>The command.</value>
        [XmlAttribute("command")]
        public string Command { get; set; }

        /// <summary>
        /// The counter is passed by ref and grows by one for each gradient entry summarized, so
        /// callers must visit entries in program order and reuse one counter for the whole program.
        /// </summary>
        public string GetParameterSummary(ref int gradientProgramSequenceNumber)
        {
            string parameterSummary;

            // plugins specific parameter summaries
            bool customParameterSummary = GetCustomSummary(this.Function.Id, ref gradientProgramSequenceNumber, out parameterSummary);

            // catch all and show the parameters
            if (!customParameterSummary)
            {
                parameterSummary = GetGenericSummary();
            }

            return parameterSummary;
        }

        /// <summary>
        /// Used to find only the summary for the gradient entries
        /// </summary>
        /// <param name="gradientProgramSequenceNumber"></param>
        /// <returns></returns>
        public string GetGradientProgramSummary(ref int gradientProgramSequenceNumber)
        {
            string parameterSummary;

            // plugins specific parameter summaries
            bool customParameterSummary = GetCustomSummary(this.Function.Id, ref gradientProgramSequenceNumber, out parameterSummary);

            // catch all and show the parameters
            if (!customParameterSummary)
            {
                parameterSummary = GetGenericSummary();
            }

            return parameterSummary;
        }

        /// <summary>
        /// Joins all parameters as "name = value (unit)" with the current culture list separator,
        /// e.g. "Volume = 1.5 (mL); Speed = 2". Returns an empty string when there are no
        /// parameters.
        /// </summary>
        internal string GetGenericSummary()
        {
            string parameterSummary = String.Empty;
            List<string> list = new List<string>(Parameters.Count);
            foreach (TimeProgramEntryParameter entryParameter in Parameters)
            {
                string name = entryParameter.Name;
                string value = entryParameter.Value;
                if (name.Equals("OnOff"))
                {
                    // Any value other than "True", ignoring case, is shown as "Off".
                    value = entryParameter.Value.Equals("True", StringComparison.InvariantCultureIgnoreCase) ? "On" : "Off";
                }
                else if (name.Equals("OutputSignal"))
                {
                    value = entryParameter.Value;
                }
                else
                {
                    // Other values are converted from invariant to current culture number format
                    // for display.
                    value = value.FromInvariantValueToCurrentCultureValueFloat();
                }
                // DisplayUnit must not be null, as its Length is read.
                list.Add(entryParameter.DisplayUnit.Length > 0 ? name + " = " + value + " (" + entryParameter.DisplayUnit + ")" : name + " = " + value);
                // Rebuilt on every iteration; only the value after the last parameter is returned.
                parameterSummary = String.Join(System.Globalization.CultureInfo.CurrentCulture.TextInfo.ListSeparator + " ", list.ToArray());
            }

            return parameterSummary;
        }

        /// <summary>
        /// Returns false when the function has no dedicated summary so the caller falls back to the
        /// generic listing; summary is then empty.
        /// </summary>
        private bool GetCustomSummary(TimeProgramFunction functionId, ref int gradientProgramSequenceNumber, out string summary)
        {
            bool matched = true;
            summary = string.Empty;

            switch (functionId)
            {
                case TimeProgramFunction.TimeProgramWait:
                    summary = TimeProgramWaitData.GetSummary(this);
                    break;
                case TimeProgramFunction.TimeProgramLoop:
                    summary = TimeProgramLoopData.GetSummary(this);
                    break;
                case TimeProgramFunction.TimeProgramParallel:
                    summary = TimeProgramParallelData.GetSummary(this);
                    break;
                case TimeProgramFunction.TimeProgramSequence:
                    summary = TimeProgramSequenceData.GetSummary(this);
                    break;
                case TimeProgramFunction.SamplerTowerMove:
                    summary = TowerMoveData.GetSummary(this);
                    break;
                case TimeProgramFunction.SamplerPeristalticPumpOnOff:
                    summary = TowerPeristalticPumpOnOffData.GetSummary(this);
                    break;
                case TimeProgramFunction.SamplerTowerLift:
                    summary = TowerLiftData.GetSummary(this);
                    break;
                case TimeProgramFunction.SamplerTowerStirrerOnOff:
                    summary = TowerStirrerOnOffData.GetSummary(this);
                    break;
                case TimeProgramFunction.SamplerTowerSwing:
                    summary = TowerSwingData.GetSummary(this);
                    break;
                case TimeProgramFunction.DosinoAspirate:
                    summary = DosinoAspirateData.GetSummary(this);
                    break;
                case TimeProgramFunction.DosinoDosing:
                    summary = DosinoDosingData.GetSummary(this);
                    break;
                case TimeProgramFunction.GradientProgram:
                    // Gradient summaries are numbered by position, not taken from this entry, so
                    // the counter is incremented before use: the first gradient entry gets 1.
                    gradientProgramSequenceNumber++;
                    summary = GradientTimeTableData.GetSummary(gradientProgramSequenceNumber);
                    break;
                case TimeProgramFunction.SampleCenterNeedlePositionTP:
                    summary = ScNeedleMoveData.GetSummary(this);
                    break;
                case TimeProgramFunction.SampleCenterRackPositionTP:
                    summary = ScRackMoveData.GetSummary(this);
                    break;
                case TimeProgramFunction.SampleCenterSyringeAspirateTP:
                    summary = ScSyringeAspirateData.GetSummary(this);
                    break;
                case TimeProgramFunction.SampleCenterSyringeChangePortTP:
                    summary = ScSyringeChangePortData.GetSummary(this);
                    break;
                case TimeProgramFunction.SampleCenterSyringeDispenseTP:
                    summary = ScSyringeDispenseData.GetSummary(this);
                    break;
                case TimeProgramFunction.SampleCenterSyringeEjectTP:
                    summary = ScSyringeData.GetSummary(this);
                    break;
                case TimeProgramFunction.SampleCenterSyringeFillTP:
                    summary = ScSyringeData.GetSummary(this);
                    break;
                case TimeProgramFunction.SampleCenterFullLoopInjectionTP:
                    summary = ScFullLoopInjectionData.GetSummary(this);
                    break;
                case TimeProgramFunction.SampleCenterPartialLoopInjectionTP:
                    summary = ScPartialLoopInjectionData.GetSummary(this);
                    break;
                case TimeProgramFunction.SampleCenterPickUpInjectionTP:
                    summary = ScPickUpInjectionData.GetSummary(this);
                    break;
                case TimeProgramFunction.SampleCenterWaitForInjectionTP:
                    summary = ScWaitForInjectionData.GetSummary(this);
                    break;
                case TimeProgramFunction.MeasureSingleChannel:
                    summary = MeasureSingleChannelData.GetSummary(this);
                    break;
                case TimeProgramFunction.StartMeasureSpectra:
                    summary = MeasureSpectraData.GetSummary(this);
                    break;
                case TimeProgramFunction.DosinoGradient:
                    gradientProgramSequenceNumber++;
                    summary = DosinoGradientTimeTableData.GetSummary(gradientProgramSequenceNumber);
                    break;
                default:
                    matched = false;
                    break;
            }
            return matched;
        }

        /// <summary>
        /// Gets or sets the parameters.
        /// </summary>
        /// <value>The parameters.</value>
        [XmlArrayItem(typeof(TimeProgramEntryParameter))]
        public List<TimeProgramEntryParameter> Parameters { get; set; }

        /// <summary>
        /// Gets or sets the Device Serial Number.
        /// </summary>
        /// <value>The device serial number.</value>
        [XmlAttribute("deviceSerialNumber")]
        public string DeviceSerialNumber { get; set; }

        /// <summary>
        /// Not written to XML, so the flag is lost after saving and loading.
        /// </summary>
        [XmlIgnore]
        public bool InValid { get; set; }

        /// <summary>
        /// Get the values in the entry
        /// </summary>
        /// <param name="parent">The parent.</param>
        /// <param name="gradientProgramSequenceNumber"></param>
        internal void ToEmpowerXml(System.Xml.XmlElement parent, ref int gradientProgramSequenceNumber)
        {
            Debug.GetInstance().Log(1, "start");
            // Row per entry
            System.Xml.XmlElement tableRow = EmpowerXml.AppendTableRow(parent);

            // Time column
            string displayTime = Time < 0 ? string.Empty : Time.ToString("F2", System.Globalization.CultureInfo.CurrentCulture);
            // Negative times are exported as an empty cell; others get two decimals in the current
            // culture, e.g. 1.5 becomes "1.50" with a dot separator.
            EmpowerXml.AppendTableCell(tableRow, displayTime);
            // Device column
            EmpowerXml.AppendTableCell(tableRow, this.Device);
            // Device Module column
            EmpowerXml.AppendTableCell(tableRow, this.DeviceModule);
            // Command column
            EmpowerXml.AppendTableCell(tableRow, this.Command);

            // Parameters column
            EmpowerXml.AppendTableCell(tableRow, GetParameterSummary(ref gradientProgramSequenceNumber));

            // Comment column
            EmpowerXml.AppendTableCell(tableRow, this.Comment);
            Debug.GetInstance().Log(1, "end");
        }
    }

    /// <summary>
    /// Special function reference, to avoid magic numbers in transmitter code, and to ease adding new functions
    /// </summary>
    public class Function
    {
        /// <summary>
        /// Name that shows to the user as one of the options
        /// </summary>
        /// <value>The user visible name</value>
        [XmlAttribute("name")]
        public string Name { get; set; }

        /// <summary>
        /// Enumeration identity for the special function
        /// </summary>
        /// <value>identifier</value>
        [XmlAttribute("id")]
        public TimeProgramFunction Id { get; set; }
    }
}
