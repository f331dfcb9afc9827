/*
 * Holds the time and wavelength window of a spectrum-measurement row of a time program and
 * validates them for data binding. CreateNew copies an entry's time and its WavelengthStart and
 * WavelengthEnd parameters into an instance, the setters raise change notifications only on real
 * changes, and UpdateTimeProgramEntry writes all three values back into an entry. The two
 * wavelengths are checked against each other, so whether one is valid depends on the current value
 * of the other. The checks run only when the IDataErrorInfo indexer is queried.
 */
using System;
using System.Globalization;
using System.Linq;

namespace Velvivel.IC.Method.TimeProgram.TimeProgramData.UVVISDetector
{
    public class MeasureSpectraData : PropertyBindingBase, System.ComponentModel.IDataErrorInfo
    {
        public static MeasureSpectraData CreateNew()
        {
            // The wavelengths go straight into the backing fields, so no notification is raised
            // for them; Time is already 0, so its setter returns early too.
            return new MeasureSpectraData { Time = 0.0f, wavelengthStart = 200, wavelengthEnd = 800 };
        }

        public static MeasureSpectraData CreateNew(TimeProgramEntry entry)

        {
            MeasureSpectraData data = new MeasureSpectraData { Time = entry.Time };
            // Single throws if either wavelength parameter is missing or appears more than once.
            TimeProgramEntryParameter paramWavelengthStart = entry.Parameters.Single(p => p.Name.Equals("WavelengthStart"));
            int wavelengthStart;
            // An unparsable start leaves WavelengthStart at 0, which fails the minimum of 191.
            if (Int32.TryParse(paramWavelengthStart.Value, out wavelengthStart)) { data.WavelengthStart = wavelengthStart; }
            TimeProgramEntryParameter paramWavelengthEnd = entry.Parameters.Single(p => p.Name.Equals("WavelengthEnd"));
            // The start local is reused for the end value; a failed parse leaves WavelengthEnd at
            // 0, which is below any valid start.
            if (Int32.TryParse(paramWavelengthEnd.Value, out wavelengthStart)) { data.WavelengthEnd = wavelengthStart; }
            return data;
        }

        /// <summary>
        /// Each wavelength parameter must be present exactly once; the invariant culture keeps the
        /// stored text independent of the user's locale.
        /// </summary>
        public void UpdateTimeProgramEntry(TimeProgramEntry entry)
        {
            entry.Time = Time;

            TimeProgramEntryParameter paramWavelengthStart = entry.Parameters.Single(p => p.Name.Equals("WavelengthStart"));
            paramWavelengthStart.Value = WavelengthStart.ToString(CultureInfo.InvariantCulture);
            TimeProgramEntryParameter paramWavelengthEnd = entry.Parameters.Single(p => p.Name.Equals("WavelengthEnd"));
            paramWavelengthEnd.Value = WavelengthEnd.ToString(CultureInfo.InvariantCulture);
        }

        public static string GetSummary(TimeProgramEntry timeProgramEntry)
        {
            MeasureSpectraData data = MeasureSpectraData.CreateNew(timeProgramEntry);

            // A value that did not parse shows as 0, for example "Start = 0, End = 800".
            return string.Format("Start = {0}, End = {1}", data.WavelengthStart, data.WavelengthEnd);
        }

        #region WavelengthStart

        private int wavelengthStart;
        public int WavelengthStart
        {
            get { return wavelengthStart; }
            set
            {
                Debug.GetInstance().LogFormat(1, "old: {0}, new: {1}",
                    wavelengthStart, value);

                if (value == this.wavelengthStart)
                {
                    return;
                }

                wavelengthStart = value;

                RaisePropertyChanged("WavelengthStart");
            }
        }

        /// <summary>
        /// A valid start satisfies 191 &lt;= WavelengthStart &lt;= WavelengthEnd: with end 800, a
        /// start of 200 passes and 850 fails, and the message gives the range as 191 - 800.
        /// </summary>
        private static readonly Predicate<MeasureSpectraData>[] CheckWavelengthStart = 
        {
            IsAtLeastMinWavelengthStart,
            IsAtMostMaxWavelengthStart
        };

