using System;
using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;
using Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Dosino;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino
{
    /// <summary>
    /// Interface for the BO storing the method part of the advanced dosing device dose timetable entry
    /// </summary>
    public interface IDoseType : ISerializeMethodPart
    {
        /// <summary>
        /// Gets / sets the cylinder volume
        /// </summary>
        int CylinderVolume { get; set; }
        
        /// <summary>
        /// Gets / sets the filling rate
        /// </summary>
        double FillingRate { get; set; }

        /// <summary>
        /// Gets / sets the index
        /// </summary>
        int Index { get; set; }

        /// <summary>
        /// Gets / sets the port
        /// </summary>
        int Port { get; set; }

        /// <summary>
        /// Gets / sets the rate
        /// </summary>
        double Rate { get; set; }

        /// <summary>
        /// Gets / sets the volume
        /// </summary>
        double Volume { get; set; }

        /// <summary>
        /// Gets / sets the volume input method
        /// </summary>
        TTDosinoVolumeInput VolumeInput { get; set; }
    }

    /// <summary>
    /// BO storing the method part of the advanced dosing device dose timetable entry
    /// </summary>
    public class DoseType : MethodPart, IDoseType
    {
        #region private constants

        /// <summary>
        /// absolute tolerance for comparing double values
        /// </summary>
        private const double TOLERANCE = 0.0;
        
        #endregion // private constants

        #region private members

        /// <summary>
        /// Volume of the cylinder of the dosing device = supported volume by the dosing device.[microlitres]
        /// Variable name within Velvivel.IC.RCNet.Remoting.Contracts.IDosinoChannel.Dose( ..., int CylinderVolume=cylinderVolume, ...)
        /// </summary>
        private int cylinderVolume;

        /// <summary>
        /// Filling/ pumping rate of the fill/ aspirate step of the dose procedure [ml/ min]
        /// Variable name within Velvivel.IC.RCNet.Remoting.Contracts.IDosinoChannel.Dose( ..., double FillingRate=fillingRate, ...)
        /// </summary>
        private double fillingRate;

        /// <summary>
        /// Index of the dosing device
        /// Variable name within Velvivel.IC.RCNet.Remoting.Contracts.IDosinoChannel.Dose( ..., int Index=index, ...)
        /// </summary>
        private int index;

        /// <summary>
        /// Port that is used for the fill/ aspirate step of the dose procedure
        /// Variable name within Velvivel.IC.RCNet.Remoting.Contracts.IDosinoChannel.Dose( ..., int Port=port, ...)
        /// </summary>
        private int port;

        /// <summary>
        /// Speed with that the dosing device doses [ml/ min]
        /// Variable name within Velvivel.IC.RCNet.Remoting.Contracts.IDosinoChannel.Dose( ..., double Rate=rate, ...)
        /// </summary>
        private double rate;

        /// <summary>
        /// Volume to dose [ml]
        /// Variable name within Velvivel.IC.RCNet.Remoting.Contracts.IDosinoChannel.Dose( ..., double Volume=volume, ...)
        /// </summary>
        private double volume;

        /// <summary>
        /// Specifies how to determine the volume (input by the user or following the endpoint)
        /// Variable name within Velvivel.IC.RCNet.Remoting.Contracts.IDosinoChannel.Dose( ..., TTDosinoVolumeInput VolumeInput=volumeInput, ...)
        /// </summary>
        private TTDosinoVolumeInput volumeInput;

        #endregion // private members

        #region public properties

        /// <see cref="Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.IDoseType.CylinderVolume"/>
        public int CylinderVolume
        {
            get
            {
                return this.cylinderVolume;
            }
            set
            {
                // A notification is raised only on a real change, so reassigning the same value
                // makes no change event.
                if (this.cylinderVolume != value)
                {
                    this.cylinderVolume = value;
                    OnPropertyChanged("CylinderVolume");
                }
            }
        }

        /// <see cref="Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.IDoseType.FillingRate"/>
        public double FillingRate
        {
            get
            {
                return this.fillingRate;
            }
            set
            {
                // With a zero TOLERANCE, any difference in FillingRate raises a notification.
                // Assigning NaN is ignored, because the comparison with NaN is always false.
                if (Math.Abs(this.fillingRate - value) > TOLERANCE)
                {
                    this.fillingRate = value;
                    OnPropertyChanged("FillingRate");
                }
            }
        }

        /// <see cref="Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.IDoseType.Index"/>
        public int Index
        {
            get
            {
                return this.index;
            }
            set
            {
                if (this.index != value)
                {
                    this.index = value;
                    OnPropertyChanged("Index");
                }
            }
        }

        /// <see cref="Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.IDoseType.Port"/>
        public int Port
        {
            get
            {
                return this.port;
            }
            set
            {
                if (this.port != value)
                {
                    this.port = value;
                    OnPropertyChanged("Port");
                }
            }
        }

        /// <see cref="Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.IDoseType.Rate"/>
        public double Rate
        {
            get
            {
                return this.rate;
            }
            set
            {
                // Same zero-tolerance rule: any difference in the dose rate raises a notification,
                // and NaN is never stored.
                if (Math.Abs(this.rate - value) > TOLERANCE)
                {
                    this.rate = value;
                    OnPropertyChanged("Rate");
                }
            }
        }

        /// <see cref="Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.IDoseType.Volume"/>
        public double Volume
        {
            get
            {
                return this.volume;
            }
            set
            {
                // Any difference in Volume counts as a change; NaN never passes the test and
                // leaves the old value in place.
                if (Math.Abs(this.volume - value) > TOLERANCE)
                {
                    this.volume = value;
                    OnPropertyChanged("Volume");
                }
            }
        }

        /// <see cref="Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.IDoseType.VolumeInput"/>
        public TTDosinoVolumeInput VolumeInput
        {
            get
            {
                return this.volumeInput;
            }
            set
            {
                // Compares the enum values. An undefined numeric value is accepted and stored
                // without a check.
                if (this.volumeInput != value)
                {
                    this.volumeInput = value;
                    OnPropertyChanged("VolumeInput");
                }
            }
        }

        /// <summary>
        /// Gets the root
        /// </summary>
        [IncludeIntoReport(false)]
        [NoLimitCheck(true)]
        public new FlexCubeMethod Root
        {
            // The root must be a FlexCubeMethod, or this getter throws an InvalidCastException.
            get { return (FlexCubeMethod)base.Root; }
        }

        #endregion // public properties

        #region constructor / destructor

        /// <see cref="Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.DoseType"/>
        /// <typeparam name="FlexCubeMethod">Parent</typeparam>
        public DoseType(MethodBaseType root, DataType type)
            : base(root, type)
        {
            // Each constructor calls SetupUnits, so units are initialised whichever construction
            // path is used.
            SetupUnits();
        }

        /// <see cref="Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.DoseType"/>
        /// <typeparam name="FlexCubeMethod">Parent</typeparam>
        public DoseType(MethodBaseType root, MethodPart lower, MethodPart upper, MethodPart fullDefault, 
            MethodPart defaultData)
            : base(root, lower, upper, fullDefault, defaultData)
        {
            SetupUnits();
        }

        #endregion // constructor / destructor

        #region public methods

        /// <see cref= "Velvivel.IC.RCNet.TTEditor.UserControls.Method.MethodPart.CreateSerializerObject" />
        protected override object CreateSerializerObject()
        {
            // OnCopyToSerializer and OnCopyFromSerializer cast to SerializerDoseType, so this must
            // stay the same type.
            return new SerializerDoseType();
        }

        #endregion // public methods

        #region protected methods

        /// <see cref= "Velvivel.IC.RCNet.TTEditor.UserControls.Method.MethodPart.OnCopyFrom" />
        protected override void OnCopyFrom(IBusinessObject src)
        {
            // Base state first, then the seven dose settings; only values that differ raise change
            // notifications.
            base.OnCopyFrom(src);

            // Throws if the source is not a DoseType.
            DoseType typed = (DoseType)src;
            this.CylinderVolume = typed.CylinderVolume;
            this.FillingRate = typed.FillingRate;
            this.Index = typed.Index;
            this.Port = typed.Port;
            this.Rate = typed.Rate;
            this.Volume = typed.Volume;
            this.VolumeInput = typed.VolumeInput;
        }

        /// <see cref= "Velvivel.IC.RCNet.TTEditor.UserControls.Method.MethodPart.OnCopyFromSerializer" />
        protected override void OnCopyFromSerializer(object serObj)
        {
            base.OnCopyFromSerializer(serObj);

            // Throws if the object is not the SerializerDoseType made by CreateSerializerObject.
            SerializerDoseType ser = (SerializerDoseType)serObj;
            this.CylinderVolume = ser.CylinderVolume;
            this.FillingRate = ser.FillingRate;
            this.Index = ser.Index;
            this.Port = ser.Port;
            this.Rate = ser.Rate;
            this.Volume = ser.Volume;
            this.VolumeInput = ser.VolumeInput;
        }

        /// <see cref= "Velvivel.IC.RCNet.TTEditor.UserControls.Method.MethodPart.OnCopyToSerializer" />
        protected override void OnCopyToSerializer(object serObj)
        {
            base.OnCopyToSerializer(serObj);

            // Writes the seven fields that OnCopyFromSerializer reads back. All three places must
            // change together when a setting is added.
            SerializerDoseType ser = (SerializerDoseType)serObj;
            ser.CylinderVolume = this.CylinderVolume;
            ser.FillingRate = this.FillingRate;
            ser.Index = this.Index;
            ser.Port = this.Port;
            ser.Rate = this.Rate;
            ser.Volume = this.Volume;
            ser.VolumeInput = this.VolumeInput;
        }

        #endregion // protected methods
    }

    /// <summary>
    /// Serializer for the DoseType BO
    /// </summary>
    [Serializable]
    public class SerializerDoseType
    {
        /// <summary>
        /// Gets / sets the cylinder volume
        /// </summary>
        public int CylinderVolume { get; set; }

        /// <summary>
        /// Gets / sets the filling rate
        /// </summary>
        public double FillingRate { get; set; }

        /// <summary>
        /// Gets / sets the index
        /// </summary>
        public int Index { get; set; }

        /// <summary>
        /// Gets / sets the port
        /// </summary>
        public int Port { get; set; }
			
        /// <summary>
        /// Gets / sets the rate
        /// </summary>
        public double Rate { get; set; }

        /// <summary>
        /// Gets / sets the volume
        /// </summary>
        public double Volume { get; set; }
			
        /// <summary>
        /// Gets / sets the volume input
        /// </summary>
        public TTDosinoVolumeInput VolumeInput { get; set; }
    }
}
