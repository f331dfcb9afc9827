/*
 * Holds the eluent preparation unit's runtime readings as observable properties for binding. Every
 * setter compares the incoming value with the stored one and returns before assigning when nothing
 * changed, so RaisePropertyChanged fires once per real change and never for a repeated write.
 * Integers, strings and enums use exact equality, while the two volumes use a small tolerance. The
 * setters accept any value in any order, and nothing here checks ranges or the sequence of states.
 */
using System;
using Velvivel.IC.RCNet.PlugIn;

namespace Velvivel.IC.RCNet.PlugIn
{
    /// <summary>
    /// Observable eluent preparation status with the same early-return-on-equal pattern as the MSB
    /// helper.
    /// </summary>
    public class RunTimeEluentPMStatusHelper : NotifyPropertyChangedBase
    {
        /// <summary>
        /// With no explicit values the members number 0 to 3, so a new instance reports
        /// CancelDetermination until MonitoringAction is first set to something else.
        /// </summary>
        public enum EluentPMMonitoringAction
        {
            CancelDetermination,
            DisplayMessage,
            FinishDetermination,
            RecordMessage
        }
        /// <summary>
        /// EluentPMStatusObject uses this enum through a static import, so reordering or renaming
        /// members changes both types.
        /// </summary>
        public enum EluentPMState
        {
            /// <summary>
            /// Error is member 0 and therefore the default of the state field. A new instance
            /// reports Error, and assigning Error to it raises no notification because the value is
            /// unchanged.
            /// </summary>
            Error,
            ExecutingEmptyMode,
            ExecutingFullMode,
            ExecutingWatchMode,
            ExecutingWaitingTime,
            Idle,
            Ejecting,
            AspirateEluent,
            Wait2Sec,
            AspiratingFirstWater,
            Wait5Sec,
            AspirateConcentrate,
            Wait5SecMixingConcentrate,
            AspiratingMainWater,
            Wait5SecMixingEluent,
            DoseEluent,
            EndProductionStep,
            WaitTimeStarted,
            Waiting,
            ProductionIdle
        }

        /// <summary>
        /// Starts as null. Assigning null again is a no-op, while the first non-null name stores it
        /// and raises DosingDevice.
        /// </summary>
        private string dosingDevice;
        private double eluentVolume;
        private double ejectedVolume;
        private EluentPMMonitoringAction monitoringAction;
        /// <summary>
        /// Port, sensor status and production mode are stored without a range check, so a negative
        /// port or an unknown sensor code is stored and announced like any other number.
        /// </summary>
        private int port;
        private int sensorStatus;
        private EluentPMState state;
        private int productionMode;

        public string DosingDevice
        {
            get => dosingDevice;
            set
            {
                if (value == dosingDevice)
                {
                    return;
                }
                dosingDevice = value;
                RaisePropertyChanged(() => DosingDevice);
            }
        }

        public double EluentVolume
        {
            get => eluentVolume;
            set
            {
                // Volume changes below about 1e-5 are ignored to avoid redundant notifications.
                // Writing 10.000005 over 10.0 keeps 10.0.
                if (Math.Abs(value - eluentVolume) < 0.00001f)
                {
                    return;
                }
                eluentVolume = value;
                RaisePropertyChanged(() => EluentVolume);
            }
        }

        public double EjectedVolume
        {
            get => ejectedVolume;
            set
            {
                // Same tolerance as EluentVolume. An ejected volume that creeps up in steps
                // smaller than 1e-5 per write never updates.
                if (Math.Abs(value - ejectedVolume) < 0.00001f)
                {
                    return;
                }
                ejectedVolume = value;
                RaisePropertyChanged(() => EjectedVolume);
            }
        }

        public EluentPMMonitoringAction MonitoringAction
        {
            get => monitoringAction;
            set
            {
                if (value == monitoringAction)
                {
                    return;
                }
                monitoringAction = value;
                RaisePropertyChanged(() => MonitoringAction);
            }
        }

        public int Port
        {
            get => port;
            set
            {
                if (value == port)
                {
                    return;
                }
                port = value;
                RaisePropertyChanged(() => Port);
            }
        }

        public int SensorStatus
        {
            get => sensorStatus;
            set
            {
                if (value == sensorStatus)
                {
                    return;
                }
                sensorStatus = value;
                RaisePropertyChanged(() => SensorStatus);
            }
        }

        /// <summary>
        /// Any value is stored, including a number cast to the enum that names no member. No order
        /// between states is enforced, so Idle can follow DoseEluent directly.
        /// </summary>
        public EluentPMState State
        {
            get => state;
            set
            {
                if (value == state)
                {
                    return;
                }
                state = value;
                RaisePropertyChanged(() => State);
            }
        }

        /// <summary>
        /// Stored as a plain int with exact comparison, so writing the same mode again on every
        /// poll keeps listeners quiet.
        /// </summary>
        public int ProductionMode
        {
            get => productionMode;
            set
            {
                if (value == productionMode)
                {
                    return;
                }
                productionMode = value;
                RaisePropertyChanged(() => ProductionMode);
            }
        }

        /// <summary>
        /// Shallow copy, as in the other status types. The enums and numbers are copied by value.
        /// </summary>
        public virtual RunTimeEluentPMStatusHelper Clone() => (RunTimeEluentPMStatusHelper)MemberwiseClone();
    }
}
