using System;

using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino
{
    #region Serializer
    /// <summary>
    /// The serializer class for <see cref="EmptyType"/>
    /// </summary>
    [Serializable()]
    public class SerializerEmptyType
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
    }
    #endregion
    
    /// <summary>
    /// Implements the abstract <see cref="MethodPart"/> class.
    /// Describes the method part for the dosino module
    /// </summary>
    public class EmptyType : TTEditor.UserControls.Method.MethodPart, IEmptyType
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
        /// Gets the root flex cube method object
        /// </summary>
        [Method.IncludeIntoReport(false)]
        [Method.NoLimitCheck(true)]
        public new FlexCubeMethod Root { get { return (FlexCubeMethod)base.Root; } }
        #endregion

        #region construction
        /// <summary>
        /// Constructs a new <see cref="EmptyType"/> object.
        /// </summary>
        /// <param name="root">the root object</param>
        /// <param name="type">the type of the method part</param>
        public EmptyType(
            UserControls.Method.MethodBaseType root,
            Method.MethodPart.DataType type)
            : base(root, type)
        {
            // SetupUnits runs after base construction.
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
        public EmptyType(UserControls.Method.MethodBaseType root, UserControls.Method.MethodPart lower,
                             UserControls.Method.MethodPart upper, UserControls.Method.MethodPart fullDefault,
                             UserControls.Method.MethodPart defaultData)
            : base(root, lower, upper, fullDefault, defaultData)
        {
            // Dynamic constructor performs the same unit setup, so both construction paths end in
            // the same state.
            this.SetupUnits();
        }
        #endregion

        #region protected/ overrides
        /// <summary>
        /// overloads the <see cref="MethodPart.CreateSerializerObject"/> method
        /// </summary>
        protected override object CreateSerializerObject()
        {
            // Supplies SerializerEmptyType, which derives from no base serializer type.
            return new SerializerEmptyType();
        }

        /// <summary>
        /// Called from <see cref="BusinessObject.CopyFrom"/> after copying of all basic values.
        /// Used to copy the values of the inherited object.
        /// </summary>
        /// <param name="src">the source object</param>
        protected override void OnCopyFrom(IBusinessObject src)
        {
            // Base values first, then the three dosino fields.
            base.OnCopyFrom(src);
            // Precondition: src is an EmptyType; any other type gives null and the reads throw.
            var c = src as EmptyType;

            // Assigning through properties so each real change is notified.
            this.CylinderVolume = c.CylinderVolume;
            this.Index = c.Index;
            this.Port = c.Port;
        }

        /// <summary>
        /// Called from <see cref="SerializeableBusinessObject.CopyFromSerializer"/> after copying of all basic values
        /// Used to copy the values of the inherited object
        /// </summary>
        /// <param name="serObj">the serializer object to use</param>
        protected override void OnCopyFromSerializer(object serObj)
        {
            // Base restore first; there is no infrastructure conversion here, so values are
            // assigned as stored.
            base.OnCopyFromSerializer(serObj);
            // Expects the SerializerEmptyType created above.
            var c = serObj as SerializerEmptyType;

            this.CylinderVolume = c.CylinderVolume;
            this.Index = c.Index;
            this.Port = c.Port;
        }

        /// <summary>
        /// Called from <see cref="SerializeableBusinessObject.CopyToSerializer"/> after copying of all basic values
        /// Used to copy the values of the inherited object
        /// </summary>
        /// <param name="serObj">the serializer object to use</param>
        protected override void OnCopyToSerializer(object serObj)
        {
            // Base fields are written first, then the three values of this part.
            base.OnCopyToSerializer(serObj);
            // Relies on the object coming from CreateSerializerObject.
            var c = serObj as SerializerEmptyType;

            c.CylinderVolume = this.CylinderVolume;
            c.Index = this.Index;
            c.Port = this.Port;
        }
        #endregion
    }
}
