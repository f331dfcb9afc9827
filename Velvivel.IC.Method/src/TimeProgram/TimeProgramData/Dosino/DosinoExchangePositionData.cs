/*
 * Holds the editable port and rate of a dosino exchange-position step in a time program, with
 * change notification and rate validation for data binding. CreateNew builds defaults from the
 * cylinder volume configured for the dosino with the given serial. Its overload then overwrites
 * Port and Rate from a time program entry, and UpdateTimeProgramEntry writes both back. Setting
 * CylinderVolume fixes MaxRate, so it must happen before Rate is defaulted or validated.
 */
namespace Velvivel.IC.Method.TimeProgram.TimeProgramData.Dosino
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Globalization;
    using System.Linq;

    using Velvivel.IC.Configuration.Dictionary.Configuration;

    public class DosinoExchangePositionData : PropertyBindingBase, IDataErrorInfo
    {
        /// <summary>
        /// Rules a rate must all pass; ValidateRate stops at the first one that fails.
        /// </summary>
        private static readonly Predicate<DosinoExchangePositionData>[] CheckRate =
        {
            IsAtLeastMinRate,
            IsAtMostMaxRate
        };

        private int mCylinderVolume;

        private int mPort;

        private float mRate;

        /// <summary>
        /// Setting the volume picks the upper rate limit; for example, 10 gives MaxRate 33.3. A
        /// volume other than 2, 5, 10, 20 or 50 leaves MaxRate as it was, which is 0 on a new
        /// object.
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
        /// Builds a new map from display label to port number 1 to 4 on each call; the Port setter
        /// itself accepts any integer.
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

                // A value within 0.00001 of the stored rate counts as unchanged, so float rounding
                // raises no change notification.
                if (Math.Abs(value - this.mRate) < 0.00001)
                {
                    return;
                }

                this.mRate = value;
                this.RaisePropertyChanged("Rate");
            }
        }

        public static DosinoExchangePositionData CreateNew(Instruments config, string serial)
        {
            var data = new DosinoExchangePositionData
                       {
                           Port = 1, 
                           CylinderVolume = GetDosinoCylinderVolume(config, serial)
                       };
                               
           // Rate is set after the initializer because MaxRate is known only once CylinderVolume
           // is set; a volume of 20 gives Rate 66.6. If the serial is not found, the volume is 0,
           // both MaxRate and Rate stay 0, and the indexer then reports "Range: 0.01 – 0".
           data.Rate = data.MaxRate;

            return data;
        }

        public static DosinoExchangePositionData CreateNew(
            TimeProgramEntry entry,
            Instruments config,
            string serialNumber)
        {
            var data = CreateNew(config, serialNumber);

            // Parse Port
            var entryPort = entry.Parameters.SingleOrDefault(p => p.Name.Equals("Port"));
            int port;
            // SingleOrDefault throws if more than one parameter is named Port; a missing parameter
            // gives a null value, which TryParse rejects, so port 1 is kept.
            if (int.TryParse(entryPort?.Value, out port))
            {
                data.Port = port;
            }

            // Parse Rate
            var entryRate = entry.Parameters.SingleOrDefault(p => p.Name.Equals("Rate"));
            float rate;
            // Parsing with the invariant culture reads "12.5" as 12.5 on any machine; a missing or
            // unparsable value keeps the MaxRate default. A parsed rate is not clamped, so an
            // out-of-range value shows up only through the indexer.
            if (float.TryParse(entryRate?.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out rate))
            {
                data.Rate = rate;
            }

            return data;
        }

        public void UpdateTimeProgramEntry(TimeProgramEntry entry)
        {
           entry.Time = (float)-1.0;

            // Only parameters already in the entry are updated; a missing Port or Rate is not
            // added.
            var entryPort = entry.Parameters.SingleOrDefault(p =>p.Name.Equals("Port"));
            if (entryPort != null)
                entryPort.Value = this.Port.ToString(CultureInfo.InvariantCulture);

            var entryRate = entry.Parameters.SingleOrDefault(p=>p.Name.Equals("Rate"));
            // F2 rounds to two decimals, so 33.3 is stored as "33.30" and 16.666 as "16.67".
            if (entryRate != null)
                entryRate.Value = this.Rate.ToString("F2", CultureInfo.InvariantCulture);

        }

        /// <summary>
        /// Scans instruments in configuration order and uses the first MSB device whose Serial
        /// matches; the found flag also ends the outer loop. An unparsable Volume on that device
        /// gives 0, because TryParse sets its out value to 0, and no match also gives 0.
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
        private static bool IsAtLeastMinRate(DosinoExchangePositionData data)
        {
            return data.Rate >= 0.01f;
        }

        /// <summary>
        /// Checks whether the data rate is at most the maximum allowed rate.
        /// </summary>
        /// <param name="data"> The data to check.
        /// </param>
        /// <returns>
        /// <c>true</c> if the rate is lower than <see cref="DosinoExchangePositionData.MaxRate"/>, otherwise <c>false</c>.
        /// </returns>
        private static bool IsAtMostMaxRate(DosinoExchangePositionData data)
        {
            return data.Rate <= data.MaxRate;
        }

        /// <summary>
        /// Validates the <see cref="DosinoExchangePositionData.Rate"/> value.
        /// </summary>
        /// <param name="dosino">
        /// The <see cref="DosinoExchangePositionData"/> whose <see cref="DosinoExchangePositionData.Rate"/> value shall be validated. 
        /// </param>
        /// <returns>
        /// The validation error for <see cref="DosinoExchangePositionData.Rate"/>. If there is no error, <c>string.Empty</c> is returned.
        /// </returns>
        private static string ValidateRate(DosinoExchangePositionData dosino)
        {
            // All short-circuits, so MaxRate is compared only after the minimum check passes; the
            // message formats MaxRate with the current culture, for example "Range: 0.01 – 16.67"
            // for a volume of 5.
            var validationFailures = CheckRate.All(f => f.Invoke(dosino))
                                         ? string.Empty
                                         : string.Format("Range: 0.01 – {0}", dosino.MaxRate);
            return validationFailures;
        }
    
        /// <summary>
        /// Bindings query this indexer once per property; only Rate is checked, and every other
        /// name, Port included, gets an empty string, meaning no error.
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

        public string Error
        {
            get { return string.Empty; }
        }
    }
}
