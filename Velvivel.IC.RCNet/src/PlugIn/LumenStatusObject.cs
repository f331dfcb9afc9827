/*
 * Carries a detector status snapshot (lamp availability and state, measure mode, lamp life, last
 * on-demand spectrum) and a collection of per-channel objects that notify on change.
 * LumenStatusObject is a plain field bag. LumenChannelDataObject raises a property-changed
 * notification through its base only when a setter receives a value different from the stored one,
 * so bound views refresh only on real changes.
 */
using System.Collections.ObjectModel;
using System;
using Velvivel.IC.Lumen;
using Velvivel.IC.Lumen.Data;
using Velvivel.IC.Lumen.Status;

namespace Velvivel.IC.RCNet.PlugIn
{
    public class LumenStatusObject
    {
        public bool UVLampIsAvailable;
        public bool VISLampIsAvailable;
        public LampState UVLampState;
        public LampState VISLampState;
        public MeasureMode MeasureMode;
        public float IntensityLevel;
        public float IntegrationDuration;
        public float UVLampLife;
        public float VISLampLife;
        public bool IsAutoAdjusting;
        public Spectrum LastOnDemandSpectrum;
        public int SelectedDetectorChannel;
        public ObservableCollection<LumenChannelDataObject> Channels;

        /// <summary>
        /// This is a shallow copy, so the clone and the original share the same Channels collection
        /// instance. Adding, removing or editing channels through either object is seen by both.
        /// </summary>
        public virtual LumenStatusObject Clone() => (LumenStatusObject)MemberwiseClone();

    }

    /// <summary>
    /// Each setter compares first and returns early on an equal value, so repeated polling with
    /// unchanged data raises no notifications.
    /// </summary>
    public class LumenChannelDataObject : NotifyPropertyChangedBase
    {
        private string channelName;
        private int channelNumber;
        private int channelWavelength;
        private int channelBandwidth;
        private bool channelIsDefined;
        private double channelValue;

        public double ChannelValue
        {
            get => channelValue;
            set
            {
                // double.Epsilon is the smallest positive double, so only an exactly equal value
                // is skipped; going from 1.0 to 1.0000000001 still notifies. NaN fails the
                // comparison, so assigning NaN notifies on every set.
                if (Math.Abs(value - channelValue) < double.Epsilon)
                    return;

                channelValue = value;
                RaisePropertyChanged(() => ChannelValue);
            }
        }

        public string ChannelName
        {
            get => channelName;
            set
            {
                if (value == channelName)
                {
                    return;
                }
                channelName = value;
                RaisePropertyChanged(() => ChannelName);
            }
        }

        public int ChannelNumber
        {
            get => channelNumber;
            set
            {
                if (value == channelNumber)
                {
                    return;
                }
                channelNumber = value;
                RaisePropertyChanged(() => ChannelNumber);
            }
        }

        public int ChannelWavelength
        {
            get => channelWavelength;
            set
            {
                if (value == channelWavelength)
                {
                    return;
                }
                channelWavelength = value;
                RaisePropertyChanged(() => ChannelWavelength);
            }
        }

        public int ChannelBandwidth
        {
            get => channelBandwidth;
            set
            {
                if (value == channelBandwidth)
                {
                    return;
                }
                channelBandwidth = value;
                RaisePropertyChanged(() => ChannelBandwidth);
            }
        }

        public bool ChannelIsDefined
        {
            get => channelIsDefined;
            set
            {
                if (value == channelIsDefined)
                {
                    return;
                }
                channelIsDefined = value;
                RaisePropertyChanged(() => ChannelIsDefined);
            }
        }
    }
}
