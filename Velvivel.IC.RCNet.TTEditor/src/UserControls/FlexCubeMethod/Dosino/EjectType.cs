using System;

using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino
{
    #region Serializer
    /// <summary>
    /// The serializer class for <see cref="EjectType"/>
    /// </summary>
    [Serializable()]
    public class SerializerEjectType
    {
        /// <summary>
        /// Gets / sets the cylinder volume
        /// </summary>
        public Int32 CylinderVolume { get; set; }

        /// <summary>
        /// Gets / sets the index
        /// </summary>
        public Int32 Index { get; set; }

        /// <summary>
        /// Gets / sets the port
        /// </summary>
        public Int32 Port { get; set; }

        /// <summary>
        /// gets/ sets the rate
        /// </summary>
        public double Rate { get; set; }
    }
    #endregion
    
    /// <summary>
    /// Implements the abstract <see cref="MethodPart"/> class.
    /// Describes the method part for the dosino module
    /// </summary>
    public class EjectType : TTEditor.UserControls.Method.MethodPart, IEjectType
    {
        #region constants
        /// <summary>
        /// describing the tolernace for the double rate, in order to avoid circular calls
        /// </summary>
        private const int TOLERANCE = 0;
        #endregion

        #region properties
        /// <summary>
        /// the cylinder volume
        /// </summary>
        private Int32 cylinderVolume;
        /// <summary>
        /// the index
        /// </summary>
        private Int32 index;
        /// <summary>
        /// the port
        /// </summary>
        private Int32 port;
        /// <summary>
        /// the rate
        /// </summary>
        private double rate;
        #endregion

        #region public
        /// <summary>
        /// Gets/ sets the cylinder volume
        /// </summary>
        public Int32 CylinderVolume
        {
            // Getter returns the stored cylinder volume unchanged.
            get { return this.cylinderVolume; }
            // Notifies only when the cylinder volume actually changes.
            set { if (this.cylinderVolume != value) { this.cylinderVolume = value; this.OnPropertyChanged("CylinderVolume"); } }
        }
        /// <summary>
        /// Gets/ sets the index
        /// </summary>
        public Int32 Index
        {
            get { return this.index; }
            // Index notification is raised only on an actual change.
            set { if (this.index != value) { this.index = value; this.OnPropertyChanged("Index"); } }
        }
        /// <summary>
        /// Gets/ sets the port
        /// </summary>
        public Int32 Port 
        {
            get { return this.port; }
            set 
            {
                // Port notification is raised only on an actual change.
                if (this.port != value) { this.port = value; this.OnPropertyChanged("Port"); }
            }
        }
        /// <summary>
        /// Gets/ sets the rate in ml/min
        /// </summary>
        public double Rate
        {
            get { return this.rate; }
            // TOLERANCE 0 means any rate difference updates and notifies. A NaN comparison is
            // false, so such a value is not stored.
            set { if (Math.Abs(this.rate - value) > EjectType.TOLERANCE) { this.rate = value; this.OnPropertyChanged("Rate"); } }
        }

        /// <summary>
        /// Gets the root flex cube method object
        /// </summary>
        [Method.IncludeIntoReport(false)]
        [Method.NoLimitCheck(true)]
        public new FlexCubeMethod Root { get { return (FlexCubeMethod)base.Root; } }
        #endregion

        #region construction
        /// <summary>
        /// Constructs a new <see cref="EjectType"/> object.
        /// </summary>
        /// <param name="root">the root object</param>
        /// <param name="type">the type of the method part</param>
        public EjectType(
            UserControls.Method.MethodBaseType root,
            Method.MethodPart.DataType type)
            : base(root, type)
        {
            // SetupUnits runs after the base constructor.
            this.SetupUnits();
        }

        /// <summary>
        /// Constructs a new <see cref="MethodPart"/> object.
        /// Used to build a dynamic generated object.
        /// </summary>
        /// <param name="root">the root</param>
        /// <param name="lower">the lower limit</param>
        /// <param name="upper">the upper limit</param>
        /// <param name="fullDefault">the full constructed default object</param>
        /// <param name="defaultData">default object</param>
        /// <see cref="Method.MethodPart"/>
        public EjectType(UserControls.Method.MethodBaseType root, UserControls.Method.MethodPart lower,
                             UserControls.Method.MethodPart upper, UserControls.Method.MethodPart fullDefault,
                             UserControls.Method.MethodPart defaultData)
            : base(root, lower, upper, fullDefault, defaultData)
        {
            // Dynamic constructor does the same unit setup.
            this.SetupUnits();
        }
        #endregion

        #region protected/ overrides
        /// <summary>
        /// overloads the <see cref="MethodPart.CreateSerializerObject"/> method
        /// </summary>
        protected override object CreateSerializerObject()
        {
            // Supplies SerializerEjectType, which derives from no base serializer type.
            return new SerializerEjectType();
        }

        /// <summary>
        /// Called from <see cref="BusinessObject.CopyFrom"/> after copying of all basic values.
        /// Used to copy the values of the inherited object.
        /// </summary>
        /// <param name="src">the source object</param>
        protected override void OnCopyFrom(IBusinessObject src)
        {
            // Base values first, then the four Eject fields.
            base.OnCopyFrom(src);
            // Precondition: src is an EjectType; otherwise c is null and the reads below throw.
            var c = src as EjectType;

            // Assigning via properties so that each real change is notified.
            this.CylinderVolume = c.CylinderVolume;
            this.Index = c.Index;
            this.Port = c.Port;
            this.Rate = c.Rate;
        }

        /// <summary>
        /// Called from <see cref="SerializeableBusinessObject.CopyFromSerializer"/> after copying of all basic values
        /// Used to copy the values of the inherited object
        /// </summary>
        /// <param name="serObj">the serializer object to use</param>
        protected override void OnCopyFromSerializer(object serObj)
        {
            // Base restore first; the rate and the integers are assigned as stored, with no
            // FromSer step.
            base.OnCopyFromSerializer(serObj);
            // Expects the SerializerEjectType created above.
            var c = serObj as SerializerEjectType;

            this.CylinderVolume = c.CylinderVolume;
            this.Index = c.Index;
            this.Port = c.Port;
            this.Rate = c.Rate;
        }

        /// <summary>
        /// Called from <see cref="SerializeableBusinessObject.CopyToSerializer"/> after copying of all basic values
        /// Used to copy the values of the inherited object
        /// </summary>
        /// <param name="serObj">the serializer object to use</param>
        protected override void OnCopyToSerializer(object serObj)
        {
            // Base fields are written first, then the four Eject values.
            base.OnCopyToSerializer(serObj);
            // Relies on the object coming from CreateSerializerObject.
            var c = serObj as SerializerEjectType;

            c.CylinderVolume = this.CylinderVolume;
            c.Index = this.Index;
            c.Port = this.Port;
            c.Rate = this.Rate;
        }
        #endregion
    }
}
