/*
 * Holds the time and channel number of one single-channel measurement row of a time program, and
 * validates them for data binding. CreateNew copies an entry's time and its ChannelNumber
 * parameter into an instance, the setters raise change notifications only on real changes, and
 * UpdateTimeProgramEntry writes both values back into an entry. Range checks run only when the
 * IDataErrorInfo indexer is queried; the setters accept any value.
 */
using System;
using System.Globalization;
using System.Linq;

namespace Velvivel.IC.Method.TimeProgram.TimeProgramData.UVVISDetector
{
    public class MeasureSingleChannelData : PropertyBindingBase, System.ComponentModel.IDataErrorInfo
    {
        /// <summary>
        /// Time is already 0, so its setter returns early; ChannelNumber moves from 0 to 1 and
        /// raises a notification.
        /// </summary>
        public static MeasureSingleChannelData CreateNew(int maxChannelNumber)
        {
            return new MeasureSingleChannelData { Time = 0.0f, ChannelNumber = 1, MaxChannelNumber = maxChannelNumber };
        }

        public static MeasureSingleChannelData CreateNew(TimeProgramEntry entry, int maxChannelNumber)
        {
            MeasureSingleChannelData data = new MeasureSingleChannelData { MaxChannelNumber = maxChannelNumber, Time = entry.Time };
            // Single throws if the entry has no ChannelNumber parameter or more than one.
            TimeProgramEntryParameter param = entry.Parameters.Single(p => p.Name.Equals("ChannelNumber"));
            int channelNumber;
            // If parsing fails, ChannelNumber keeps its initial 0, which the indexer then reports;
            // with a maximum of 8 the message is "Channel Number range: 1 - 8".
            if (Int32.TryParse(param.Value, out channelNumber)) { data.ChannelNumber = channelNumber; }
            return data;
        }


        /// <summary>
        /// The entry must hold exactly one ChannelNumber parameter; the invariant culture keeps the
        /// stored text independent of the user's locale.
        /// </summary>
        public void UpdateTimeProgramEntry(TimeProgramEntry entry)

        {
            entry.Time = Time;
            TimeProgramEntryParameter param = entry.Parameters.Single(p => p.Name.Equals("ChannelNumber"));
            param.Value = ChannelNumber.ToString(CultureInfo.InvariantCulture);
        }

        public static string GetSummary(TimeProgramEntry timeProgramEntry)
        {
            // Only ChannelNumber appears in the text, so the maximum passed here does not change
            // the summary; an unparsable value shows as "Channel = 0".
            MeasureSingleChannelData data = MeasureSingleChannelData.CreateNew(timeProgramEntry, 8);

            return string.Format("Channel = {0}", data.ChannelNumber);
        }

        /// <summary>
        /// Read only by IsAtMostMaxChannelNumber; it is not enforced when ChannelNumber is set.
        /// </summary>
        public int MaxChannelNumber { get; set; }

        #region ChannelNumber

        private int channelNumber = 0;
        public int ChannelNumber
        {
            get { return channelNumber; }
            set
            {
                Debug.GetInstance().LogFormat(1, "old: {0}, new: {1}",
                    channelNumber, value);

                if (value == this.channelNumber)
                {
                    return;
                }

                channelNumber = value;

                RaisePropertyChanged("ChannelNumber");
            }
        }

        /// <summary>
        /// Every predicate must hold: 1 &lt;= ChannelNumber &lt;= MaxChannelNumber, so with a
        /// maximum of 8 the values 1 through 8 pass and 0 or 9 fail.
        /// </summary>
        private static readonly Predicate<MeasureSingleChannelData>[] CheckChannelNumber =
        {
            IsAtLeastMinChannelNumber,
            IsAtMostMaxChannelNumber
        };

        private static bool IsAtLeastMinChannelNumber(MeasureSingleChannelData data)
        {
            return data.ChannelNumber >= 1;
        }
        private static bool IsAtMostMaxChannelNumber(MeasureSingleChannelData data)
        {
            return data.ChannelNumber <= data.MaxChannelNumber;
        }
        private static string ValidateChannelNumber(MeasureSingleChannelData data)
        {
            return CheckChannelNumber.All(f => f(data))
                ? string.Empty
                : string.Format("Channel Number range: 1 - {0}", data.MaxChannelNumber);
        }
        #endregion 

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

                // Differences under 0.0001 count as equal, so setting 1.00005 over 1.0 keeps the
                // old time and raises nothing.
                if(Math.Abs(value - mTime) < 0.0001) { return; }
                mTime = value;

                RaisePropertyChanged("Time");
            }
        }

        private static readonly Predicate<MeasureSingleChannelData>[] CheckTime =
        {
            IsAtLeastMinTime,
            IsAtMostMaxTime
        };

        /// <summary>
        /// Valid time is 0 through 10000 inclusive, read from the field rather than through the
        /// getter.
        /// </summary>
        private static bool IsAtLeastMinTime(MeasureSingleChannelData cell)
        {
            return cell.mTime >= 0;
        }
        private static bool IsAtMostMaxTime(MeasureSingleChannelData cell)
        {
            return cell.mTime <= 10000;
        }
        private static string ValidateTime(MeasureSingleChannelData cell)
        {
            return CheckTime.All(f => f(cell))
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
                // report no error.
                switch (propertyName)
                {
                    case "Time":
                        return ValidateTime(this);
                    case "ChannelNumber":
                        return ValidateChannelNumber(this);
                    default:
                        // ReSharper disable once RedundantStringFormatCall
                        return string.Format(string.Empty);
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