        private static bool IsAtLeastMinWavelengthStart(MeasureSpectraData data)
        {
            return data.WavelengthStart >= 191;
        }
        private static bool IsAtMostMaxWavelengthStart(MeasureSpectraData data)
        {
            return data.WavelengthStart <= data.WavelengthEnd;
        }
        private static string ValidateWavelengthStart(MeasureSpectraData data)
        {
            return CheckWavelengthStart.All(f => f(data))
                ? string.Empty
                : string.Format("Channel Number range: 191 - {0}", data.WavelengthEnd);
        }

        #endregion WavelengthStart

        #region WavelengthEnd

        private int wavelengthEnd;
        public int WavelengthEnd
        {
            get { return wavelengthEnd; }
            set
            {
                Debug.GetInstance().LogFormat(1, "old: {0}, new: {1}",
                    wavelengthEnd, value);

                if (value == this.wavelengthEnd)
                {
                    return;
                }

                wavelengthEnd = value;

                // Only WavelengthEnd is announced, although the change can also alter whether
                // WavelengthStart is valid.
                RaisePropertyChanged("WavelengthEnd");
            }
        }
        /// <summary>
        /// A valid end satisfies WavelengthStart &lt;= WavelengthEnd &lt;= 899, mirroring the start
        /// rule; an inverted pair such as start 500 and end 300 makes both properties report an
        /// error.
        /// </summary>
        private static readonly Predicate<MeasureSpectraData>[] CheckWavelengthEnd = 
        {
            IsAtLeastMinWavelengthEnd,
            IsAtMostMaxWavelengthEnd
        };

        private static bool IsAtLeastMinWavelengthEnd(MeasureSpectraData data)
        {
            return data.WavelengthEnd >= data.WavelengthStart;
        }
        private static bool IsAtMostMaxWavelengthEnd(MeasureSpectraData data)
        {
            return data.WavelengthEnd <= 899;
        }
        private static string ValidateWavelengthEnd(MeasureSpectraData data)
        {
            return CheckWavelengthEnd.All(f => f(data))
                ? string.Empty
                : string.Format("Channel Number range: {0} - 899", data.WavelengthStart);
        }
        #endregion WavelengthEnd 

        #region Time

        private float mTime = 0;
        public float Time
        {
            get
            {
                Debug.GetInstance().Log(1, "start");
                return mTime;
            }
            set
            {
                Debug.GetInstance().LogFormat(1, "old: {0}, new: {1}",
                    mTime, value);

                // Differences under 0.0001 count as no change, so setting 2.00005 over 2.0 keeps
                // the old time and raises nothing.
                if (Math.Abs(value - mTime) < 0.0001) { return; }
                mTime = value;

                RaisePropertyChanged("Time");
            }
        }

        /// <summary>
        /// Valid time is 0 through 10000 inclusive, read from the field mTime.
        /// </summary>
        private static readonly Predicate<MeasureSpectraData>[] CheckTime =
        {
            IsAtLeastMinTime,
            IsAtMostMaxTime
        };

        private static bool IsAtLeastMinTime(MeasureSpectraData data)
        {
            return data.mTime >= 0;
        }
        private static bool IsAtMostMaxTime(MeasureSpectraData data)
        {
            return data.mTime <= 10000;
        }
        private static string ValidateTime(MeasureSpectraData data)
        {
            return CheckTime.All(f => f(data))
                ? string.Empty
                : "Time range: 0.00 - 10000.00  min";
        }


        #endregion Time 

        #region IDataErrorInfo Implementation

        public string this[string propertyName]
        {
            get
            {
                Debug.GetInstance().LogFormat(1, "{0}", propertyName);

                // An empty string means valid; names without a case, including unknown ones,
                // return empty as well.
                switch (propertyName)
                {
                    case "Time":
                        return ValidateTime(this);
                    case "WavelengthStart":
                        return ValidateWavelengthStart(this);
                    case "WavelengthEnd":
                        return ValidateWavelengthEnd(this);
                    default:
                        return string.Empty;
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
