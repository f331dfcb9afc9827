/*
 * Holds the runtime status of a detector module: lamp states, lamp life, availability flags,
 * measure mode, selected channel and a collection of per-channel data. Each setter raises
 * PropertyChanged through the base class only when the new value differs from the stored one.
 * Clone returns a shallow copy, so the copy shares the same channel collection object.
 */
using System;
using System.Collections.ObjectModel;
using Velvivel.IC.Lumen.Status;

namespace Velvivel.IC.RCNet.PlugIn
{
    public class RunTimeLumenModuleStatusHelper : NotifyPropertyChangedBase
    {
        private LampState uVLampState;
        private LampState vISLampState;
        private MeasureMode measureMode;
        private ManualControlState manualControlState;
        private float uVLampLife;
        private float vISLampLife;
        private ObservableCollection<LumenChannelDataObject> channels;
        private int status;
        private int selectedDetectorChannel;
        private bool vISLampIsAvailable;
        private bool uVLampIsAvaliable;

        public bool VISLampIsAvailable
        {
            get { return vISLampIsAvailable; }
            set
            {
                if (value == vISLampIsAvailable) return;
                vISLampIsAvailable = value;
                RaisePropertyChanged(() => VISLampIsAvailable);
            }
        }

        public bool UVLampIsAvailable
        {
            // The field is spelled differently from the property, but the event carries
            // "UVLampIsAvailable", which is taken from the lambda.
            get { return uVLampIsAvaliable; }
            set
            {
                if (value == uVLampIsAvaliable) return;
                uVLampIsAvaliable = value;
                RaisePropertyChanged(() => UVLampIsAvailable);
            }
        }


        public LampState UVLampState
        {
            get { return uVLampState; }
            set
            {
                if (value == uVLampState) return;
                uVLampState = value;
                RaisePropertyChanged(() => UVLampState);
            }
        }

        public float UVLampLife
        {
            get { return uVLampLife; }
            set
            {
                // Float == compares exact values, so 80.5 then 80.5 is skipped. NaN never equals
                // itself, so writing NaN raises an event every time.
                if (value == uVLampLife) return;
                uVLampLife = value;
                RaisePropertyChanged(() => UVLampLife);
            }
        }

        public float VISLampLife
        {
            get { return vISLampLife; }
            set
            {
                if (value == vISLampLife) return;
                vISLampLife = value;
                RaisePropertyChanged(() => VISLampLife);
            }
        }

        public ManualControlState ManualControlState
        {
            get { return manualControlState; }
            set
            {
                if (manualControlState == value) return;
                manualControlState = value;
                RaisePropertyChanged(() => ManualControlState);
            }
        }

        /// <summary>
        /// Gets or sets the selected detector channel.
        /// </summary>
        public int SelectedDetectorChannel
        {
            get { return selectedDetectorChannel; }
            set
            {
                // Only a different channel number raises an event; the value is not checked
                // against the number of entries in Channels.
                if (selectedDetectorChannel == value) return;
                selectedDetectorChannel = value;
                RaisePropertyChanged(() => SelectedDetectorChannel);
            }
        }

        public LampState VISLampState
        {
            get { return vISLampState; }
            set
            {
                if (value == vISLampState) return;
                vISLampState = value;
                RaisePropertyChanged(() => VISLampState);
            }
        }

        public int Status
        {
            get { return status; }
            set
            {
                // The int difference is nonzero only when the values differ, so this is an
                // equality check.
                if (Math.Abs(value - status) < double.Epsilon) return;
                status = value;
                RaisePropertyChanged(() => Status);
            }
        }

        public MeasureMode MeasureMode
        {
            get { return measureMode; }
            set
            {
                if (value == measureMode) return;
                measureMode = value;
                RaisePropertyChanged(() => MeasureMode);
            }
        }

        public ObservableCollection<LumenChannelDataObject> Channels
        {
            get { return channels; }
            set
            {
                // This compares references, so assigning a different collection raises an event
                // even if its items match. Adding or removing items in the current collection
                // raises no PropertyChanged here; only the collection's own notifications report
                // those changes.
                if (value == channels) return;
                channels = value;
                RaisePropertyChanged(() => Channels);
            }
        }

        public virtual RunTimeLumenModuleStatusHelper Clone()
        {
            // The clone shares the same Channels collection object, so changes to its items show
            // up in both this instance and the clone.
            return (RunTimeLumenModuleStatusHelper)MemberwiseClone();
        }
    }
}
