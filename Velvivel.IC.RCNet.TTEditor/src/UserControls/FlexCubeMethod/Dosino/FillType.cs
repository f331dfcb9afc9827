using System;
using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino
{
    /// <summary>
    /// Interface for the BO storing the division setting for the fill command 
    /// (DosinoFillType)
    /// </summary>
    public interface IFillType : ISerializeMethodPart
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
    }

    /// <summary>
    /// Provides the BO storing the division setting for the fill command
    /// </summary>
    public class FillType : MethodPart, IFillType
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
        /// Variable name within Velvivel.IC.RCNet.Remoting.Contracts.IDosinoChannel.Fill( ..., int CylinderVolume=cylinderVolume, ...)
        /// </summary>
        private int cylinderVolume;

        /// <summary>
        /// Index of the dosing device
        /// Variable name within Velvivel.IC.RCNet.Remoting.Contracts.IDosinoChannel.Fill( ..., int Index=index, ...)
        /// </summary>
        private int index;

        /// <summary>
        /// Port that is used for the fill step
        /// Variable name within Velvivel.IC.RCNet.Remoting.Contracts.IDosinoChannel.Fill( ..., int Port=port, ...)
        /// </summary>
        private int port;

        /// <summary>
        /// Speed with that the dosing device is filled [ml/ min]
        /// Variable name within Velvivel.IC.RCNet.Remoting.Contracts.IDosinoChannel.Fill( ..., double Rate=rate, ...)
        /// </summary>
        private double rate;

        #endregion // private members

        #region public properties

        /// <see cref="Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.IFillType.CylinderVolume"/>
        public int CylinderVolume
        {
            get
            {
                return this.cylinderVolume;
            }
            set
            {
                // A change notification is raised only when the value really changes, so assigning
                // the current value again leaves listeners untouched.
                if (this.cylinderVolume != value)
                {
                    this.cylinderVolume = value;
                    OnPropertyChanged("CylinderVolume");
                }
            }
        }

        /// <see cref="Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.IFillType.Index"/>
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

        /// <see cref="Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.IFillType.Port"/>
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

        /// <see cref="Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.IFillType.Rate"/>
        public double Rate
        {
            get
            {
                return this.rate;
            }
            set
            {
                // TOLERANCE is zero, so any difference at all counts as a change and raises the
                // notification. A NaN value never compares greater, so assigning NaN raises no
                // notification and keeps the old value.
                if (Math.Abs(this.rate - value) > TOLERANCE)
                {
                    this.rate = value;
                    OnPropertyChanged("Rate");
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
            // The cast assumes the root passed to the constructor is a FlexCubeMethod; any other
            // root type throws an InvalidCastException here.
            get { return (FlexCubeMethod)base.Root; }
        }

        #endregion // public properties

        #region constructor / destructor

        /// <see cref="Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.FillType"/>
        /// <typeparam name="FlexCubeMethod">Parent</typeparam>
        public FillType(MethodBaseType root, DataType type)
            : base(root, type)
        {
            // Called in both constructors so that every instance sets up its units in the same
            // way, whichever path created it.
            SetupUnits();
        }

        /// <see cref="Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.FillType"/>
        /// <typeparam name="FlexCubeMethod">Parent</typeparam>
        public FillType(MethodBaseType root, MethodPart lower, MethodPart upper, MethodPart fullDefault,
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
            // The base class uses this object as the target of OnCopyToSerializer and the source
            // of OnCopyFromSerializer. Those overrides cast it back to SerializerFillType, so both
            // sides must keep the same type.
            return new SerializerFillType();
        }

        #endregion // public methods

        #region protected methods
        /// <see cref= "Velvivel.IC.RCNet.TTEditor.UserControls.Method.MethodPart.OnCopyFrom" />
        protected override void OnCopyFrom(IBusinessObject src)
        {
            // The base part is copied first, and then the four settings. Each assignment goes
            // through its property, so only values that differ raise change notifications.
            base.OnCopyFrom(src);

            // The source must be a FillType; any other business object makes this cast throw.
            FillType typed = (FillType)src;
            this.CylinderVolume = typed.CylinderVolume;
            this.Index = typed.Index;
            this.Port = typed.Port;
            this.Rate = typed.Rate;
        }

        /// <see cref= "Velvivel.IC.RCNet.TTEditor.UserControls.Method.MethodPart.OnCopyFromSerializer" />
        protected override void OnCopyFromSerializer(object serObj)
        {
            base.OnCopyFromSerializer(serObj);

            // The serializer object must be a SerializerFillType, the type produced by
            // CreateSerializerObject, or this cast throws.
            SerializerFillType ser = (SerializerFillType)serObj;
            this.CylinderVolume = ser.CylinderVolume;
            this.Index = ser.Index;
            this.Port = ser.Port;
            this.Rate = ser.Rate;
        }

        /// <see cref= "Velvivel.IC.RCNet.TTEditor.UserControls.Method.MethodPart.OnCopyToSerializer" />
        protected override void OnCopyToSerializer(object serObj)
        {
            base.OnCopyToSerializer(serObj);

            // Writes the same four fields that OnCopyFromSerializer reads back. Adding a property
            // means adding it to both methods and to the serializer class.
            SerializerFillType ser = (SerializerFillType)serObj;
            ser.CylinderVolume = this.CylinderVolume;
            ser.Index = this.Index;
            ser.Port = this.Port;
            ser.Rate = this.Rate;
        }

        #endregion // protected methods
    }
}
