/*
 * Holds the port and rate of an eject-to-stop step, loads them from a TimeProgramEntry's named
 * parameters, writes them back as invariant-culture text, and reports range errors through
 * IDataErrorInfo. The rate's upper limit is MaxRate, which the CylinderVolume setter derives from
 * the cylinder size found by serial number in the instrument configuration. The entry overload of
 * CreateNew first builds the defaults through the configuration overload and then overlays each
 * parameter that parses. Every setter logs the assignment and raises PropertyChanged only when the
 * value really changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using Velvivel.IC.Configuration.Dictionary.Configuration;
using Velvivel.IC.Lumen;

namespace Velvivel.IC.Method.TimeProgram.TimeProgramData.Dosino
{
    /// <summary>
    /// Model for ejecting to a stop; its rules match ejecting to the end.
    /// </summary>
    public class DosinoEjectToStopData : PropertyBindingBase, IDataErrorInfo
    {
        /// <summary>
        /// All stops at the first false predicate, so a rate below 0.01 never reaches the MaxRate
        /// check.
        /// </summary>
        private static readonly Predicate<DosinoEjectToStopData>[] CheckRate =
        {
            IsAtLeastMinRate,
            IsAtMostMaxRate
        };


        #region CreateNew

        /// <summary>
        /// The rate defaults to MaxRate, so CylinderVolume must be assigned first. An unknown
        /// cylinder gives 0, which is out of range.
        /// </summary>
        public static DosinoEjectToStopData CreateNew(Configuration.Dictionary.Configuration.Instruments config, string serial)
        {
            // The object initializer assigns Port and then CylinderVolume, so MaxRate is already
            // derived when the rate default is read from it.
            var data = new DosinoEjectToStopData
            {
                Port = 1,
                CylinderVolume = GetDosinoCylinderVolume(config, serial)
            };

            // default max speed
            data.Rate = data.MaxRate;
            // Rate now equals MaxRate, for example 33.3 for a 10 ml cylinder. With an unknown
            // cylinder, MaxRate and mRate are both 0, so the Rate setter returns early and raises
            // no notification.
            return data;
        }
        /// <summary>
        /// A parameter that is missing or does not parse keeps its default. A duplicated parameter
        /// name throws in SingleOrDefault.
        /// </summary>
        public static DosinoEjectToStopData CreateNew(TimeProgramEntry entry, Configuration.Dictionary.Configuration.Instruments config, string serialNumber)
        {
            // Defaults are built first so that each parameter below only replaces a value when it
            // parses.
            var criteria = CreateNew(config, serialNumber);

            var port = entry.Parameters.SingleOrDefault(p => p.Name.Equals("Port"));
            int parsedPort;
            // A missing parameter gives a null value through port?.Value, and int.TryParse then
            // returns false, so the default of 1 stays.
            if (int.TryParse(port?.Value, out parsedPort))
            {
                criteria.Port = parsedPort;
            }

            var rate = entry.Parameters.SingleOrDefault(p => p.Name.Equals("Rate"));
            float parsedRate;
            // NumberStyles.Float accepts a sign, a decimal point and an exponent but no thousands
            // separator. A parsed value is stored even when it is out of range; the indexer
            // reports that later.
            if (float.TryParse(rate?.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out parsedRate))
            {
                criteria.Rate = parsedRate;
            }
            return criteria;
        }
        /// <summary>
        /// Sets the time to -1 and writes only into existing parameters, with the rate rounded to
        /// two decimals.
        /// </summary>
        public void UpdateTimeProgramEntry(TimeProgramEntry entry)
        {
            entry.Time = -1f;

            var port = entry.Parameters.SingleOrDefault(p => p.Name.Equals("Port"));
            if (port != null)
                port.Value = Port.ToString(CultureInfo.InvariantCulture);

            var rate = entry.Parameters.SingleOrDefault(p => p.Name.Equals("Rate"));
            // F2 rounds the value, so 33.333 is stored as "33.33" and reads back slightly
            // different after a reload.
            if (rate != null)
                rate.Value = Rate.ToString("F2", CultureInfo.InvariantCulture);
        }
        #endregion

        /// <summary>
        /// Uses the first device whose serial matches, and returns 0 when there is none or its
        /// volume is not an integer.
        /// </summary>
        private static int GetDosinoCylinderVolume(Configuration.Dictionary.Configuration.Instruments config, string serial)
        {
            var result = 0;
            var instrumentFound = false;

            foreach (var instrument in config.Items)
            {
                // The serial is matched with string ==, which is ordinal and case-sensitive.
                foreach (var device in instrument.MSBDevices.Where(msbDevices => msbDevices.Serial == serial))
                {
                    // The result of TryParse is ignored. A non-integer volume leaves result at 0,
                    // and the search still stops at this device.
                    int.TryParse(device.Volume, out result);
                    instrumentFound = true;
                    break;
                }
                if (instrumentFound)
                {
                    break;
                }
            }
            return result;
        }

        private int mCylinderVolume;
        public int CylinderVolume
        {
            get
            {
                return mCylinderVolume;
            }
            // Any size outside the table keeps the previous MaxRate.
            set
            {
                // The field is stored before the switch, so the getter returns the assigned size
                // even when it is not in the table.
                mCylinderVolume = value;
                switch (mCylinderVolume)
                {
                    case 2:
                        // Each entry is about the size divided by 0.3 min, for example 2 / 0.3 ≈
                        // 6.67 ml/min.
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

                    default:
                        break;
                }
            }
        }
        public float MaxRate { get; private set; }

        #region PortSelection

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

        private int mPort;
        public int Port
        {
            get
            {
                return mPort;
            }
            set
            {
                Debug.GetInstance().LogFormat(1, "old: {0}, new: {1}", mPort, value);
                // Assigning the current port is still logged but raises no PropertyChanged.
                if (value == mPort)
                {
                    return;
                }

                mPort = value;
                RaisePropertyChanged("Port");
            }
        }

        #endregion

        #region Rate

        private float mRate;
        public float Rate
        {
            get
            {
                return mRate;
            }
            set
            {
                Debug.GetInstance().LogFormat(1, "old: {0}, new: {1}", mRate, value);
                // Changes smaller than 0.00001 are dropped without notification.
                if (Math.Abs(value - mRate) < 0.00001)
                {
                    return;
                }

                mRate = value;
                RaisePropertyChanged("Rate");
            }
        }

        private static bool IsAtLeastMinRate(DosinoEjectToStopData data)
        {
            return data.Rate >= 0.01f;
        }
        private static bool IsAtMostMaxRate(DosinoEjectToStopData data)
        {
            return data.Rate <= data.MaxRate;
        }
        private static string ValidateRate(DosinoEjectToStopData dosino)
        {
            // MaxRate.ToString() uses the current culture, so a 10 ml cylinder gives "Range: 0.01
            // – 33.3" only where the decimal separator is a point.
            return CheckRate.All(f => f(dosino)) ? string.Empty :
                "Range: 0.01 – " + dosino.MaxRate.ToString();
        }

        #endregion

        /// <summary>
        /// Only Rate has a range check.
        /// </summary>
        public string this[string propertyName]
        {
            get
            {
                // This logs every validation lookup, including lookups for properties that have no
                // check.
                Debug.GetInstance().LogFormat(1, "{0}", propertyName);
                switch (propertyName)
                {
                    case "Rate":
                        return ValidateRate(this);

                    default:
                        return string.Empty;
                }
            }
        }

        /// <summary>
        /// Reports no object-level error; errors come only per property through the indexer.
        /// </summary>
        public string Error => string.Empty;

    }
}
