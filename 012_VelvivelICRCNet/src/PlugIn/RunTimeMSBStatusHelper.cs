using System;
using Velvivel.IC.RCNet.Generic.ManualControlUI.DataSource;
using Velvivel.IC.RCNet.PlugIn;
using DosinoDataSource = Velvivel.IC.RCNet.Generic.ManualControlUI.DataSource.DosinoDataSource;

namespace Velvivel.IC.RCNet.PlugIn
{
    /// <summary>
    /// Observable per-unit status for the dashboard. Each setter returns early on an unchanged
    /// value, so change notifications fire only when the value really changes.
    /// </summary>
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
                // Strings compare by value, so the same text arriving again raises no
                // notification. Null is allowed and compares equal only to null.
                if (value == cylinderVolume)
                {
                    return;
                }
                cylinderVolume = value;
                RaisePropertyChanged(() => cylinderVolume);
            }
        }

        public double DosedVolume
        {
            get => dosedVolume;
            set
            {
                // The float literal widens to double, so changes under about 1e-5 are dropped. For
                // example, 2.000004 after 2.0 keeps 2.0 and raises nothing.
                if (Math.Abs(value - dosedVolume) < 0.00001f)
                {
                    return;
                }
                dosedVolume = value;
                RaisePropertyChanged(() => dosedVolume);
            }
        }

        public double DosingRate
        {
            get => dosingRate;
            set
            {
                // Same 1e-5 tolerance as DosedVolume. Small rate jitter does not reach the UI.
                if (Math.Abs(value - dosingRate) < 0.00001f)
                {
                    return;
                }
                dosingRate = value;
                RaisePropertyChanged(() => dosingRate);
            }
        }

        public int DosinoStatus
        {
            get => dosinoStatus;
            set
            {
                if (value == dosinoStatus)
                {
                    return;
                }
                dosinoStatus = value;
                RaisePropertyChanged(() => dosinoStatus);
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
                RaisePropertyChanged(() => dosinoDoseInGradientStatus);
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
                RaisePropertyChanged(() => dosinoRegenerationStatus);
            }
        }

        /// <summary>
        /// Compares enum values with ==, so setting the current mode again is a no-op.
        /// </summary>
        public DosinoDataSource.ControlModeEnum DosinoControlMode
        {
            get => dosinoControlMode;
            set
            {
                if (value == dosinoControlMode)
                {
                    return;
                }
                dosinoControlMode = value;
                RaisePropertyChanged(() => dosinoControlMode);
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
                RaisePropertyChanged(() => inputSignal);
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
                RaisePropertyChanged(() => outputSignal);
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
                RaisePropertyChanged(() => cockPosition);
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
                RaisePropertyChanged(() => pistonPosition);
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
                RaisePropertyChanged(() => serialNumber);
            }
        }

        public int Index
        {
            get => index;
            set
            {
                if (value == index)
                {
                    return;
                }
                index = value;
                RaisePropertyChanged(() => index);
            }
        }

        /// <summary>
        /// Shallow copy: every field is copied as it stands and reference fields are shared.
        /// Strings are immutable, so sharing them is harmless here.
        /// </summary>
        public virtual RunTimeMSBStatusHelper Clone() => (RunTimeMSBStatusHelper)MemberwiseClone();
    }
}
