/*
 * Mirrors the members of MSBStatusObject as properties that raise a property-changed notification
 * through NotifyPropertyChangedBase, so a view can bind to the dosing status. Each setter returns
 * early when the new value matches the stored one, and in that case neither the field nor any
 * listener is touched. Strings, integers and the control mode compare exactly, while the dosed
 * volume and dosing rate doubles use a fixed tolerance.
 */
using System;
using Velvivel.IC.RCNet.Generic.ManualControlUI.DataSource;
using Velvivel.IC.RCNet.PlugIn;
using DosinoDataSource = Velvivel.IC.RCNet.Generic.ManualControlUI.DataSource.DosinoDataSource;

namespace Velvivel.IC.RCNet.PlugIn
{
    public class RunTimeMSBStatusHelper : NotifyPropertyChangedBase
    {
        private string cylinderVolume;
        private double dosedVolume;
        private double dosingRate;
        private int dosinoStatus;
        private int dosinoDoseInGradientStatus;
        private int dosinoRegenerationStatus;
        private DosinoDataSource.ControlModeEnum dosinoControlMode;
        private string inputSignal;
        private string outputSignal;
        private string cockPosition;
        private int pistonPosition;
        private string serialNumber;
        private int index;


        public string CylinderVolume
        {
            get => cylinderVolume;
            set
            {
                // String == compares contents, and null equals null, so clearing an already-null
                // value raises nothing. Changing null to an empty string does notify.
                if (value == cylinderVolume)
                {
                    return;
                }
                cylinderVolume = value;
                RaisePropertyChanged(() => CylinderVolume);
            }
        }

        public double DosedVolume
        {
            get => dosedVolume;
            set
            {
                // 0.00001f is a float literal widened to double, about 1e-5. Because a skipped set
                // leaves the stored value unchanged, small steps add up. Starting from 1.0,
                // setting 1.000004 and then 1.000008 raises nothing, while 1.000012 differs by
                // 1.2e-5 from the stored 1.0 and notifies.
                if (Math.Abs(value - dosedVolume) < 0.00001f)
                {
                    return;
                }
                dosedVolume = value;
                RaisePropertyChanged(() => DosedVolume);
            }
        }

        public double DosingRate
        {
            get => dosingRate;
            set
            {
                // Uses the same tolerance and the same drift rule as DosedVolume: a rate within
                // about 1e-5 of the stored value is dropped, and the field is not updated.
                if (Math.Abs(value - dosingRate) < 0.00001f)
                {
                    return;
                }
                dosingRate = value;
                RaisePropertyChanged(() => DosingRate);
            }
        }

        public int DosinoStatus
        {
            get => dosinoStatus;
            set
            {
                // Status codes are compared as raw integers, so any different code raises a
                // notification.
                if (value == dosinoStatus)
                {
                    return;
                }
                dosinoStatus = value;
                RaisePropertyChanged(() => DosinoStatus);
            }
        }

        public int DosinoDoseInGradientStatus
        {
            get => dosinoDoseInGradientStatus;
            set
            {
                if (value == dosinoDoseInGradientStatus)
                {
                    return;
                }
                dosinoDoseInGradientStatus = value;
                RaisePropertyChanged(() => DosinoDoseInGradientStatus);
            }
        }

        public int DosinoRegenerationStatus
        {
            get => dosinoRegenerationStatus;
            set
            {
                if (value == dosinoRegenerationStatus)
                {
                    return;
                }
                dosinoRegenerationStatus = value;
                RaisePropertyChanged(() => DosinoRegenerationStatus);
            }
        }

        public DosinoDataSource.ControlModeEnum DosinoControlMode
        {
            get => dosinoControlMode;
            set
            {
                // Enum values compare by value, so reassigning the current mode is ignored like in
                // the other setters.
                if (value == dosinoControlMode)
                {
                    return;
                }
                dosinoControlMode = value;
                RaisePropertyChanged(() => DosinoControlMode);
            }
        }

        public string InputSignal
        {
            get => inputSignal;
            set
            {
                if (value == inputSignal)
                {
                    return;
                }
                inputSignal = value;
                RaisePropertyChanged(() => InputSignal);
            }
        }

        public string OutputSignal
        {
            get => outputSignal;
            set
            {
                if (value == outputSignal)
                {
                    return;
                }
                outputSignal = value;
                RaisePropertyChanged(() => OutputSignal);
            }
        }

        public string CockPosition
        {
            get => cockPosition;
            set
            {
                if (value == cockPosition)
                {
                    return;
                }
                cockPosition = value;
                RaisePropertyChanged(() => CockPosition);
            }
        }

        public int PistonPosition
        {
            get => pistonPosition;
            set
            {
                if (value == pistonPosition)
                {
                    return;
                }
                pistonPosition = value;
                RaisePropertyChanged(() => PistonPosition);
            }
        }

        public string SerialNumber
        {
            get => serialNumber;
            set
            {
                if (value == serialNumber)
                {
                    return;
                }
                serialNumber = value;
                RaisePropertyChanged(() => SerialNumber);
            }
        }

        public int Index
        {
            get => index;
            set
            {
                // Index changes notify like the other members, whereas MSBStatusObject keeps Index
                // as a plain field.
                if (value == index)
                {
                    return;
                }
                index = value;
                RaisePropertyChanged(() => Index);
            }
        }

        /// <summary>
        /// MemberwiseClone copies every field of this object, including fields declared in
        /// NotifyPropertyChangedBase, and calls no setter, so creating the clone raises no
        /// notifications.
        /// </summary>
        public virtual RunTimeMSBStatusHelper Clone() => (RunTimeMSBStatusHelper)MemberwiseClone();
    }
}
