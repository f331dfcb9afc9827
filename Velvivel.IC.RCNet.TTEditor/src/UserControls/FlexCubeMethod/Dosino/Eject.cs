using System;

using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino
{
    #region serializer
    /// <summary>
    /// The serializer class for <see cref="Eject"/>
    /// </summary>
    [Serializable()]
    public class SerializerEject : TTEditor.UserControls.Method.SerializerTimeTableEntryBaseType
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
    /// Implements the abstract <see cref="TimeTableEntryBaseType"/> class.
    /// Describes the dosino 'eject' module.
    /// </summary>
    public sealed class Eject : TTEditor.UserControls.Method.TimeTableEntryBaseType, TimeTable.UserControls.Dosino.ITTEject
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
            // Notifies only when the value differs, so copying equal values stays silent.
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
            // TOLERANCE is 0, so any nonzero difference counts as a change. If either value is
            // NaN, Math.Abs yields NaN, the comparison is false, and the assignment is ignored.
            set { if (Math.Abs(this.rate - value) > Eject.TOLERANCE) { this.rate = value; this.OnPropertyChanged("Rate"); } }
        }

        #endregion

        #region construction
        /// <summary>
        /// Constructs a new <see cref="Eject"/> object.
        /// </summary>
        /// <param name="root">the root <see cref="MethodBaseType"/> object</param>
        /// <param name="type">the type of the <see cref="TimeTableEntryBaseType"/> object</param>
        public Eject(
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
        public Eject(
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
            // Supplies SerializerEject, which the serializer copy methods below cast to.
            return new SerializerEject();
        }

        /// <summary>
        /// Called from <see cref="BusinessObject.CopyFrom"/> after copying of all basic values.
        /// Used to copy the values of the inherited object.
        /// </summary>
        /// <param name="src">the source object</param>
        protected override void OnCopyFrom(IBusinessObject src)
        {
            // Base values first, then the Eject fields, as the summary above describes.
            base.OnCopyFrom(src);
            // Precondition: src is an Eject. The 'as' cast gives null for any other type, and the
            // following reads then throw.
            var c = src as Eject;

            // Assigning via properties so listeners see every field that changes during the copy.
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
            // Basic entry values are restored before the four Eject fields.
            base.OnCopyFromSerializer(serObj);

            // Expects a SerializerEject; any other object becomes null here.
            var c = serObj as SerializerEject;

            // check the infrastructure
            if (this.ContainsInfrastructureData)
            {
                // Infrastructure data path: integers go through FromSerInt and the rate through
                // FromSerDouble before assignment.
                this.CylinderVolume = FromSerInt(c.CylinderVolume);
                this.Index = FromSerInt(c.Index);
                this.Port = FromSerInt(c.Port);
                this.Rate = FromSerDouble(c.Rate);
            }
            else
            {
                // Plain path: stored values are assigned as they are.
                this.CylinderVolume = c.CylinderVolume;
                this.Index = c.Index;
                this.Port = c.Port;
                this.Rate = c.Rate;
            }
        }

        /// <summary>
        /// Called from <see cref="SerializeableBusinessObject.CopyToSerializer"/> after copying of all basic values
        /// Used to copy the values of the inherited object
        /// </summary>
        /// <param name="serObj">the serializer object to use</param>
        protected override void OnCopyToSerializer(object serObj)
        {
            // Base fields are written first, then the Eject fields.
            base.OnCopyToSerializer(serObj);

            // Cast relies on the serializer having been created by CreateSerializerObject above.
            var c = serObj as SerializerEject;
            
            c.CylinderVolume = this.CylinderVolume;
            c.Index = this.Index;
            c.Port = this.Port;
            c.Rate = this.Rate;
        }

        /// <summary>
        /// returns the formatted parameters 
        /// </summary>
        /// <returns>The formatted string for the method view</returns>
        protected override string GetParameter()
        {
            // Parts are joined in the order index, port, rate. Every part except the last ends in
            // ", ". The rate is formatted with the current culture, so 2.5 appears as "2.5 ml/min"
            // or "2,5 ml/min" depending on the decimal separator.
            return
                string.Format(FlexCubeMethodResources.String_TTDosinoParameterIndex, this.Index.ToString() + ", ") +
                string.Format(FlexCubeMethodResources.String_TTDosinoParameterPort, this.Port.ToString() + ", ") +
                string.Format(FlexCubeMethodResources.String_TTDosinoParameterRate, string.Format("{0} ml/min", this.Rate));
        }
        #endregion
    }
}
