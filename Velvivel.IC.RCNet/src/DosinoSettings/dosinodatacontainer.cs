/*
 * Groups the aspirate, dosing and fill data for one Dosino with two bindable values, the current
 * volume and a busy flag. Both setters raise PropertyChanged only on a real change, and
 * CurrentVolume treats a difference below 0.00001 as no change.
 */
using System;
using Velvivel.IC.Method;

namespace Velvivel.IC.RCNet.DosinoSettings
{
    class DosinoDataContainer : PropertyBindingBase
    {
        internal DosinoAspirateData AspirateData { get; set; }
        internal DosinoDosingData DosingData { get; set; }
        internal DosinoFillData FillData { get; set; }

        double mVolume;

        public double CurrentVolume
        {
            get { return mVolume; }
            set
            {
                if (Math.Abs(value - mVolume) < 0.00001)
                    return;
                mVolume = value;
                RaisePropertyChanged("CurrentVolume");
            }
        }

        bool mBusy;
        public bool Busy
        {
            get { return mBusy; }
            set
            {
                if (value == mBusy)
                    return;
                mBusy = value;
                RaisePropertyChanged("Busy");
            }
        }
    }
}
