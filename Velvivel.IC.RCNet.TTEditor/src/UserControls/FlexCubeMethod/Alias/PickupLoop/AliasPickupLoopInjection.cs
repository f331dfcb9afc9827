/*
 * Holds the settings of one pickup-loop injection step in a time-table entry: volume input mode,
 * injection and transport volume, needle height, syringe speed and three yes/no options. It keeps
 * these in step with a serializer object. Each setter raises a change notification only when the
 * value really changes. The base class drives the overrides: CreateSerializerObject supplies an
 * empty SerializerAliasPickupLoopInjection, OnCopyToSerializer fills it, OnCopyFromSerializer
 * reads it back, OnCopyFrom clones from another entry, and GetParameter turns the values into
 * display text. Syringe speed and volume input are kept as plain ints here and are mapped to their
 * enum types only when that text is built.
 */
using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;
using Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Alias;
using System;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.PickupLoop
{
    /// <summary>
    /// Every override below calls its base version first, so the shared entry data is handled
    /// before the eight settings declared here.
    /// </summary>
    public sealed class AliasPickupLoopInjection : TimeTableEntryBaseType, ITTAliasPickupLoopInjection
    {
        /// <summary>
        /// Both constructors only forward their arguments to the base class and set nothing of
        /// their own.
        /// </summary>
        public AliasPickupLoopInjection(MethodBaseType root, DataType type) : base(root, type)
        {
        }

        public AliasPickupLoopInjection(MethodBaseType root, TimeTableEntryBaseType lower,
            TimeTableEntryBaseType upper, TimeTableEntryBaseType fullDefault, TimeTableEntryBaseType defaultData) :
                base(root, lower, upper, fullDefault, defaultData)
        {
        }

        private bool airSegment;
        public bool AirSegment
        {
            get { return airSegment; }
            set
            {
                // All eight setters share this pattern: assigning the current value raises no
                // OnPropertyChanged, so copying identical values produces no notifications.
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

        private int transportVolume;
        public int TransportVolume
        {
            get { return transportVolume; }
            set
            {
                if (transportVolume != value)
                {
                    transportVolume = value;
                    OnPropertyChanged("TransportVolume");
                }
            }
        }

        /// <summary>
        /// Syringe speed is stored as an int; GetParameter maps it to TTAliasSyringeSpeed by its
        /// numeric value.
        /// </summary>
        private int syringeSpeed;
        public int SyringeSpeed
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

        /// <summary>
        /// Volume input mode is stored as an int; GetParameter parses it into
        /// TTAliasInjectionVolumeInput and builds text for only two of its members.
        /// </summary>
        private int volumeInput;
        public int VolumeInput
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
            return new SerializerAliasPickupLoopInjection();
        }

        /// <summary>
        /// Chooses a resource format string by the volume input mode and fills it with the
        /// formatted settings. For any mode other than FromSampleData and InjectionVolume, no case
        /// matches and the empty string is returned.
        /// </summary>
        protected override string GetParameter()
        {
            string s = string.Empty;
            // Enum.Parse receives the decimal text of the int: for example, SyringeSpeed 2 becomes
            // "2" and yields the member whose value is 2. Numeric strings parse even when no
            // member has that value, so an out-of-range number throws nothing here.
            TTAliasSyringeSpeed speed = (TTAliasSyringeSpeed)Enum.Parse(typeof(TTAliasSyringeSpeed), SyringeSpeed.ToString());
            TTAliasInjectionVolumeInput volInput = (TTAliasInjectionVolumeInput)Enum.Parse(typeof(TTAliasInjectionVolumeInput), VolumeInput.ToString());

            switch (volInput)
            {
                // In FromSampleData mode no injection volume is shown; the first argument is the
                // mode's own name, followed by the same six values as in the other case.
                case TTAliasInjectionVolumeInput.FromSampleData:
                    // Example: TransportVolume 3, NeedleHeight 2.5 and AirSegment true give "3 x
                    // Syringe volume", "2.5 mm" and "Yes"; the decimal separator follows the
                    // current culture.
                    s = String.Format(FlexCubeMethodResources.String_TTAliasPickupLoopInjectionWithParametersInjectionVolumeFromSampleData,
                                      volInput.ToString() ?? "", String.Format("{0} x Syringe volume", TransportVolume), String.Format("{0} mm", NeedleHeight), String.Format("{0}", speed),
                                      AirSegment ? "Yes" : "No", HeadSpacePressure ? "Yes" : "No", WashAfterInjection ? "Yes" : "No");
                    break;
                case TTAliasInjectionVolumeInput.InjectionVolume:
                    // In InjectionVolume mode the volume comes first with a µL suffix, so 50 gives
                    // "50 µL".
                    s = String.Format(FlexCubeMethodResources.String_TTAliasPickupLoopInjectionWithParameters, String.Format("{0} µL", InjectionVolume), String.Format("{0} x Syringe volume", TransportVolume),
                        String.Format("{0} mm", NeedleHeight), String.Format("{0}", speed), AirSegment ? "Yes" : "No", HeadSpacePressure ? "Yes" : "No", WashAfterInjection ? "Yes" : "No");
                    break;
            }
            return s;
        }

        /// <summary>
        /// Copies all eight settings after the base copy; src must be an AliasPickupLoopInjection,
        /// otherwise the cast throws InvalidCastException.
        /// </summary>
        protected override void OnCopyFrom(IBusinessObject src)
        {
            base.OnCopyFrom(src);

            var srcPart = (AliasPickupLoopInjection)src;
            VolumeInput = srcPart.VolumeInput;
            TransportVolume = srcPart.TransportVolume;
            InjectionVolume = srcPart.InjectionVolume;
            NeedleHeight = srcPart.NeedleHeight;
            SyringeSpeed = srcPart.SyringeSpeed;
            AirSegment = srcPart.AirSegment;
            HeadSpacePressure = srcPart.HeadSpacePressure;
            WashAfterInjection = srcPart.WashAfterInjection;
        }

        /// <summary>
        /// serObj must be a SerializerAliasPickupLoopInjection, otherwise the cast throws
        /// InvalidCastException.
        /// </summary>
        protected override void OnCopyFromSerializer(object serObj)
        {
            base.OnCopyFromSerializer(serObj);

            SerializerAliasPickupLoopInjection serPart = (SerializerAliasPickupLoopInjection)serObj;
            // When ContainsInfrastructureData is set, values pass through the
            // BusinessObject.FromSer helpers, and NeedleHeight comes back as a double that is
            // narrowed to float. Otherwise the stored values are assigned unchanged.
            if (ContainsInfrastructureData)
            {
                TransportVolume = BusinessObject.FromSerInt(serPart.TransportVolume);
                InjectionVolume = BusinessObject.FromSerInt(serPart.InjectionVolume);
                VolumeInput = BusinessObject.FromSerInt(serPart.VolumeInput);
                NeedleHeight = (float)BusinessObject.FromSerDouble(serPart.NeedleHeight);
                AirSegment = BusinessObject.FromSerBool(serPart.AirSegment);
                HeadSpacePressure = BusinessObject.FromSerBool(serPart.HeadSpacePressure);
                WashAfterInjection = BusinessObject.FromSerBool(serPart.WashAfterInjection);
                SyringeSpeed = serPart.SyringeSpeed;
            }
            else
            {
                VolumeInput = serPart.VolumeInput;
                InjectionVolume = serPart.InjectionVolume;
                TransportVolume = serPart.TransportVolume;
                NeedleHeight = serPart.NeedleHeight;
                SyringeSpeed = serPart.SyringeSpeed;
                AirSegment = serPart.AirSegment;
                HeadSpacePressure = serPart.HeadSpacePressure;
                WashAfterInjection = serPart.WashAfterInjection;
            }
        }

        /// <summary>
        /// Writes all eight settings into the object made by CreateSerializerObject, after the base
        /// call has written its part.
        /// </summary>
        protected override void OnCopyToSerializer(object serObj)
        {
            base.OnCopyToSerializer(serObj);

            SerializerAliasPickupLoopInjection pickupLoopInjection = (SerializerAliasPickupLoopInjection)serObj;
            pickupLoopInjection.InjectionVolume = InjectionVolume;
            pickupLoopInjection.VolumeInput = VolumeInput;
            pickupLoopInjection.TransportVolume = TransportVolume;
            pickupLoopInjection.NeedleHeight = NeedleHeight;
            pickupLoopInjection.SyringeSpeed = SyringeSpeed;
            pickupLoopInjection.AirSegment = AirSegment;
            pickupLoopInjection.HeadSpacePressure = HeadSpacePressure;
            pickupLoopInjection.WashAfterInjection = WashAfterInjection;
        }
    }

    /// <summary>
    /// Serialized form of the entry; its property names mirror the entry, and the two enum-backed
    /// values are kept as ints.
    /// </summary>
    [Serializable]
    public class SerializerAliasPickupLoopInjection : SerializerTimeTableEntryBaseType
    {
        public bool AirSegment { get; set; }

        public bool HeadSpacePressure { get; set; }

        public float NeedleHeight { get; set; }

        public int TransportVolume { get; set; }

        public int InjectionVolume { get; set; }

        public int SyringeSpeed { get; set; }

        public int VolumeInput { get; set; }

        public bool WashAfterInjection { get; set; }
    }
}
