/*
 * Dosing parameters for a Dosino, which add separate dosing and filling rates to the inherited
 * fields. Both rates start at the cylinder's MaxRate and are validated like the inherited Rate,
 * between 0.01 and MaxRate. The IDataErrorInfo indexer checks DosingRate, FillingRate and Volume.
 * The inherited Rate and every other name give an empty string, meaning no error.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Velvivel.IC.RCNet.Helper;

namespace Velvivel.IC.RCNet.DosinoSettings
{
    class DosinoDosingData : DosinoDataBase , IDataErrorInfo
    {
        float mDosingRate;

        /// <summary>
        /// CylinderVolume must be set before the rates are copied from MaxRate; with a 5 cylinder,
        /// both rates start at 16.67.
        /// </summary>
        public static DosinoDosingData CreateNew(Method.Instruments.MSBDevices.Dosino dosino)
        {
            var dosingData = new DosinoDosingData
            {
                Port = 1,
                Volume = 1.0f,
                CylinderVolume = dosino.Volume,
                VolumeSelection = 1,
            };
            dosingData.DosingRate = dosingData.MaxRate;
            dosingData.FillingRate = dosingData.MaxRate;
            return dosingData;
        }

        public float DosingRate
        {
            get { return mDosingRate; }
            set
            {
                Debug.LogFormat(1, "old: {0}, new: {1}", mDosingRate, value);
                // A change below 0.00001 is ignored and raises no event.
                if (Math.Abs(value - mDosingRate) < 0.00001)
                    return;
                mDosingRate = value;
                RaisePropertyChanged("DosingRate");
            }
        }

        static bool IsAtLeastMinDosingRate(DosinoDosingData data)
        {
            return data.DosingRate >= 0.01f;
        }

        static bool IsAtMostMaxDosingRate(DosinoDosingData data)
        {
            return data.DosingRate <= data.MaxRate;
        }

        static readonly Predicate<DosinoDosingData>[] CheckDosingRate =
        {
            IsAtLeastMinDosingRate, IsAtMostMaxDosingRate
        };

        /// <summary>
        /// For example, a 2 cylinder gives MaxRate 6.67, and a DosingRate of 0.005 fails the
        /// minimum check, so the result is the range text with 6.67 as its upper bound.
        /// </summary>
        static string ValidateDosingRate(DosinoDosingData dosino)
        {
            return CheckDosingRate.All(f => f.Invoke(dosino))
                ? string.Empty
                : string.Format("Range: 0.01 – {0}", dosino.MaxRate);
        }

        float mFillingRate;

        /// <summary>
        /// Follows the same tolerance and validation pattern as DosingRate but is stored
        /// separately.
        /// </summary>
        public float FillingRate
        {
            get { return mFillingRate; }
            set
            {
                Debug.LogFormat(1, "old: {0}, new: {1}", mFillingRate, value);
                if (Math.Abs(value - mFillingRate) < 0.00001)
                    return;
                mFillingRate = value;
                RaisePropertyChanged("FillingRate");
            }
        }

        static bool IsAtLeastMinFillingRate(DosinoDosingData data)
        {
            return data.FillingRate >= 0.01f;
        }

        static bool IsAtMostMaxFillingRate(DosinoDosingData data)
        {
            return data.FillingRate <= data.MaxRate;
        }

        static readonly Predicate<DosinoDosingData>[] CheckFillingRate =
        {
            IsAtLeastMinFillingRate, IsAtMostMaxFillingRate
        };

        static string ValidateFillingRate(DosinoDosingData data)
        {
            return CheckFillingRate.All(f => f.Invoke(data)) ?
                string.Empty :
                string.Format("Range: 0.01 – {0}", data.MaxRate);
        }

        /// <summary>
        /// Logs each call and returns the error text for the named property, which is empty when
        /// the value is valid.
        /// </summary>
        public string this[string propertyName]
        {
            get
            {
                Debug.LogFormat(1, "{0}", propertyName);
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
        /// Always empty, because errors are reported only per property.
        /// </summary>
        public string Error
        {
            get { return string.Empty; }
        }
    }
}
