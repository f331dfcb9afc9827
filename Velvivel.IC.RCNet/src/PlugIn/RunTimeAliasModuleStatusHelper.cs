/*
 * Holds one module's latest runtime status as properties that raise PropertyChanged. Every setter
 * compares the new value with its backing field, returns early if they are equal, stores the
 * value, and only then raises the event. The base class reads the property name from the lambda
 * and reuses one cached PropertyChangedEventArgs per name. Because the value is stored first, a
 * handler that reads the property during the event sees the new value. Clone returns a shallow
 * copy that can be kept as a snapshot while this instance keeps changing.
 */
using System;

namespace Velvivel.IC.RCNet.PlugIn
{
    public class RunTimeAliasModuleStatusHelper : NotifyPropertyChangedBase
    {
        private ManualControlState manualControlState;
        private string injectorPosition;
        private string rackPosition;
        private string needlePosition;
        private string syringePosition;
        private string rackLeftType;
        private string rackRightType;
        private int status;
        private CoolingOnOffState coolingIsOn;
        private CoolingOnOffState coolingState;
        private CompressorOnOffState compressorIsOn;
        private int coolingSetPoint;
        private bool coolingIsAvaliable;
        private bool washInProgress;
        private double coolingTemperature;



        public ManualControlState ManualControlState
        {
            get { return manualControlState; }
            set
            {
                // Writing the same value returns here without an event, so a caller that writes
                // every property on each update only raises events for values that actually
                // changed.
                if (manualControlState == value) return;
                manualControlState = value;
                RaisePropertyChanged(() => ManualControlState);
            }
        }

        public string RackRightType
        {
            get { return rackRightType; }
            set
            {
                // String == compares characters, not references, so a new string with the same
                // text raises nothing. Null to null is skipped, but null to an empty string raises
                // an event.
                if (value == rackRightType) return;
                rackRightType = value;
                RaisePropertyChanged(() => RackRightType);
            }
        }

        /// <summary>
        /// Gets or sets the cooling set point.
        /// </summary>
        /// <value>
        /// The cooling set point.
        /// </value>
        public int CoolingSetPoint
        {
            get { return coolingSetPoint; }
            set
            {
                if (coolingSetPoint == value) return;
                coolingSetPoint = value;
                // The lambda gives the name "CoolingSetPoint". After the first raise, the base
                // class reuses the cached event args for that name and does not allocate new ones.
                RaisePropertyChanged(()=>CoolingSetPoint);
            }
        }

        /// <summary>
        /// Gets a value indicating whether cooling is available.
        /// </summary>
        /// <value>
        ///   <c>true</c> if cooling available; otherwise, <c>false</c>.
        /// </value>
        public bool CoolingAvailable
        {
            // The backing field is spelled differently from the property, but the event carries
            // "CoolingAvailable", which is taken from the lambda and not from the field.
            get { return coolingIsAvaliable; }
            set
            {
                if (coolingIsAvaliable == value) return;
                coolingIsAvaliable = value;
                RaisePropertyChanged(()=>CoolingAvailable);
            }
        }

        public bool WashInProgress
        {
            get { return washInProgress; }
            set
            {
                if (washInProgress == value) return;
                washInProgress = value;
                RaisePropertyChanged(() => WashInProgress);
            }
        }

        /// <summary>
        /// Gets a value indicating whether the compressor is on.
        /// </summary>
        /// <value>
        /// The on/off state of the compressor.
        /// </value>
        public CompressorOnOffState CompressorIsOn
        {
            get { return compressorIsOn; }
            set
            {
                if (value == compressorIsOn) return;
                compressorIsOn = value;
                RaisePropertyChanged(() => CompressorIsOn);
            }
        }



        public string RackPosition
        {
            get { return rackPosition; }
            set
            {
                if (value == rackPosition) return;
                rackPosition = value;
                RaisePropertyChanged(() => RackPosition);
            }
        }

        public string NeedlePosition
        {
            get { return needlePosition; }
            set
            {
                if (value == needlePosition) return;
                needlePosition = value;
                RaisePropertyChanged(() => NeedlePosition);
            }
        }

        public string SyringePosition
        {
            get { return syringePosition; }
            set
            {
                if (value == syringePosition) return;
                syringePosition = value;
                RaisePropertyChanged(() => SyringePosition);
            }
        }

        public CoolingOnOffState CoolingState
        {
            get { return coolingState; }
            set
            {
                if (value == coolingState) return;
                coolingState = value;
                RaisePropertyChanged(() => CoolingState);
            }
        }

        public double CoolingTemperature
        {
            get { return coolingTemperature; }
            set
            {
                // The difference of two doubles is either zero or at least double.Epsilon, so this
                // skips only exactly equal values: 4.0 then 4.0000001 raises an event. If either
                // side is NaN the comparison is false, so writing NaN raises an event every time.
                if (Math.Abs(value - coolingTemperature) < double.Epsilon) return;
                coolingTemperature = value;
                RaisePropertyChanged(() => CoolingTemperature);
            }
        }

        public string InjectorPosition
        {
            get { return injectorPosition; }
            set
            {
                if (value == injectorPosition) return;
                injectorPosition = value;
                RaisePropertyChanged(() => InjectorPosition);
            }
        }

        public string RackLeftType
        {
            get { return rackLeftType; }
            set
            {
                if (value == rackLeftType) return;
                rackLeftType = value;
                RaisePropertyChanged(() => RackLeftType);
            }
        }

        public int Status
        {
            get { return status; }
            set
            {
                // The subtraction is int arithmetic, and any nonzero int difference is at least 1,
                // so this works as a plain equality check: 3 then 3 is skipped, while 3 then 4
                // raises an event.
                if (Math.Abs(value - status) < double.Epsilon) return;
                status = value;
                RaisePropertyChanged(() => Status);
            }
        }
        /// <summary>
        /// MemberwiseClone copies fields shallowly, including the base class's event delegate and
        /// its args cache. The copy therefore starts with this object's subscribers, so setting a
        /// property on the copy notifies the same handlers.
        /// </summary>
        public virtual RunTimeAliasModuleStatusHelper Clone()
        {
            return (RunTimeAliasModuleStatusHelper)MemberwiseClone();
        }
    }
}
