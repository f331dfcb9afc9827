/*
 * Holds the settings of one dosing step and converts them to and from the named string parameters
 * of a TimeProgramEntry. CreateNew starts from fixed defaults plus a cylinder volume looked up by
 * serial in the instrument configuration, then overwrites each default that the entry supplies in
 * parseable form. The cylinder volume sets MaxRate, and both rate checks compare against it.
 * UpdateTimeProgramEntry writes the current values back in invariant culture. The IDataErrorInfo
 * indexer reports range errors for three properties, and GetSummary builds display text straight
 * from the entry's stored strings.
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
    public class DosinoDosingData : PropertyBindingBase, IDataErrorInfo
    {
        /// <summary>
        /// The rate is valid only when every predicate in this array passes. ValidateDosingRate
        /// combines them with All, so one failing bound is enough to give the range message.
        /// </summary>
        private static readonly Predicate<DosinoDosingData>[] CheckDosingRate =
        {
            IsAtLeastMinDosingRate,
            IsAtMostMaxDosingRate
        };
        private static readonly Predicate<DosinoDosingData>[] CheckFillingRate =
        {
            IsAtLeastMinFillingRate,
            IsAtMostMaxFillingRate
        };
        /// <summary>
        /// Volume bounds do not depend on the cylinder, unlike the two rate checks, which read
        /// MaxRate.
        /// </summary>
        private static readonly Predicate<DosinoDosingData>[] CheckVolume =
        {
            IsAtLeastMinVolume,
            IsAtMostMaxVolume
        };


        #region CreateNew

        /// <summary>
        /// Every setting starts at 1, so a new step targets Port 1 with "Manual volume".
        /// CylinderVolume is looked up here, which also sets MaxRate.
        /// </summary>
        public static DosinoDosingData CreateNew(Configuration.Dictionary.Configuration.Instruments config, string serial)
        {
            return new DosinoDosingData
            {
                Port = 1,
                DosingRate = 1,
                FillingRate = 1,
                Volume = 1,
                VolumeSelection = 1,
                CylinderVolume = GetDosinoCylinderVolume(config, serial)
            };
        }
        /// <summary>
        /// Each parameter is parsed on its own. A missing or unparseable parameter keeps the
        /// default from the overload above, so a partly filled entry still gives a complete object.
        /// </summary>
        public static DosinoDosingData CreateNew(TimeProgramEntry entry, Configuration.Dictionary.Configuration.Instruments config, string serialNumber)
        {
            var criteria = CreateNew(config, serialNumber);
           
            // SingleOrDefault returns null when no parameter has this name, and then TryParse
            // fails on the null value. It throws if two parameters share the name.
            var vol = entry.Parameters.SingleOrDefault(p => p.Name.Equals("Volume"));
            float volume;
            // Invariant culture means "2.5" parses the same on every machine. The float result is
            // widened into the double Volume, so "0.1" is stored as about 0.100000001490116 rather
            // than exactly 0.1.
            if (float.TryParse(vol?.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out volume))
            {
                criteria.Volume = volume;
            }

            var port = entry.Parameters.SingleOrDefault(p => p.Name.Equals("Port"));
            int parsedPort;
            // Unlike the float parameters, Port and VolumeSelection are parsed with the current
            // culture's integer rules.
            if (int.TryParse(port?.Value, out parsedPort))
            {
                criteria.Port = parsedPort;
            }

            var dosingRate = entry.Parameters.SingleOrDefault(p => p.Name.Equals("DosingRate"));
            float parsedDosingRate;
            if (float.TryParse(dosingRate?.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out parsedDosingRate))
            {
                criteria.DosingRate = parsedDosingRate;
            }

            var fillingRate = entry.Parameters.SingleOrDefault(p => p.Name.Equals("FillingRate"));
            float parsedFillingRate;
            if (float.TryParse(fillingRate?.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out parsedFillingRate))
            {
                criteria.FillingRate = parsedFillingRate;
            }

            var volSelection = entry.Parameters.SingleOrDefault(p => p.Name.Equals("VolumeSelection"));
            int selection;
            if (int.TryParse(volSelection?.Value, out selection))
            {
                criteria.VolumeSelection = selection;
            }

            return criteria;
        }
        /// <summary>
        /// Writes into existing parameters only; a parameter missing from the entry is not created.
        /// The strings produced here are the ones CreateNew(entry, ...) parses back.
        /// </summary>
        public void UpdateTimeProgramEntry(TimeProgramEntry entry)
        {
            // Time is overwritten on every update, whatever the entry held before.
            entry.Time = -1f;

            var volume = entry.Parameters.SingleOrDefault(p => p.Name.Equals("Volume"));
            if (volume != null)
                volume.Value = Volume.ToString("F4", CultureInfo.InvariantCulture);

            var port = entry.Parameters.SingleOrDefault(p => p.Name.Equals("Port"));
            if (port != null)
                port.Value = Port.ToString(CultureInfo.InvariantCulture);

            var dosRate = entry.Parameters.SingleOrDefault(p => p.Name.Equals("DosingRate"));
            if (dosRate != null)
                dosRate.Value = DosingRate.ToString("F2", CultureInfo.InvariantCulture);

            var fillRate = entry.Parameters.SingleOrDefault(p => p.Name.Equals("FillingRate"));
            if (fillRate != null)
                fillRate.Value = FillingRate.ToString("F2", CultureInfo.InvariantCulture);

            var volumeSelection = entry.Parameters.SingleOrDefault(p => p.Name.Equals("VolumeSelection"));
            if (volumeSelection != null)
                volumeSelection.Value = VolumeSelection.ToString(CultureInfo.InvariantCulture);
        }
       
        #endregion

        #region GetSummary

        /// <summary>
        /// Reads the stored strings as they are, without parsing or reformatting. A summary
        /// therefore shows exactly what the entry holds, for example "1.2500" for Volume.
        /// </summary>
        public static string GetSummary(TimeProgramEntry entry)
        {
            var volume = "";
            var volEntry = entry.Parameters.SingleOrDefault(p => p.Name.Equals("Volume"));
            if (volEntry != null)
            {
                volume = volEntry.Value;
            }

            var port = "";
            var portEntry = entry.Parameters.SingleOrDefault(p => p.Name.Equals("Port"));
            if (portEntry != null)
            {
                port = portEntry.Value;
            }

            var dosingRate = "";
            var dosRateEntry = entry.Parameters.SingleOrDefault(p => p.Name.Equals("DosingRate"));
            if (dosRateEntry != null)
            {
                dosingRate = dosRateEntry.Value;
            }

            var fillingRate = "";
            var fillRateEntry = entry.Parameters.SingleOrDefault(p => p.Name.Equals("FillingRate"));
            if (fillRateEntry != null)
            {
                fillingRate = fillRateEntry.Value;
            }

            var summary = "";
            var volSelEntry = entry.Parameters.SingleOrDefault(p => p.Name.Equals("VolumeSelection"));
            if (volSelEntry != null)
            {
                string volSelText;
                // Only "1" and "2" produce text. Any other VolumeSelection value, or a missing
                // VolumeSelection parameter, returns an empty summary even when the other
                // parameters are present.
                switch (volSelEntry.Value)
                {
                        case "1":
                            volSelText = "Manual volume";
                            // With Port "2", Volume "1.0000" and both rates "0.50", this yields
                            // "Port =  Port 2, Volume input = Manual volume, Volume = 1.0000
                            // (...)" and so on, with the ReportUnit text in the brackets.
                            summary = "Port =  " + "Port " + port +
                            ", Volume input = " + volSelText +
                            ", Volume = " + volume + " (" + ReportUnit.ml + ")" +
                            ", Dosing Rate = " + dosingRate + " (" + ReportUnit.mlPerMin + ")" +
                            ", Filling Rate = " + fillingRate + " (" + ReportUnit.mlPerMin + ")";
                            break;
                        case "2":
                            // Injection volume leaves the Volume part out of the summary, although
                            // the Volume parameter was read above.
                            volSelText = "Injection volume";
                            summary = "Port =  " + "Port " + port +
                            ", Volume input = " + volSelText +
                            ", Dosing Rate = " + dosingRate + " (" + ReportUnit.mlPerMin + ")" +
                            ", Filling Rate = " + fillingRate + " (" + ReportUnit.mlPerMin + ")";
                            break;
                }
                
            }
            return summary;
        }
        
        #endregion

        /// <summary>
        /// Searches instruments in order and takes the first MSB device whose Serial matches.
        /// Returns 0 when no device matches.
        /// </summary>
        private static int GetDosinoCylinderVolume(Configuration.Dictionary.Configuration.Instruments config, string serial)
        {
            var result = 0;
            var instrumentFound = false;

            foreach (var instrument in config.Items)
            {
                foreach (var device in instrument.MSBDevices.Where(msbDevices => msbDevices.Serial == serial))
                {
                    // When Volume is not an integer, TryParse sets result to 0. The device still
                    // counts as found, so the search stops and 0 is returned.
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
        /// <summary>
        /// Setting CylinderVolume is how MaxRate gets its value, so both rate upper-bound checks
        /// depend on it being assigned first.
        /// </summary>
        public int CylinderVolume
        {
            get
            {
                return mCylinderVolume;
            }
            set
            {
                mCylinderVolume = value;
                // For example, a CylinderVolume of 10 gives a MaxRate of 33.3, so a DosingRate of
                // 40 fails validation. Any value not listed, including 0 from a failed lookup,
                // leaves MaxRate as it was, which is 0 on a new instance.
                switch (mCylinderVolume)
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

                    default:
                        break;                     
                }
            }
        }
        public float MaxRate { get; private set; }

        /// <summary>
        /// A new dictionary is built on each call. The "Manual volume" and "Injection volume" keys
        /// match the text GetSummary uses for values 1 and 2.
        /// </summary>
        public Dictionary<string, int> VolumeSelectionList()
        {
            return new Dictionary<string, int>
            {
                { "Manual volume", 1 },
                { "Injection volume", 2 }
            };
        }
      
        /// <summary>
        /// Port options are the fixed values 1 to 4. The Port setter does not restrict itself to
        /// them.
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

        #region VolumeSelection

        private int mVolumeSelection;
        public int VolumeSelection
        {
            get
            {
                return mVolumeSelection;
            }
            set
            {
                // Logging happens before the equality test, so every assignment is logged,
                // including ones that change nothing.
                Debug.GetInstance().LogFormat(1, "old: {0}, new: {1}", mVolumeSelection, value);
                // Assigning the same value returns early and raises no PropertyChanged, so bound
                // views are not refreshed needlessly.
                if (value == mVolumeSelection)
                {
                    return;
                }

                mVolumeSelection = value;
                RaisePropertyChanged("VolumeSelection");
            }
        }

        #endregion

        #region Port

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
                if (value == mPort)
                {
                    return;
                }

                mPort = value;
                RaisePropertyChanged("Port");
            }
        }

        #endregion

        #region DosingRate

        private float mDosingRate;
        public float DosingRate
        {
            get
            {
                return mDosingRate;
            }
            set
            {
                Debug.GetInstance().LogFormat(1, "old: {0}, new: {1}", mDosingRate, value);
                // Floats are compared with a tolerance. A change smaller than 0.00001 is dropped
                // entirely, so the stored value and the notification both stay unchanged.
                if (Math.Abs(value - mDosingRate) < 0.00001)
                {
                    return;
                }
                mDosingRate = value;
                RaisePropertyChanged("DosingRate");
            }
        }

        private static bool IsAtLeastMinDosingRate(DosinoDosingData data)
        {
            // Both bounds are inclusive: 0.01 passes, and so does a rate exactly equal to MaxRate.
            return data.DosingRate >= 0.01f;
        }
        private static bool IsAtMostMaxDosingRate(DosinoDosingData data)
        {
            return data.DosingRate <= data.MaxRate;
        }

        private static string ValidateDosingRate(DosinoDosingData dosino)
        {
            // The message shows MaxRate formatted in the current culture. A machine using comma
            // decimals would show "Range: 0.01 – 33,3".
            return CheckDosingRate.All(f => f(dosino)) ? string.Empty :
                "Range: 0.01 – " + dosino.MaxRate.ToString();
        }

        #endregion

        #region FillingRate


        private float mFillingRate;
        public float FillingRate
        {
            get
            {
                return mFillingRate;
            }
            set
            {
                Debug.GetInstance().LogFormat(1, "old: {0}, new: {1}", mFillingRate, value);

                if (Math.Abs(value - mFillingRate) < 0.00001)
                {
                    return;
                }

                mFillingRate = value;
                RaisePropertyChanged("FillingRate");
            }
        }

        private static bool IsAtLeastMinFillingRate(DosinoDosingData data)
        {
            return data.FillingRate >= 0.01f;
        }
        private static bool IsAtMostMaxFillingRate(DosinoDosingData data)
        {
            return data.FillingRate <= data.MaxRate;
        }
        private static string ValidateFillingRate(DosinoDosingData data)
        {
            // Same bounds and message as the dosing rate, because both rates share the one MaxRate
            // from the cylinder.
            return CheckFillingRate.All(f => f(data)) ? string.Empty :
                "Range: 0.01 – " + data.MaxRate.ToString();
        }

        #endregion

        #region Volume

        private double mVolume;
        public double Volume
        {
            get
            {
                return mVolume;
            }
            set
            {
                Debug.GetInstance().LogFormat(1, "old: {0}, new: {1}", mVolume, value);

                // Volume uses a tighter tolerance of 0.000001 than the two rates, since it is a
                // double written with four decimals.
                if (Math.Abs(value - mVolume) < 0.000001)
                {
                    return;
                }

                mVolume = value;
                RaisePropertyChanged("Volume");
            }
        }

        private static bool IsAtLeastMinVolume(DosinoDosingData data)
        {
            // Zero is an accepted volume. The upper bound of 99999.9 is inclusive.
            return data.Volume >= 0d;
        }
        private static bool IsAtMostMaxVolume(DosinoDosingData data)
        {
            return data.Volume <= 99999.9;
        }
        private static string ValidateVolume(DosinoDosingData data)
        {
            // The message is fixed text, since the volume bounds never change.
            return CheckVolume.All(f => f(data)) ? string.Empty : "Range: 0.000 – 99999.9000";
        }

        #endregion

        /// <summary>
        /// IDataErrorInfo asks for an error per bound property, and an empty string means valid.
        /// Properties without a case, such as Port and VolumeSelection, always count as valid.
        /// </summary>
        public string this[string propertyName]
        {
            get
            {
                Debug.GetInstance().LogFormat(1, "{0}", propertyName);
                switch (propertyName)
                {

                    case "DosingRate":
                        return ValidateDosingRate(this);

                    case "FillingRate":
                        return ValidateFillingRate(this);

                    case "Volume":
                        return ValidateVolume(this);

                    default:
                        return string.Empty;
                }
            }
        }

        /// <summary>
        /// No object-level error is ever reported; all checks are per property through the indexer.
        /// </summary>
        public string Error => string.Empty;

    }
}
