/*
 * Holds the port and rate of a dosino fill step in a time program, with change notification for
 * binding and a range check on Rate. CreateNew looks up the cylinder volume of the dosino with the
 * given serial, which sets MaxRate, and then uses MaxRate as the starting rate. The entry overload
 * overlays parsed Port and Rate values, and UpdateTimeProgramEntry writes the current values back
 * into the same parameters.
 */
namespace Velvivel.IC.Method.TimeProgram.TimeProgramData.Dosino
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Globalization;
    using System.Linq;

    using Velvivel.IC.Configuration.Dictionary.Configuration;

    public class DosinoFillData : PropertyBindingBase, IDataErrorInfo
    {
        /// <summary>
        /// Both predicates must hold for a rate to be valid; the minimum is checked first.
        /// </summary>
        private static readonly Predicate<DosinoFillData>[] CheckRate =
        {
            IsAtLeastMinRate,
            IsAtMostMaxRate
        };

        private int mCylinderVolume;

        private int mPort;

        private float mRate;

        /// <summary>
        /// Maps the configured volume to MaxRate; for example, 50 gives 166 and 2 gives 6.67. Other
        /// volumes leave MaxRate unchanged, which is 0 unless an earlier volume set it. This setter
        /// raises no PropertyChanged.
        /// </summary>
        public int CylinderVolume
        {
            get
            {
                return this.mCylinderVolume;
            }

            set
            {
                this.mCylinderVolume = value;

                switch (this.mCylinderVolume)
                {
                    case 2:
                        this.MaxRate = 6.67f;
                        break;
                    case 5:
                        this.MaxRate = 16.67f;
                        break;
                    case 10:
                        this.MaxRate = 33.3f;
                        break;
                    case 20:
                        this.MaxRate = 66.6f;
                        break;
                    case 50:
                        this.MaxRate = 166f;
                        break;
                }
            }
        }

        public float MaxRate { get; private set; }

        /// <summary>
        /// A new dictionary is returned on each call, so a caller's changes do not carry over; the
        /// Port property does not check against it.
        /// </summary>
        public Dictionary<string, int> PortSelection()
        {
            return new Dictionary<string, int>
                       {
                           { "Port 1", 1 }, 
                           { "Port 2", 2 }, 
                           { "Port 3", 3 }, 
                           { "Port 4", 4 }
                       };
        }

        public int Port
        {
            get
            {
                return this.mPort;
            }

            set
            {
                Debug.GetInstance()
                    .LogFormat(
                        Debug.Verbosity.Normal,
                        "old: {0}, new: {1}",
                        this.mPort,
                        value);

                // Assigning the current port returns early, after the log line, so listeners see
                // no change event.
                if (value == this.mPort)
                {
                    return;
                }

                this.mPort = value;
                this.RaisePropertyChanged("Port");
            }
        }

        public float Rate
        {
            get
            {
                return this.mRate;
            }

            set
            {
                Debug.GetInstance()
                    .LogFormat(
                        Debug.Verbosity.Normal,
                        "old: {0}, new: {1}",
                        this.mRate,
                        value);

                // A value within 0.0001 of the current rate is treated as the same rate and raises
                // no notification.
                if (Math.Abs(value - this.mRate) < 0.0001)
                {
                    return;
                }

                this.mRate = value;
                this.RaisePropertyChanged("Rate");
            }
        }

        public static DosinoFillData CreateNew(Instruments config, string serial)
        {
            var data = new DosinoFillData
                           {
                               Port = 1,
                               CylinderVolume = GetDosinoCylinderVolume(config, serial)
                           };

            // MaxRate is valid only after CylinderVolume was assigned in the initializer; with a
            // volume of 5 the starting rate is 16.67. An unknown serial leaves volume, MaxRate and
            // Rate at 0, so Rate fails validation.
            data.Rate = data.MaxRate;

            return data;
        }

        public static DosinoFillData CreateNew(
            TimeProgramEntry entry,
            Instruments config,
            string serial)
        {
            var data = CreateNew(config, serial);

            // Parse Port
            var entryPort = entry.Parameters.SingleOrDefault(p => p.Name.Equals("Port"));
            int port;
            // A missing Port parameter makes the value null and TryParse false, so port 1 stays;
            // SingleOrDefault throws when Port appears twice.
            if (int.TryParse(entryPort?.Value, out port))
            {
                data.Port = port;
            }

            // Parse Rate
            var entryRate = entry.Parameters.SingleOrDefault(p => p.Name.Equals("Rate"));
            float rate;
            // Uses the invariant culture with float styles, so "7.25" parses everywhere; on
            // failure the MaxRate default stays, and a parsed value is not limited to the valid
            // range.
            if (float.TryParse(entryRate?.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out rate))
            {
                data.Rate = rate;
            }

            return data;
        }

        public void UpdateTimeProgramEntry(TimeProgramEntry entry)
        {
            // Time is overwritten with -1 on every update, before the parameters are written.
            entry.Time = -1f;

            var entryPort = entry.Parameters.SingleOrDefault(p => p.Name.Equals("Port"));
            if (entryPort != null)
                entryPort.Value = this.Port.ToString(CultureInfo.InvariantCulture);

            var entryRate = entry.Parameters.SingleOrDefault(p => p.Name.Equals("Rate"));
            // Rate is written with two decimals in the invariant culture, e.g. 6.666 becomes
            // "6.67"; a parameter missing from the entry is skipped rather than created.
            if (entryRate != null)
                entryRate.Value = this.Rate.ToString("F2", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns the parsed Volume of the first MSB device with a matching Serial, searching
        /// instruments in order and stopping at that device; a non-numeric Volume or no match gives
        /// 0.
        /// </summary>
        private static int GetDosinoCylinderVolume(Instruments config, string serial)
        {
            int volume = 0;
            var found = false;
            foreach (var instrument in config.Items)
            {
                foreach (var msbDevices in instrument.MSBDevices.Where(msbDevices => msbDevices.Serial == serial))
                {
                    int.TryParse(msbDevices.Volume, out volume);
                    found = true;
                    break;
                }

                if (found)
                {
                    break;
                }
            }

            return volume;
        }

        /// <summary>
        /// Checks whether the data rate is at least the minimum allowed rate.
        /// </summary>
        /// <param name="data"> The data to check.
        /// </param>
        /// <returns>
        /// <c>true</c> if the rate is >= 0.01, otherwise <c>false</c>.
        /// </returns>
        private static bool IsAtLeastMinRate(DosinoFillData data)
        {
            return data.Rate >= 0.01f;
        }

        /// <summary>
        /// Checks whether the data rate is at most the maximum allowed rate.
        /// </summary>
        /// <param name="data"> The data to check.
        /// </param>
        /// <returns>
        /// <c>true</c> if the rate is lower than <see cref="DosinoFillData.MaxRate"/>, otherwise <c>false</c>.
        /// </returns>
        private static bool IsAtMostMaxRate(DosinoFillData data)
        {
            return data.Rate <= data.MaxRate;
        }

        /// <summary>
        /// Validates the <see cref="DosinoFillData.Rate"/> value.
        /// </summary>
        /// <param name="data">
        /// The <see cref="DosinoFillData"/> whose <see cref="DosinoFillData.Rate"/> value shall be validated. 
        /// </param>
        /// <returns>
        /// The validation error for <see cref="DosinoFillData.Rate"/>. If there is no error, <c>string.Empty</c> is returned.
        /// </returns>
        private static string ValidateRate(DosinoFillData data)
        {
            // The error text uses the current MaxRate, for example "Range: 0.01 – 66.6" for a
            // volume of 20; when both checks pass, the result is an empty string.
            var validationFailures = CheckRate.All(f => f.Invoke(data))
                                         ? string.Empty
                                         : string.Format("Range: 0.01 – {0}", data.MaxRate);
            return validationFailures;
        }

        /// <summary>
        /// The indexer validates only "Rate"; any other property name returns an empty string,
        /// which binding treats as valid.
        /// </summary>
        public string this[string propertyName]
        {
            get
            {
                Debug.GetInstance().LogFormat(Debug.Verbosity.Normal, "{0}", propertyName);

                switch (propertyName)
                {
                    case "Rate":
                        return ValidateRate(this);
                    default: return string.Empty;
                }
            }
        }

        /// <summary>
        /// No object-level error is ever reported; validation happens per property through the
        /// indexer.
        /// </summary>
        public string Error
        {
            get { return string.Empty; }
        }
    }
}
