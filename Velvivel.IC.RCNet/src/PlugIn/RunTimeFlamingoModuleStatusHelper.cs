/*
 * Holds one module's runtime status as properties, including arm and lift positions, pump and
 * stirrer settings, rack data and remote box inputs and outputs, and raises PropertyChanged when a
 * value changes. Each setter skips values equal to the stored one, then stores the new value, then
 * raises the event through the base class. The base class takes the property name from the lambda
 * and caches one PropertyChangedEventArgs per name. Clone returns a shallow copy for callers that
 * need a fixed snapshot while this instance keeps updating.
 */
using System;
using System.Linq.Expressions;

namespace Velvivel.IC.RCNet.PlugIn
{
    public class RunTimeFlamingoModuleStatusHelper : NotifyPropertyChangedBase
    {
        private int armPosition;
        private int liftPosition;
        private ManualControlState manualControlState;
        private string peristalticPumpDirection;
        private PeristalticPumpState peristalticPumpOnOffState;
        private int peristalticPumpRate;
        private string peristalticPumpState;
        private string rackName;
        private string rackPosition;
        private string rackType;
        private string remoteBoxInputs;
        private string remoteBoxOutputs;
        private int status;
        private string stirrerDirection;
        private StirrerState stirrerOnOffState;
        private int stirrerRate;
        private string stirrerState;
        public int ArmPosition
        {
            get { return armPosition; }
            set
            {
                // Both operands are int, so the difference is an int, and any nonzero difference
                // is at least 1, well above double.Epsilon. The test is therefore plain equality:
                // 120 then 120 is skipped, while 120 then 121 raises an event.
                if (Math.Abs(value - armPosition) < double.Epsilon) return;
                armPosition = value;
                RaisePropertyChanged(() => ArmPosition);
            }
        }

        public int LiftPosition
        {
            get { return liftPosition; }
            set
            {
                if (Math.Abs(value - liftPosition) < double.Epsilon) return;
                liftPosition = value;
                RaisePropertyChanged(() => LiftPosition);
            }
        }

        public ManualControlState ManualControlState
        {
            get { return manualControlState; }
            set
            {
                // Enum values are compared by their underlying value, so setting the current state
                // again raises no event.
                if (manualControlState == value) return;
                manualControlState = value;
                RaisePropertyChanged(() => ManualControlState);
            }
        }

        public string PeristalticPumpDirection
        {
            get { return peristalticPumpDirection; }
            set
            {
                // String == compares text, so an equal string from a new parse is skipped. Null to
                // null is also skipped, but null to an empty string raises an event.
                if (value == peristalticPumpDirection) return;
                peristalticPumpDirection = value;
                RaisePropertyChanged(() => PeristalticPumpDirection);
            }
        }

        public PeristalticPumpState PeristalticPumpOnOffState
        {
            get { return peristalticPumpOnOffState; }
            set
            {
                // This enum property and the string PeristalticPumpState property below use
                // separate fields. Setting one neither updates nor raises an event for the other,
                // so callers must set both to keep them consistent.
                if (peristalticPumpOnOffState == value) return;
                peristalticPumpOnOffState = value;
                RaisePropertyChanged(() => PeristalticPumpOnOffState);
            }
        }

        public int PeristalticPumpRate
        {
            get { return peristalticPumpRate; }
            set
            {
                // This test is equality in int arithmetic, the same as for ArmPosition.
                if (Math.Abs(value - peristalticPumpRate) < double.Epsilon) return;
                peristalticPumpRate = value;
                RaisePropertyChanged(() => PeristalticPumpRate);
            }
        }

        public string PeristalticPumpState
        {
            get { return peristalticPumpState; }
            set
            {
                if (value == peristalticPumpState) return;
                peristalticPumpState = value;
                RaisePropertyChanged(() => PeristalticPumpState);
            }
        }

        public string RackName
        {
            get { return rackName; }
            set
            {
                // The class checks no values; any string, including null, is stored and reported
                // as long as it differs from the current one.
                if (value == rackName) return;
                rackName = value;
                RaisePropertyChanged(() => RackName);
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

        public string RackType
        {
            get { return rackType; }
            set
            {
                if (value == rackType) return;
                rackType = value;
                RaisePropertyChanged(() => RackType);
            }
        }

        public string RemoteBoxInputs
        {
            get { return remoteBoxInputs; }
            set
            {
                if (value == remoteBoxInputs) return;
                remoteBoxInputs = value;
                RaisePropertyChanged(() => RemoteBoxInputs);
            }
        }

        public string RemoteBoxOutputs
        {
            get { return remoteBoxOutputs; }
            set
            {
                if (value == remoteBoxOutputs) return;
                remoteBoxOutputs = value;
                RaisePropertyChanged(() => RemoteBoxOutputs);
            }
        }

        public int Status
        {
            get { return status; }
            set
            {
                // Only a different int raises an event; setting the same status twice in a row
                // raises one event.
                if (Math.Abs(value - status) < double.Epsilon) return;
                status = value;
                RaisePropertyChanged(() => Status);
            }
        }

        public string StirrerDirection
        {
            get { return stirrerDirection; }
            set
            {
                if (value == stirrerDirection) return;
                stirrerDirection = value;
                RaisePropertyChanged(() => StirrerDirection);
            }
        }

        public StirrerState StirrerOnOffState
        {
            get { return stirrerOnOffState; }
            set
            {
                // StirrerOnOffState and the string StirrerState below are stored independently,
                // just like the pump pair, so neither setter changes the other property.
                if (stirrerOnOffState == value) return;
                stirrerOnOffState = value;
                RaisePropertyChanged(() => StirrerOnOffState);
            }
        }
        public int StirrerRate
        {
            get { return stirrerRate; }
            set
            {
                // This test is equality in int arithmetic: 0 then 0 is skipped, while 0 then 50
                // raises an event.
                if (Math.Abs(value - stirrerRate) < double.Epsilon) return;
                stirrerRate = value;
                RaisePropertyChanged(() => StirrerRate);
            }
        }

        public string StirrerState
        {
            get { return stirrerState; }
            set
            {
                if (value == stirrerState) return;
                stirrerState = value;
                RaisePropertyChanged(() => StirrerState);
            }
        }

        /// <summary>
        /// MemberwiseClone copies every field shallowly, including the base class's event delegate
        /// and args cache. Since all status fields here are ints, enums or strings, the copy's
        /// values do not change when this instance is updated later.
        /// </summary>
        public virtual RunTimeFlamingoModuleStatusHelper Clone()
        {
            return (RunTimeFlamingoModuleStatusHelper)MemberwiseClone();
        }
    }
}
