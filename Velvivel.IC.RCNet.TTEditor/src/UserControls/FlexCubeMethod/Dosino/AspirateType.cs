using System;
using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;
using Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Dosino;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino
{
    /// <summary>
    /// Interface for the BO storing the division setting for the aspirate command 
    /// (DosinoAspirateType)
    /// </summary>
    public interface IAspirateType : ISerializeMethodPart
    {
        /// <summary>
        /// Gets / sets the cylinder volume
        /// </summary>
        int CylinderVolume { get; set; }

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
        /// Gets / sets the volume input
        /// </summary>
        TTDosinoVolumeInput VolumeInput { get; set; }
    }

    /// <summary>
    /// Provides the BO storing the division setting for the aspirate command
    /// </summary>
    public class AspirateType : MethodPart, IAspirateType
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
        /// Variable name within Velvivel.IC.RCNet.Remoting.Contracts.IDosinoChannel.Aspirate( ..., int CylinderVolume=cylinderVolume, ...)
        /// </summary>
        private int cylinderVolume;

        /// <summary>
        /// Index of the dosing device
        /// Variable name within Velvivel.IC.RCNet.Remoting.Contracts.IDosinoChannel.Aspirate( ..., int Index=index, ...)
        /// </summary>
        private int index;

        /// <summary>
        /// Port that is used for the fill step
        /// Variable name within Velvivel.IC.RCNet.Remoting.Contracts.IDosinoChannel.Aspirate( ..., int Port=port, ...)
        /// </summary>
        private int port;

        /// <summary>
        /// Speed with that the dosing device is filled [ml/ min]
        /// Variable name within Velvivel.IC.RCNet.Remoting.Contracts.IDosinoChannel.Aspirate( ..., double Rate=rate, ...)
        /// </summary>
        private double rate;

        /// <summary>
        /// Volume to aspirate [ml]
        /// Variable name within Velvivel.IC.RCNet.Remoting.Contracts.IDosinoChannel.Aspirate( ..., double Volume=volume, ...)
        /// </summary>
        private double volume;

        /// <summary>
        /// Specifies how to determine the volume (input by the user or following the endpoint)
        /// Variable name within Velvivel.IC.RCNet.Remoting.Contracts.IDosinoChannel.Aspirate( ..., TTDosinoVolumeInput VolumeInput=volumeInput, ...)
        /// </summary>
        private TTDosinoVolumeInput volumeInput;

        #endregion // private members

        #region public properties

        /// <see cref="Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.IAspirateType.CylinderVolume"/>
        public int CylinderVolume
        {
            get
            {
                return this.cylinderVolume;
            }
            set
            {
                // A notification is raised only when the value changes. This keeps a copy of
                // identical values from marking the object as modified through change events.
                if (this.cylinderVolume != value)
                {
                    this.cylinderVolume = value;
                    OnPropertyChanged("CylinderVolume");
                }
            }
        }

        /// <see cref="Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.IAspirateType.Index"/>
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

        /// <see cref="Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.IAspirateType.Port"/>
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

        /// <see cref="Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.IAspirateType.Rate"/>
        public double Rate
        {
            get
            {
                return this.rate;
            }
            set
            {
                // With a zero TOLERANCE, any change in the double, however small, counts. NaN
                // never passes this test, so the old value stays and no notification is raised.
                if (Math.Abs(this.rate - value) > TOLERANCE)
                {
                    this.rate = value;
                    OnPropertyChanged("Rate");
                }
            }
        }

        /// <see cref="Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.IAspirateType.Volume"/>
        public double Volume
        {
            get
            {
                return this.volume;
            }
            set
            {
                // Same zero-tolerance rule as Rate: any difference in Volume raises a
                // notification, and NaN is never stored.
                if (Math.Abs(this.volume - value) > TOLERANCE)
                {
                    this.volume = value;
                    OnPropertyChanged("Volume");
                }
            }
        }

        /// <see cref="Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.IAspirateType.VolumeInput"/>
        public TTDosinoVolumeInput VolumeInput
        {
            get
            {
                return this.volumeInput;
            }
            set
            {
                // Enum values are compared by their underlying value. An undefined numeric value
                // is stored just like a defined one.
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
            // Throws an InvalidCastException if the root given at construction is not a
            // FlexCubeMethod.
            get { return (FlexCubeMethod)base.Root; }
        }

        #endregion // public properties

        #region constructor / destructor

        /// <see cref="Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.AspirateType"/>
        /// <typeparam name="FlexCubeMethod">Parent</typeparam>
        public AspirateType(MethodBaseType root, DataType type)
            : base(root, type)
        {
            // Both constructors run SetupUnits, so units are set up the same way however the
            // object was created.
            SetupUnits();
        }

        /// <see cref="Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.AspirateType"/>
        /// <typeparam name="FlexCubeMethod">Parent</typeparam>
        public AspirateType(MethodBaseType root, MethodPart lower, MethodPart upper, MethodPart fullDefault,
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
            // The serializer overrides below cast to SerializerAspirateType, so the type created
            // here must match them.
            return new SerializerAspirateType();
        }

        #endregion // public methods

        #region protected methods

        /// <see cref= "Velvivel.IC.RCNet.TTEditor.UserControls.Method.MethodPart.OnCopyFrom" />
        protected override void OnCopyFrom(IBusinessObject src)
        {
            // The base state is copied before the six settings. Each one is assigned through its
            // property, so notifications are raised only for values that differ.
            base.OnCopyFrom(src);

            // The source must be an AspirateType, or this cast throws.
            AspirateType typed = (AspirateType)src;
            this.CylinderVolume = typed.CylinderVolume;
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

            // Expects the object created by CreateSerializerObject; any other type throws here.
            SerializerAspirateType ser = (SerializerAspirateType)serObj;
            this.CylinderVolume = ser.CylinderVolume;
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

            // The field list here must match OnCopyFromSerializer and SerializerAspirateType, or a
            // value will not survive a save and reload.
            SerializerAspirateType ser = (SerializerAspirateType)serObj;
            ser.CylinderVolume = this.CylinderVolume;
            ser.Index = this.Index;
            ser.Port = this.Port;
            ser.Rate = this.Rate;
            ser.Volume = this.Volume;
            ser.VolumeInput = this.VolumeInput;
        }

        #endregion // protected methods
    }

    /// <summary>
    /// Serializer for the BO AspirateType
    /// </summary>
    [Serializable]
    public class SerializerAspirateType
    {
        /// <summary>
        /// Gets / sets the cylinder volume
        /// </summary>
        public int CylinderVolume { get; set; }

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
