using System;

using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino
{
    #region Serializer
    /// <summary>
    /// The serializer class for <see cref="ChangePort"/>
    /// </summary>
    [Serializable()]
    public class SerializerChangePort :  TTEditor.UserControls.Method.SerializerTimeTableEntryBaseType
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
    /// Implements the abstract <see cref="TimeTableEntryBaseType"/> class.
    /// Describes the dosino 'change port' module.
    /// </summary>
    public sealed class ChangePort : TTEditor.UserControls.Method.TimeTableEntryBaseType, TimeTable.UserControls.Dosino.ITTChangePort
    {
        #region constats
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
            // Getter returns the stored value unchanged; every range or limit check happens
            // outside this class.
            get { return this.cylinderVolume; }
            // Change notification is raised only when the value really differs, so writing back
            // the same cylinder volume (as the copy methods do) fires no event.
            set { if (this.cylinderVolume != value) { this.cylinderVolume = value; this.OnPropertyChanged("CylinderVolume"); } }
        }
        /// <summary>
        /// Gets/ sets the index
        /// </summary>
        public Int32 Index
        {
            get { return this.index; }
            // Same guard as above: repeating the current index raises no PropertyChanged.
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
                // Port change is notified only on a real difference; setting an equal port is a
                // no-op.
                if (this.port != value) { this.port = value; this.OnPropertyChanged("Port"); }
            }
        }
        #endregion

        #region construction
        /// <summary>
        /// Constructs a new <see cref="ChangePort"/> object.
        /// </summary>
        /// <param name="root">the root <see cref="MethodBaseType"/> object</param>
        /// <param name="type">the type of the <see cref="TimeTableEntryBaseType"/> object</param>
        public ChangePort(
            UserControls.Method.MethodBaseType root,
            Method.MethodPart.DataType type)
            : base(root, type)
        { }

        /// <summary>
        /// Constructs a new <see cref="TimeTableEntryBaseType"/> object.
        /// Used to build a dynamic generated object.
        /// </summary>
        /// <param name="root">the root <see cref="MethodBaseType"/> object</param>
        /// <param name="lower">the lower limit</param>
        /// <param name="upper">the upper limit</param>
        /// <param name="fullDefault">the full default constructed object</param>
        /// <param name="defaultData">the default object</param>
        public ChangePort(
            Method.MethodBaseType root,
            UserControls.Method.TimeTableEntryBaseType lower,
            UserControls.Method.TimeTableEntryBaseType upper,
            UserControls.Method.TimeTableEntryBaseType fullDefault,
            UserControls.Method.TimeTableEntryBaseType defaultData)
            : base(root, lower, upper, fullDefault, defaultData) 
        { }
        #endregion

        #region base class overloads
        /// <summary>
        /// Creates a new serialization object
        /// </summary>
        protected override object CreateSerializerObject()
        {
            // Returns the ChangePort-specific serializer so OnCopyToSerializer and
            // OnCopyFromSerializer can cast it to SerializerChangePort.
            return new SerializerChangePort();
        }

        /// <summary>
        /// Called from <see cref="BusinessObject.CopyFrom"/> after copying of all basic values.
        /// Used to copy the values of the inherited object.
        /// </summary>
        /// <param name="src">the source object</param>
        protected override void OnCopyFrom(IBusinessObject src)
        {
            // Base values are copied first; only then are the dosino-specific fields layered on
            // top.
            base.OnCopyFrom(src);
            // Precondition: src must be a ChangePort. With the 'as' cast any other type gives
            // null, and the next line then throws NullReferenceException.
            var c = src as ChangePort;

            // Assigning through the properties, not the fields, so each value that actually
            // changes raises its own PropertyChanged.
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
            // Basic entry values are restored before the three dosino fields below.
            base.OnCopyFromSerializer(serObj);

            // Expects the object built by CreateSerializerObject; a different serializer type
            // yields null here and the property reads below throw.
            var c = serObj as SerializerChangePort;

            // check the infrastructure
            if (this.ContainsInfrastructureData)
            {
                // With infrastructure data present, each stored integer is passed through
                // FromSerInt before it is assigned.
                this.CylinderVolume = FromSerInt(c.CylinderVolume);
                this.Index = FromSerInt(c.Index);
                this.Port = FromSerInt(c.Port);
            }
            else
            {
                // Without infrastructure data the stored integers are taken exactly as serialized.
                this.CylinderVolume = c.CylinderVolume;
                this.Index = c.Index;
                this.Port = c.Port;
            }
        }

        /// <summary>
        /// Called from <see cref="SerializeableBusinessObject.CopyToSerializer"/> after copying of all basic values
        /// Used to copy the values of the inherited object
        /// </summary>
        /// <param name="serObj">the serializer object to use</param>
        protected override void OnCopyToSerializer(object serObj)
        {
            // Base fields are written to the serializer first, then the three values of this step.
            base.OnCopyToSerializer(serObj);

            var c = serObj as SerializerChangePort;
            
            // Values are written unconverted; no FromSer-style step is applied on the way out.
            c.CylinderVolume = this.CylinderVolume;
            c.Index = this.Index;
            c.Port = this.Port;
        }

        /// <summary>
        /// returns the formatted parameters 
        /// </summary>
        /// <returns>The formatted string for the method view</returns>
        protected override string GetParameter()
        {
            // Text is index then port. The index part carries a trailing ", " as separator and the
            // port part carries none, because it is last. With Index 2 and Port 3 the arguments
            // are "2, " and "3".
            return
                string.Format(FlexCubeMethodResources.String_TTDosinoParameterIndex, this.Index.ToString() + ", ") +
                string.Format(FlexCubeMethodResources.String_TTDosinoParameterPort, this.Port.ToString() ?? "");
        }
        #endregion
    }
}
