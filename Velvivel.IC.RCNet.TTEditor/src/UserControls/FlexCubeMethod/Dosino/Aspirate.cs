using System;

using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;
using Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Dosino;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino
{
    #region serializer
    /// <summary>
    /// The serializer class for <see cref="Aspirate"/>
    /// </summary>
    [Serializable()]
    public class SerializerAspirate : TTEditor.UserControls.Method.SerializerTimeTableEntryBaseType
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

        /// <summary>
        /// gets/ sets the volume
        /// </summary>
        public double Volume { get; set; }

        /// <summary>
        /// gets/ sets the volume input
        /// </summary>
        public Int32 VolumeInput { get; set; }
    }
    #endregion

    /// <summary>
    /// Implements the abstract <see cref="TimeTableEntryBaseType"/> class.
    /// Describes the dosino 'aspirate' module.
    /// </summary>
    public sealed class Aspirate : TTEditor.UserControls.Method.TimeTableEntryBaseType, ITTAspirate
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
        /// <summary>
        /// the volume
        /// </summary>
        private double volume;
        /// <summary>
        /// the volume input
        /// </summary>
        private Int32 volumeInput;
        #endregion
        #region public

        /// <summary>
        /// Gets/ sets the cylinder volume
        /// </summary>
        public Int32 CylinderVolume
        {
            // Getter returns the stored cylinder volume unchanged.
            get { return this.cylinderVolume; }
            // Notifies only when the value actually differs.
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
            // TOLERANCE 0 means any difference updates the rate. A NaN on either side makes the
            // comparison false, so the assignment is skipped.
            set { if (Math.Abs(this.rate - value) > Aspirate.TOLERANCE) { this.rate = value; this.OnPropertyChanged("Rate"); } }
        }
        /// <summary>
        /// Gets/ sets the volume
        /// </summary>
        public double Volume
        {
            get { return this.volume; }
            // Volume follows the same rule as Rate: any nonzero difference is stored and notified,
            // and a NaN comparison leaves the old value in place.
            set { if (Math.Abs(this.volume - value) > Aspirate.TOLERANCE) { this.volume = value; this.OnPropertyChanged("Volume"); } }
        }
        /// <summary>
        /// Gets/ sets the volume input
        /// </summary>
        public Int32 VolumeInput
        {
            get { return this.volumeInput; }
            // VolumeInput is held as an Int32 and is interpreted as TTDosinoVolumeInput only when
            // the text is built in GetParameter.
            set { if (this.volumeInput != value) { this.volumeInput = value; this.OnPropertyChanged("VolumeInput"); } }
        }
        #endregion

        #region construction
        /// <summary>
        /// Constructs a new <see cref="Aspirate"/> object.
        /// </summary>
        /// <param name="root">the root <see cref="MethodBaseType"/> object</param>
        /// <param name="type">the type of the <see cref="TimeTableEntryBaseType"/> object</param>
        public Aspirate(UserControls.Method.MethodBaseType root, Method.MethodPart.DataType type)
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
        public Aspirate(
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
            // Supplies SerializerAspirate for the serializer copy methods below.
            return new SerializerAspirate();
        }

        /// <summary>
        /// Called from <see cref="BusinessObject.CopyFrom"/> after copying of all basic values.
        /// Used to copy the values of the inherited object.
        /// </summary>
        /// <param name="src">the source object</param>
        protected override void OnCopyFrom(IBusinessObject src)
        {
            // Base values first, then all six Aspirate fields.
            base.OnCopyFrom(src);
            // Precondition: src is an Aspirate; any other type gives null and the reads below
            // throw.
            var c = src as Aspirate;

            // Each assignment goes through its property, so only the fields that change raise
            // notifications.
            this.CylinderVolume = c.CylinderVolume;
            this.Index = c.Index;
            this.Port = c.Port;
            this.Rate = c.Rate;
            this.Volume = c.Volume;
            this.VolumeInput = c.VolumeInput;
        }

        /// <summary>
        /// Called from <see cref="SerializeableBusinessObject.CopyFromSerializer"/> after copying of all basic values
        /// Used to copy the values of the inherited object
        /// </summary>
        /// <param name="serObj">the serializer object to use</param>
        protected override void OnCopyFromSerializer(object serObj)
        {
            // Basic values are restored before the Aspirate fields.
            base.OnCopyFromSerializer(serObj);

            // Expects a SerializerAspirate; any other object becomes null here.
            var c = serObj as SerializerAspirate;

            // check the infrastructure
            if (this.ContainsInfrastructureData)
            {
                // Infrastructure data path: integers pass through FromSerInt and doubles through
                // FromSerDouble.
                this.CylinderVolume = FromSerInt(c.CylinderVolume);
                this.Index = FromSerInt(c.Index);
                this.Port = FromSerInt(c.Port);
                this.Rate = FromSerDouble(c.Rate);
                this.Volume = FromSerDouble(c.Volume); 
                // VolumeInput goes through FromSerEnum rather than FromSerInt, although it is
                // stored as an Int32.
                this.VolumeInput = FromSerEnum<Int32>(c.VolumeInput);
            }
            else
            {
                // Plain path: all six values are assigned as serialized.
                this.CylinderVolume = c.CylinderVolume;
                this.Index = c.Index;
                this.Port = c.Port;
                this.Rate = c.Rate;
                this.Volume = c.Volume;
                this.VolumeInput = c.VolumeInput;
            }
        }

        /// <summary>
        /// Called from <see cref="SerializeableBusinessObject.CopyToSerializer"/> after copying of all basic values
        /// Used to copy the values of the inherited object
        /// </summary>
        /// <param name="serObj">the serializer object to use</param>
        protected override void OnCopyToSerializer(object serObj)
        {
            // Base fields are written first, then the Aspirate fields.
            base.OnCopyToSerializer(serObj);

            var c = serObj as SerializerAspirate;
            
            // VolumeInput is written as its raw integer; it is not converted to the enum here.
            c.CylinderVolume = this.CylinderVolume;
            c.Index = this.Index;
            c.Port = this.Port;
            c.Rate = this.Rate;
            c.Volume = this.Volume;
            c.VolumeInput = this.VolumeInput;
        }

        /// <summary>
        /// returns the formatted parameters 
        /// </summary>
        /// <returns>The formatted string for the method view</returns>
        protected override string GetParameter()
        {
            // Enum.Parse on a numeric string accepts any Int32, so an undefined value still
            // parses, and its ToString then shows the number instead of a name.
            var volIn = (TTDosinoVolumeInput)Enum.Parse(typeof(TTDosinoVolumeInput), this.VolumeInput.ToString());
            // Rate text ends in ", " because the volume-input part always follows it. With Rate 5
            // the rate argument is "5 ml/min, ".
            var res = string.Format(FlexCubeMethodResources.String_TTDosinoParameterIndex, this.Index.ToString() + ", ") +
                      string.Format(FlexCubeMethodResources.String_TTDosinoParameterPort, this.Port.ToString() + ", ") +
                      string.Format(FlexCubeMethodResources.String_TTDosinoParameterRate, string.Format("{0} ml/min, ", this.Rate)) +
                      string.Format(FlexCubeMethodResources.String_TTDosinoParameterVolumeInput, volIn.ToString());

            // The volume is shown only when the input mode is Volume; in every other mode it is
            // left out of the text.
            if (volIn == TTDosinoVolumeInput.Volume)
            {
                // Prefixing ", " here keeps the separator off the end of the string when no volume
                // part is appended.
                res += ", " +
                       string.Format(FlexCubeMethodResources.String_TTDosinoParameterVolume, string.Format("{0}", this.Volume));
            }

            // Result has four parts, or five when the mode is Volume.
            return res;
        }
        #endregion
    }
}
