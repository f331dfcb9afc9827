/*
 * Shared base for the Dosino aspirate, dosing and fill data. The Port, VolumeSelection, Rate and
 * Volume setters log the old and new value, ignore writes that change nothing, and otherwise raise
 * PropertyChanged. Setting CylinderVolume derives MaxRate, which the rate validator uses as its
 * upper bound. Each validator runs a predicate array and returns an empty string on success or a
 * range message on failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Velvivel.IC.RCNet.Helper;

namespace Velvivel.IC.RCNet.DosinoSettings
{
    class DosinoDataBase : Method.PropertyBindingBase
    {
        int cylinderVolume;
        public int CylinderVolume
        {
            get { return cylinderVolume; }
            set
            {
                cylinderVolume = value;
                // Maps the five supported cylinder sizes to a maximum rate. Any other value leaves
                // MaxRate unchanged, and on a new object that value is 0.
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
                        MaxRate = 166.0f;
                        break;
                }
            }
        }

        public float MaxRate {get;private set; }

        /// <summary>
        /// Returns a new map from display text to port numbers 1 to 4 on each call.
        /// </summary>
        public Dictionary<string,int> PortSelection()
        {
            return new Dictionary<string, int>()
                {
                    { "Port 1", 1 },
                    { "Port 2", 2 },
                    { "Port 3", 3 },
                    { "Port 4", 4 },
                };
        }

        int port;
        /// <summary>
        /// Setting Port to 1 on a new object raises PropertyChanged, because the field starts at 0.
        /// </summary>
        public int Port
        {
            get { return port; }
            set
            {
                Debug.Log(1, string.Format("old: {0}, new: {1}",port,value));
                if (value == port)
                    return;
                port = value;
                RaisePropertyChanged("Port");
            }
        }

        int volumeSelection;
        public int VolumeSelection
        {
            get { return volumeSelection; }
            set
            {
                Debug.Log(1, string.Format("old: {0}, new: {1}", volumeSelection, value));
                if (value == volumeSelection)
                    return;
                volumeSelection = value;
                RaisePropertyChanged("VolumeSelection");
            }
        }

        float rate;
        public float Rate
        {
            get { return rate; }
            set
            {
                Debug.Log(1, string.Format("old: {0}, new: {1}", rate, value));
                // A float write within 0.00001 of the current rate counts as unchanged and raises
                // no event.
                if (Math.Abs(value - rate) < 0.00001)
                    return;
                rate = value;
                RaisePropertyChanged("Rate");
            }
        }

        static bool IsAtLeastMinRate(DosinoDataBase data)
        {
            return data.Rate >= 0.01f;
        }

        static bool IsAtMostMaxRate(DosinoDataBase data)
        {
            return data.Rate <= data.MaxRate;
        }

        static readonly Predicate<DosinoDataBase>[] CheckRate =
        {
            IsAtLeastMinRate, IsAtMostMaxRate
        };

        /// <summary>
        /// For example, CylinderVolume 20 gives MaxRate 66.6; a Rate of 70 then fails
        /// IsAtMostMaxRate, so the result is the range text with 66.6 as its upper bound.
        /// </summary>
        internal static string ValidateRate(DosinoDataBase data)
        {
            return CheckRate.All(f => f.Invoke(data))
                ? string.Empty
                : string.Format("Range: 0.01 – {0}", data.MaxRate);
        }

        float mVolume;
        public float Volume
        {
            get { return mVolume; }
            set
            {
                Debug.Log(1, string.Format("old: {0}, new: {1}", mVolume, value));
                // Volume uses a tighter tolerance, 0.000001, than the rate setters do.
                if (Math.Abs(value - mVolume) < 0.000001)
                    return;
                mVolume = value;
                RaisePropertyChanged("Volume");
            }
        }

        static bool IsAtLeastMinVolume(DosinoDataBase data)
        {
            return data.Volume >= 0.0;
        }

        static bool IsAtMostMaxVolume(DosinoDataBase data)
        {
            return data.Volume <= 99999.9;
        }

        static readonly Predicate<DosinoDataBase>[] CheckVolume =
        {
            IsAtLeastMinVolume, IsAtMostMaxVolume
        };

        /// <summary>
        /// Accepts 0 to 99999.9 inclusive. The message has no placeholders, so string.Format
        /// returns it as written.
        /// </summary>
        internal static string ValidateVolume(DosinoDataBase data)
        {
            return CheckVolume.All(f => f.Invoke(data))
                ? string.Empty
                : string.Format("Range: 0.0000 – 99999.9000");
        }
    }
}
