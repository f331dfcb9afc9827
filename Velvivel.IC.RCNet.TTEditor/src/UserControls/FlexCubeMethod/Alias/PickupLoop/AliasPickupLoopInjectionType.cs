/*
 * Holds the method-level settings for a pickup-loop injection as a MethodPart of a FlexCubeMethod:
 * volume input mode, injection and transport volume, needle height, syringe speed and three yes/no
 * options. Unlike the time-table entry, syringe speed and volume input are stored as
 * TTAliasSyringeSpeed and TTAliasInjectionVolumeInput enum values. Setters raise OnPropertyChanged
 * only on a real change. The base class uses CreateSerializerObject, OnCopyToSerializer and
 * OnCopyFromSerializer to round-trip the eight values through
 * SerializerAliasPickupLoopInjectionType, and uses OnCopyFrom to clone them from another part.
 */
using System;
using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;
using Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Alias;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.PickupLoop
{
    /// <summary>
    /// Each override calls its base version first and then handles only the eight settings declared
    /// here.
    /// </summary>
    public class AliasPickupLoopInjectionType : MethodPart, IAliasPickupLoopInjectionType
    {
        /// <summary>
        /// Both constructors only forward their arguments to the base class; unlike the syringe
        /// parts, they make no SetupUnits call.
        /// </summary>
        public AliasPickupLoopInjectionType(MethodBaseType root, DataType type) :
            base(root, type)
        {
        }

        public AliasPickupLoopInjectionType(MethodBaseType root, MethodPart lower, MethodPart upper, MethodPart fullDefault, MethodPart defaultData) :
            base(root, lower, upper, fullDefault, defaultData)
        {
        }

        private bool airSegment;
        public bool AirSegment
        {
            get { return airSegment; }
            set
            {
                // Every property below uses the same compare-then-notify pattern, so assigning the
                // current value raises no event.
                if (airSegment != value)
                {
                    airSegment = value;
                    OnPropertyChanged("AirSegment");
                }
            }
        }

        private bool headSpacePressure;
        public bool HeadSpacePressure
        {
            get { return headSpacePressure; }
            set
            {
                if (headSpacePressure != value)
                {
                    headSpacePressure = value;
                    OnPropertyChanged("HeadSpacePressure");
                }
            }
        }

        private int injectionVolume;
        public int InjectionVolume
        {
            get { return injectionVolume; }
            set
            {
                if (injectionVolume != value)
                {
                    injectionVolume = value;
                    OnPropertyChanged("InjectionVolume");
                }
            }
        }

        private float needleHeight;
        public float NeedleHeight
        {
            get { return needleHeight; }
            set
            {
                if (needleHeight != value)
                {
                    needleHeight = value;
                    OnPropertyChanged("NeedleHeight");
                }
            }
        }

        /// <summary>
        /// The rinsingVolume field backs the TransportVolume property, and changes are reported
        /// under the name TransportVolume.
        /// </summary>
        private int rinsingVolume;
        public int TransportVolume
        {
            get { return rinsingVolume; }
            set
            {
                if (rinsingVolume != value)
                {
                    rinsingVolume = value;
                    OnPropertyChanged("TransportVolume");
                }
            }
        }

        /// <summary>
        /// Hides the base Root with a typed view; the cast throws InvalidCastException if the base
        /// Root is not a FlexCubeMethod.
        /// </summary>
        [IncludeIntoReport(false), NoLimitCheck(true)]
        public new FlexCubeMethod Root
        {
            get { return (FlexCubeMethod)base.Root; }
        }

        private TTAliasSyringeSpeed syringeSpeed;
        public TTAliasSyringeSpeed SyringeSpeed
        {
            get { return syringeSpeed; }
            set
            {
                if (syringeSpeed != value)
                {
                    syringeSpeed = value;
                    OnPropertyChanged("SyringeSpeed");
                }
            }
        }

        private TTAliasInjectionVolumeInput volumeInput;
        public TTAliasInjectionVolumeInput VolumeInput
        {
            get { return volumeInput; }
            set
            {
                if (volumeInput != value)
                {
                    volumeInput = value;
                    OnPropertyChanged("VolumeInput");
                }
            }
        }

        private bool washAfterInjection;
        public bool WashAfterInjection
        {
            get { return washAfterInjection; }
            set
            {
                if (washAfterInjection != value)
                {
                    washAfterInjection = value;
                    OnPropertyChanged("WashAfterInjection");
                }
            }
        }

        protected override object CreateSerializerObject()
        {
            return new SerializerAliasPickupLoopInjectionType();
        }

        /// <summary>
        /// src must be an AliasPickupLoopInjectionType, otherwise the cast throws
        /// InvalidCastException; each copied value raises a notification only if it differs.
        /// </summary>
        protected override void OnCopyFrom(IBusinessObject src)
        {
            base.OnCopyFrom(src);

            var srcPart = (AliasPickupLoopInjectionType)src;
            VolumeInput = srcPart.VolumeInput;
            InjectionVolume = srcPart.InjectionVolume;
            TransportVolume = srcPart.TransportVolume;
            NeedleHeight = srcPart.NeedleHeight;
            SyringeSpeed = srcPart.SyringeSpeed;
            AirSegment = srcPart.AirSegment;
            HeadSpacePressure = srcPart.HeadSpacePressure;
            WashAfterInjection = srcPart.WashAfterInjection;
        }

        /// <summary>
        /// The serializer fields have the same types as the properties, so each value is assigned
        /// directly, with no ContainsInfrastructureData branch and no FromSer conversion.
        /// </summary>
        protected override void OnCopyFromSerializer(object serObj)
        {
            base.OnCopyFromSerializer(serObj);

            SerializerAliasPickupLoopInjectionType serPart = (SerializerAliasPickupLoopInjectionType)serObj;
            VolumeInput = serPart.VolumeInput;
            InjectionVolume = serPart.InjectionVolume;
            TransportVolume = serPart.TransportVolume;
            NeedleHeight = serPart.NeedleHeight;
            SyringeSpeed = serPart.SyringeSpeed;
            AirSegment = serPart.AirSegment;
            HeadSpacePressure = serPart.HeadSpacePressure;
            WashAfterInjection = serPart.WashAfterInjection;
        }

        /// <summary>
        /// Writes all eight settings after the base call; the order of assignments does not matter
        /// because each one only sets a plain auto-property.
        /// </summary>
        protected override void OnCopyToSerializer(object serObj)
        {
            base.OnCopyToSerializer(serObj);

            SerializerAliasPickupLoopInjectionType pickupLoopInjection = (SerializerAliasPickupLoopInjectionType)serObj;
            pickupLoopInjection.InjectionVolume = InjectionVolume;
            pickupLoopInjection.TransportVolume = TransportVolume;
            pickupLoopInjection.NeedleHeight = NeedleHeight;
            pickupLoopInjection.SyringeSpeed = SyringeSpeed;
            pickupLoopInjection.AirSegment = AirSegment;
            pickupLoopInjection.HeadSpacePressure = HeadSpacePressure;
            pickupLoopInjection.WashAfterInjection = WashAfterInjection;
            pickupLoopInjection.VolumeInput = VolumeInput;
        }
    }

    /// <summary>
    /// Serialized form of the part; it has no base class and keeps both enum types as they are.
    /// </summary>
    [Serializable]
    public class SerializerAliasPickupLoopInjectionType
    {
        public bool AirSegment { get; set; }

        public TTAliasInjectionVolumeInput VolumeInput { get; set; }

        public bool HeadSpacePressure { get; set; }

        public int InjectionVolume { get; set; }

        public float NeedleHeight { get; set; }

        public int TransportVolume { get; set; }

        public TTAliasSyringeSpeed SyringeSpeed { get; set; }

        public bool WashAfterInjection { get; set; }
    }
}
