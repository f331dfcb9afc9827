/*
 * Holds the editable settings of one dose-in gradient time program entry: a step table, flow,
 * total volume, start time and an optional tandem pump. Setters raise change notification, and
 * validation is exposed per property through IDataErrorInfo. The CreateNew factories either build
 * defaults or read values from a TimeProgramEntry's named string parameters, and
 * UpdateTimeProgramEntry writes them back in invariant culture, so the two form a round trip.
 * Range limits are static: choosing a gradient or tandem pump sets the maximum rates from its
 * volume, and MaxTime sets the time limit, so every instance sees the limits set last.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using Velvivel.IC.Configuration.Dictionary;
using Velvivel.IC.Method;
using Velvivel.IC.Method.Instruments.MSBDevices;
using Velvivel.IC.Method.TimeProgram;

namespace Velvivel.IC.Method.TimeProgram.TimeProgramData.Dosino
{
    // Inside this namespace the simple name Dosino means the namespace itself.
    using Dosino = Velvivel.IC.Method.Instruments.MSBDevices.Dosino;

    public class DosinoGradientTimeTableData : PropertyBindingBase, IDataErrorInfo
    {
        /// <summary>
        /// Each Check array pairs a lower-bound and an upper-bound predicate, and a value passes
        /// only when All of them return true; the Validate methods and IsValid use them this way.
        /// </summary>
        private static readonly Predicate<DosinoGradientTimeTableData>[] CheckFlow =
        {
            IsAtLeastMinFlow,
            IsAtMostMaxFlow
        };

        private static readonly Predicate<DosinoGradientTimeTableData>[] CheckTandemFillingRate =
        {
            IsAtLeastMinTandemFillingRate,
            IsAtMostMaxTandemFillingRate
        };

        private static readonly Predicate<DosinoGradientTimeTableData>[] CheckTime =
        {
            IsAtLeastMinTime,
            IsAtMostMaxTime
        };

        private static readonly Predicate<DosinoGradientTimeTableData>[] CheckTimeTable =
        {
            IsAtLeastMinTimeTable,
            IsAtMostMaxTimeTable
        };

        private static readonly Predicate<DosinoGradientTimeTableData>[] CheckTotalVolume =
        {
            IsAtLeastMinTotalVolume,
            IsAtMostMaxTotalVolume
        };

        /// <summary>
        /// Static, so every instance shares it: this is the volume of the gradient pump chosen
        /// last, and the total volume checks read it.
        /// </summary>
        private static int cylinderVolume;

        private float flow;
        private Dosino gradientDosino;

        private bool tandemActive;
        private string tandemDosingDevice;
        private Dosino tandemDosino;
        private float tandemFillingRate;
        private float time;

        private BindingList<GradientStep> timeTable;

        private float totalVolume;

        public DosinoGradientTimeTableData()
        {
            TimeTable = new BindingList<GradientStep>();
        }

        public string Error => string.Empty;

        public float Flow
        {
            get
            {
                Debug.GetInstance().Log(1, "start");
                return flow;
            }
            set
            {
                Debug.GetInstance().LogFormat(1, "old: {0}, new: {1}", flow, value);
                // A change smaller than 0.0001 is ignored and raises no notification; for example,
                // going from 0.5 to 0.50005 keeps 0.5.
                if (Math.Abs(value - flow) < 0.0001)
                    return;
                flow = value;
                RaisePropertyChanged("Flow");
            }
        }

        public Dosino GradientDosino
        {
            get => gradientDosino;
            set
            {
                Debug.GetInstance().LogFormat(1, "old: {0}, new: {1}", gradientDosino, value);
                // Only a different object counts as a change. Setting null leaves CylinderVolume
                // and MaxRate at the values of the last pump.
                if (ReferenceEquals(value, gradientDosino))
                    return;
                gradientDosino = value;
                if (gradientDosino != null)
                    CylinderVolume = gradientDosino.Volume;
                RaisePropertyChanged("GradientDosino");
            }
        }

        public bool TandemActive
        {
            get
            {
                Debug.GetInstance().Log(1, "start");
                return tandemActive;
            }
            set
            {
                Debug.GetInstance().LogFormat(1, "old: {0}, new: {1}", tandemActive, value);
                if (value == tandemActive)
                    return;
                tandemActive = value;
                RaisePropertyChanged("TandemActive");
            }
        }

        public string TandemDosingDevice
        {
            get => tandemDosingDevice;
            set
            {
                Debug.GetInstance().LogFormat(1, "old: {0}, new: {1}", tandemDosingDevice, value);
                if (value == tandemDosingDevice)
                    return;
                tandemDosingDevice = value;
                // Looks up the pump for the new device name, replacing any earlier pump.
                TandemDosino = GetTandemDosino(tandemDosingDevice);
                RaisePropertyChanged("TandemDosingDevice");
            }
        }

        public Dosino TandemDosino
        {
            get => tandemDosino;
            set
            {
                Debug.GetInstance().LogFormat(1, "old: {0}, new: {1}", tandemDosino, value);
                if (ReferenceEquals(value, tandemDosino))
                    return;
                tandemDosino = value;
                // The tandem pump's volume sets only TandemMaxRate, and the gradient limits in
                // MaxRate and CylinderVolume stay untouched.
                if (tandemDosino != null)
                    TandemCylinderVolume = tandemDosino.Volume;
                RaisePropertyChanged("TandemDosino");
            }
        }

        public float TandemFillingRate
        {
            get => tandemFillingRate;
            set
            {
                Debug.GetInstance().LogFormat(1, "old: {0}, new: {1}", tandemFillingRate, value);
                // This setter uses a tolerance of 0.00001, tighter than the 0.0001 used by Flow,
                // Time and TotalVolume.
                if (Math.Abs(value - tandemFillingRate) < 0.00001)
                    return;
                tandemFillingRate = value;
                RaisePropertyChanged("TandemFillingRate");
            }
        }

        public float Time
        {
            get
            {
                Debug.GetInstance().Log(1, "start");
                return time;
            }
            set
            {
                Debug.GetInstance().LogFormat(1, "old: {0}, new: {1}", time, value);
                if (Math.Abs(value - time) < 0.0001)
                    return;
                time = value;
                RaisePropertyChanged("Time");
            }
        }

        public BindingList<GradientStep> TimeTable
        {
            get => timeTable;
            set
            {
                // There is no equality check here, so assigning the same list still raises a
                // TimeTable change.
                timeTable = value;
                RaisePropertyChanged("TimeTable");
            }
        }

        public float TotalVolume
        {
            get
            {
                Debug.GetInstance().Log(1, "start");
                return totalVolume;
            }
            set
            {
                Debug.GetInstance().LogFormat(1, "old: {0}, new: {1}", totalVolume, value);
                if (Math.Abs(value - totalVolume) < 0.0001)
                    return;
                totalVolume = value;
                RaisePropertyChanged("TotalVolume");
            }
        }

        /// <summary>
        /// Setting the volume picks MaxRate from a fixed table: 2 gives 6.67, 10 gives 33.3 and 50
        /// gives 166. Any other volume leaves MaxRate at its previous value, which is 0 if it was
        /// never set, and then any positive Flow fails the upper check.
        /// </summary>
        private static int CylinderVolume
        {
            get => cylinderVolume;
            set
            {
                cylinderVolume = value;
                switch (cylinderVolume)
                {
                    case 2:
                        MaxRate = 6.67f;
                        break;
                    case 5:
                        MaxRate = 16.67f;
                        break;
                    case 10:
                        MaxRate = 33.3f;
                        break;
                    case 20:
                        MaxRate = 66.6f;
                        break;
                    case 50:
                        MaxRate = 166f;
                        break;
                }
            }
        }

        private static List<Dosino> Dosinos { get; set; }

        private static float MaxRate { get; set; }

        /// <summary>
        /// The time upper limit is written only through the instance MaxTime setter and is rounded
        /// to two decimals where it is checked.
        /// </summary>
        private static double MostMaxTime { get; set; }

        private static float TandemMaxRate { get; set; }

        private double MaxTime
        {
            set => MostMaxTime = value;
        }

        /// <summary>
        /// Uses the same table as CylinderVolume but writes TandemMaxRate, and the volume itself is
        /// not stored. An unlisted volume keeps the previous rate.
        /// </summary>
        private int TandemCylinderVolume
        {
            set
            {
                switch (value)
                {
                    case 2:
                        TandemMaxRate = 6.67f;
                        break;
                    case 5:
                        TandemMaxRate = 16.67f;
                        break;
                    case 10:
                        TandemMaxRate = 33.3f;
                        break;
                    case 20:
                        TandemMaxRate = 66.6f;
                        break;
                    case 50:
                        TandemMaxRate = 166f;
                        break;
                }
            }
        }

        /// <summary>
        /// An empty string means the named property is valid; otherwise the result is the message
        /// to show. Names without a check, such as TandemActive or the pump properties, return
        /// empty.
        /// </summary>
        public string this[string propertyName]
        {
            get
            {
                Debug.GetInstance().LogFormat(1, "{0}", propertyName);
                switch (propertyName)
                {
                    case "Time":
                        return ValidateTime(this);
                    case "Flow":
                        return ValidateFlow(this);
                    case "TandemFillingRate":
                        return ValidateTandemFillingRate(this);
                    case "TotalVolume":
                        return ValidateTotalVolume(this);
                    case "TimeTable":
                        return ValidateTimeTable(this);
                    default:
                        return string.Empty;
                }
            }
        }

        /// <summary>
        /// Stores dosinos as the shared list for later serial number lookups, then finds the
        /// gradient pump. Assigning MaxTime replaces the shared time limit. TandemDosingDevice =
        /// null matches the field's default, so its setter returns early and no tandem lookup runs.
        /// </summary>
        public static DosinoGradientTimeTableData CreateNew(List<Dosino> dosinos, string serialNumber, double maxTime)
        {
            Dosinos = dosinos;
            var dosino = GetGradientDosino(serialNumber);
            return new DosinoGradientTimeTableData
            {
                MaxTime = maxTime,
                Time = 0f,
                Flow = 0.5f,
                TandemActive = false,
                TandemDosingDevice = null,
                TandemFillingRate = 1f,
                GradientDosino = dosino
            };
        }

        /// <summary>
        /// Leaves the shared pump list unchanged, so a tandem device name read from the entry is
        /// looked up in whatever list an earlier factory call stored. The gradient pump comes only
        /// from the entry's serialized GradientDosino.
        /// </summary>
        public static DosinoGradientTimeTableData CreateNew(TimeProgramEntry entry, double maxTime)
        {
            var data = new DosinoGradientTimeTableData {MaxTime = maxTime, Time = entry.Time};
            CreateGradientDosinoData(entry, data);
            return data;
        }

        /// <summary>
        /// Unlike the other overloads, this one leaves the shared time limit unchanged.
        /// GradientDosino is first set from the list, then reassigned from the entry's
        /// GradientDosino parameter, which replaces it when the deserialized object is a different
        /// one.
        /// </summary>
        public static DosinoGradientTimeTableData CreateNew(TimeProgramEntry entry, List<Dosino> dosinos,
            string serialNumber)
        {
            Dosinos = dosinos;
            var dosino = GetGradientDosino(serialNumber);
            var data = new DosinoGradientTimeTableData {Time = entry.Time, GradientDosino = dosino};

            CreateGradientDosinoData(entry, data);

            return data;
        }

        /// <summary>
        /// Checks only each step's own IsValid and both total volume bounds. Flow, time, filling
        /// rate and row count limits are reported through the indexer but do not affect this
        /// result, so an empty table passes here.
        /// </summary>
        public bool IsValid()
        {
            return TimeTable.All(gradientStep => gradientStep.IsValid()) &&
                   CheckTotalVolume.All(f => f(this));
        }

        /// <summary>
        /// Overwrites only parameters that already exist on the entry and adds none that are
        /// missing; SingleOrDefault throws if two parameters share a name. Numbers use invariant
        /// culture, so 0.5 is written as "0.5" in any locale, which matches the parsing in
        /// CreateGradientDosinoData.
        /// </summary>
        public void UpdateTimeProgramEntry(TimeProgramEntry entry)
        {
            entry.Time = Time;

            var parameter = entry.Parameters.SingleOrDefault(p => p.Name.Equals("TimeTable"));
            if (parameter != null)
                parameter.Value = Serializer.ToXml(TimeTable, TimeTable.GetType());

            parameter = entry.Parameters.SingleOrDefault(p => p.Name.Equals("Flow"));
            if (parameter != null)
                parameter.Value = Flow.ToString(CultureInfo.InvariantCulture);

            parameter = entry.Parameters.SingleOrDefault(p => p.Name.Equals("TotalVolume"));
            if (parameter != null)
                parameter.Value = TotalVolume.ToString(CultureInfo.InvariantCulture);

            parameter = entry.Parameters.SingleOrDefault(p => p.Name.Equals("TandemActive"));
            // bool.ToString yields "True" or "False", and bool.TryParse reads these back.
            if (parameter != null)
                parameter.Value = TandemActive.ToString(CultureInfo.InvariantCulture);

            parameter = entry.Parameters.SingleOrDefault(p => p.Name.Equals("TandemFillingRate"));
            if (parameter != null)
                parameter.Value = TandemFillingRate.ToString(CultureInfo.InvariantCulture);

            parameter = entry.Parameters.SingleOrDefault(p => p.Name.Equals("TandemDosingDevice"));
            if (parameter != null)
            {
                parameter.Value = TandemDosingDevice;
                // The serialized tandem pump is written only when the entry has a
                // TandemDosingDevice parameter and a pump is resolved; otherwise any stored
                // TandemDosino stays as it was.
                if (TandemDosino != null)
                {
                    parameter = entry.Parameters.SingleOrDefault(p => p.Name.Equals("TandemDosino"));
                    if (parameter != null)
                        parameter.Value = Serializer.ToXml(TandemDosino, TandemDosino.GetType());
                }
            }

            // The gradient pump is written only when one is set; otherwise the stored
            // GradientDosino stays as it was.
            parameter = entry.Parameters.SingleOrDefault(p => p.Name.Equals("GradientDosino"));
            if (parameter != null && GradientDosino != null)
                parameter.Value = Serializer.ToXml(GradientDosino, GradientDosino.GetType());
        }

        /// <summary>
        /// Returns text only for positive numbers: 3 gives "See 'Dose-in gradient program 3'",
        /// while 0 or less gives an empty string.
        /// </summary>
        internal static string GetSummary(int dosinoGradientProgramSequenceNumber)
        {
            if (dosinoGradientProgramSequenceNumber > 0)
                return $"See 'Dose-in gradient program {dosinoGradientProgramSequenceNumber}'";

            return "";
        }

        /// <summary>
        /// A parameter that is missing or fails to parse leaves the out value at its default, so
        /// Flow, TotalVolume and TandemFillingRate become 0 and TandemActive becomes false. With
        /// Flow at 0, IsAtLeastMinFlow then fails and the indexer reports the flow range.
        /// </summary>
        private static void CreateGradientDosinoData(TimeProgramEntry entry, DosinoGradientTimeTableData data)
        {
            var parameter = entry.Parameters.SingleOrDefault(p => p.Name.Equals("TimeTable"));
            data.TimeTable = (BindingList<GradientStep>)Serializer.FromXml(parameter?.Value, data.TimeTable.GetType());

            parameter = entry.Parameters.SingleOrDefault(p => p.Name.Equals("Flow"));
            float.TryParse(parameter?.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out var flow);
            data.Flow = flow;

            parameter = entry.Parameters.SingleOrDefault(p => p.Name.Equals("TotalVolume"));
            float.TryParse(parameter?.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out var totalVolume);
            data.TotalVolume = totalVolume;

            parameter = entry.Parameters.SingleOrDefault(p => p.Name.Equals("TandemActive"));
            bool.TryParse(parameter?.Value, out var tandemActive);
            data.TandemActive = tandemActive;

            parameter = entry.Parameters.SingleOrDefault(p => p.Name.Equals("TandemFillingRate"));
            float.TryParse(parameter?.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out var tandemFillingRate);
            data.TandemFillingRate = tandemFillingRate;

            parameter = entry.Parameters.SingleOrDefault(p => p.Name.Equals("TandemDosingDevice"));
            // Assigning the name looks the pump up in the shared list; the serialized TandemDosino
            // below replaces that result when the entry holds one.
            data.TandemDosingDevice = parameter?.Value;

            var dosinoType = typeof(Dosino);
            parameter = entry.Parameters.SingleOrDefault(p => p.Name.Equals("TandemDosino"));
            // When the value is empty or missing, the pump found by the name lookup is kept
            // instead of being replaced by a deserialized one.
            if (!string.IsNullOrEmpty(parameter?.Value))
                data.TandemDosino = (Dosino)Serializer.FromXml(parameter.Value, dosinoType);

            parameter = entry.Parameters.SingleOrDefault(p => p.Name.Equals("GradientDosino"));
            data.GradientDosino = (Dosino)Serializer.FromXml(parameter?.Value, dosinoType);
        }

        /// <summary>
        /// Returns the first pump whose serial number matches, or null when none matches or no list
        /// is stored. A match also sets the shared CylinderVolume, and through it MaxRate.
        /// </summary>
        private static Dosino GetGradientDosino(string serialNumber)
        {
            Dosino result = null;
            if (Dosinos == null)
                return null;
            foreach (var dosinoN in Dosinos.Where(dosino => dosino.SerialNumber == serialNumber))
            {
                CylinderVolume = dosinoN.Volume;
                result = dosinoN;
                break;
            }

            return result;
        }

        private static bool IsAtLeastMinFlow(DosinoGradientTimeTableData dosinoGradientTimeTableData)
        {
            return dosinoGradientTimeTableData.Flow >= 0.001f;
        }

        private static bool IsAtLeastMinTandemFillingRate(DosinoGradientTimeTableData data)
        {
            return data.TandemFillingRate >= 0.001f;
        }

        private static bool IsAtLeastMinTime(DosinoGradientTimeTableData dosinoGradientTimeTableData)
        {
            return dosinoGradientTimeTableData.Time >= 0;
        }

        private static bool IsAtLeastMinTimeTable(DosinoGradientTimeTableData dosinoGradientTimeTableData)
        {
            return dosinoGradientTimeTableData.TimeTable.Count >= 1;
        }

        private static bool IsAtLeastMinTotalVolume(DosinoGradientTimeTableData dosinoGradientTimeTableData)
        {
            return dosinoGradientTimeTableData.TotalVolume >= 0;
        }

        private static bool IsAtMostMaxFlow(DosinoGradientTimeTableData dosinoGradientTimeTableData)
        {
            return dosinoGradientTimeTableData.Flow <= MaxRate;
        }

        private static bool IsAtMostMaxTandemFillingRate(DosinoGradientTimeTableData data)
        {
            return data.TandemFillingRate <= TandemMaxRate;
        }

        private static bool IsAtMostMaxTime(DosinoGradientTimeTableData dosinoGradientTimeTableData)
        {
            // The limit is rounded to two decimals first; with MostMaxTime at 29.996 the limit is
            // 30.00, so a Time of 30 passes.
            return dosinoGradientTimeTableData.Time <= Math.Round(MostMaxTime, 2);
        }

        /// <summary>
        /// Together with the lower bound this allows 1 to 40 steps; a table of 41 steps fails.
        /// </summary>
        private static bool IsAtMostMaxTimeTable(DosinoGradientTimeTableData dosinoGradientTimeTableData)
        {
            return dosinoGradientTimeTableData.TimeTable.Count <= 40;
        }

        /// <summary>
        /// With tandem active the cap becomes int.MaxValue, which in effect lifts it. For example,
        /// with a cylinder of 10, a TotalVolume of 12 fails without tandem but passes with it.
        /// </summary>
        private static bool IsAtMostMaxTotalVolume(DosinoGradientTimeTableData dosinoGradientTimeTableData)
        {
            var maxValue = CylinderVolume;
            if (dosinoGradientTimeTableData.TandemActive)
                maxValue = int.MaxValue;
            return dosinoGradientTimeTableData.TotalVolume <= maxValue;
        }

        /// <summary>
        /// With a gradient pump of volume 10, a Flow of 40 yields "Flow range: 0.001-33.3 mL/min".
        /// </summary>
        private static string ValidateFlow(DosinoGradientTimeTableData dosinoGradientTimeTableData)
        {
            return CheckFlow.All(f => f(dosinoGradientTimeTableData))
                ? string.Empty
                : $"Flow range: 0.001-{MaxRate} mL/min";
        }

        private static string ValidateTandemFillingRate(DosinoGradientTimeTableData data)
        {
            return CheckTandemFillingRate.All(f => f(data))
                ? string.Empty
                : "Filling rate range: 0.001 – " + TandemMaxRate;
        }

        private static string ValidateTime(DosinoGradientTimeTableData dosinoGradientTimeTableData)
        {
            return CheckTime.All(f => f(dosinoGradientTimeTableData))
                ? string.Empty
                : $"Time range: 0.00 - {Math.Round(MostMaxTime, 2)}  min";
        }

        private static string ValidateTimeTable(DosinoGradientTimeTableData dosinoGradientTimeTableData)
        {
            return CheckTimeTable.All(f => f(dosinoGradientTimeTableData))
                ? string.Empty
                : "Number of rows should be between 1 and 40.";
        }

        /// <summary>
        /// Works out the shown cap the same way IsAtMostMaxTotalVolume does, so the message matches
        /// the check. With tandem active only a negative volume fails, and the message then shows
        /// int.MaxValue as the upper end.
        /// </summary>
        private static string ValidateTotalVolume(DosinoGradientTimeTableData dosinoGradientTimeTableData)
        {
            var volume = CylinderVolume;
            if (dosinoGradientTimeTableData.TandemActive)
                volume = int.MaxValue;
            return CheckTotalVolume.All(f => f(dosinoGradientTimeTableData))
                ? string.Empty
                : $"Total volume range: 0.000-{volume} mL";
        }

        /// <summary>
        /// Does the same lookup as GetGradientDosino but does not touch CylinderVolume; the
        /// TandemDosino setter derives TandemMaxRate instead.
        /// </summary>
        private Dosino GetTandemDosino(string serialNumber)
        {
            Dosino result = null;
            if (Dosinos == null)
                return null;
            foreach (var v in Dosinos.Where(dosino => dosino.SerialNumber == serialNumber))
            {
                result = v;
                break;
            }

            return result;
        }
    }
}
