/*
 * Holds the syringe dispense settings of a timetable entry (port, speed and volume, all ints) and
 * builds the entry's parameter text from them. Each setter raises a change notification only when
 * the value really changes. Values move between instances through OnCopyFrom, and to and from the
 * SerializerAliasDispense made by CreateSerializerObject through OnCopyToSerializer and
 * OnCopyFromSerializer. Each of these calls its base first, so the base entry state is copied
 * before the three fields. Port and speed are kept as plain ints and only turned into
 * TTAliasSyringePort and TTAliasSyringeSpeed when the parameter text is built.
 */
using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;
using Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable;
using Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Alias;
using Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Alias.Syringe;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.Syringe
{
    /// <summary>
    /// BO for the syringe alias dispense timetable entry
    /// </summary>
    public sealed class AliasDispense : TimeTableEntryBaseType, ITTAliasDispense
    {
        #region private members

        /// <summary>
        /// Syringe port
        /// </summary>
        private int port;

        /// <summary>
        /// Syringe speed
        /// </summary>
        private int speed;

        /// <summary>
        /// Syringe volume
        /// </summary>
        private int volume;

        #endregion // private members

        #region constructor / destructor

        /// <see cref="Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.Syringe.AliasDispense"/>
        /// <typeparam name="FlexCubeMethod">Parent</typeparam>
        public AliasDispense(MethodBaseType root, DataType type)
            : base(root, type)
        {           
        }

        /// <see cref="Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.Syringe.AliasDispense"/>
        /// <typeparam name="FlexCubeMethod">Parent</typeparam>
        public AliasDispense(MethodBaseType root, TimeTableEntryBaseType lower, TimeTableEntryBaseType upper,
                            TimeTableEntryBaseType fullDefault, TimeTableEntryBaseType defaultData)
            : base(root, lower, upper, fullDefault, defaultData)
        {            
        }

        #endregion // constructor / destructor

        #region public properties

        /// <summary>
        /// Gets the root
        /// </summary>
        [IncludeIntoReport(false)]
        [NoLimitCheck(true)]
        public new FlexCubeMethod Root
        {
            // The cast throws InvalidCastException when the root given to the constructor is a
            // MethodBaseType other than FlexCubeMethod.
            get { return (FlexCubeMethod)base.Root; }
        }

        /// <see cref="Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Alias.Syringe.ITTAliasDispense.SyringePort"/>
        public int SyringePort
        {
            get
            {
                return this.port;
            }
            set
            {
                // Equal values are ignored, so assigning the same port again, as the copy methods
                // may do, raises no SyringePort change notification.
                if (this.port != value)
                {
                    this.port = value;
                    OnPropertyChanged("SyringePort");
                }
            }
        }

        /// <see cref="Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Alias.Syringe.ITTAliasDispense.SyringeSpeed"/>
        public int SyringeSpeed
        {
            get
            {
                return this.speed;
            }
            set
            {
                if (this.speed != value)
                {
                    this.speed = value;
                    OnPropertyChanged("SyringeSpeed");
                }
            }
        }

        /// <see cref="Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Alias.Syringe.ITTAliasDispense.Volume"/>
        public int Volume
        {
            get
            {
                return this.volume;
            }
            set
            {
                // Same guard as the other setters: only a real change stores the value and
                // notifies.
                if (this.volume != value)
                {
                    this.volume = value;
                    OnPropertyChanged("Volume");
                }
            }
        }

        #endregion // public properties

        #region public methods

        /// <see cref="Velvivel.IC.RCNet.TTEditor.UserControls.Method.MethodPart.CreateSerializerObject"/>
        protected override object CreateSerializerObject()
        {
            // OnCopyToSerializer and OnCopyFromSerializer cast to this type, so the object created
            // here must stay a SerializerAliasDispense.
            return new SerializerAliasDispense();
        }

        /// <see cref="Velvivel.IC.RCNet.TTEditor.UserControls.Method.TimeTableEntryBaseType.GetParameter"/>
        protected override string GetParameter()
        {
            // Enum.Parse gets the number as text, so an int that names no member still parses to
            // that numeric value instead of failing.
            TTAliasSyringeSpeed ttAliasSyringeSpeed = (TTAliasSyringeSpeed)System.Enum.Parse(typeof(TTAliasSyringeSpeed), SyringeSpeed.ToString());
            TTAliasSyringePort ttSyringePort = (TTAliasSyringePort)System.Enum.Parse(typeof(TTAliasSyringePort), SyringePort.ToString());

            // Only the Needle port adds the speed text. For example, Volume 50 on Needle gives the
            // dispense text with "50 µL" and the port name, followed by the speed parameter. Any
            // other port stops after volume and port.
            if (ttSyringePort != TTAliasSyringePort.Needle)
            {               
                // Volume is printed as an integer with a µL suffix, and the port as its enum name,
                // or as its number when no member matches.
                return string.Format(FlexCubeMethodResources.String_TTAliasSyringeDispenseWithParameters, string.Format("{0} µL", Volume), string.Format("{0}", ttSyringePort));
            }
            else
            {
                return string.Format(FlexCubeMethodResources.String_TTAliasSyringeDispenseWithParameters, string.Format("{0} µL", Volume), string.Format("{0}", ttSyringePort))
                + string.Format(FlexCubeMethodResources.String_TTAliasSyringeSpeedParameter, string.Format("{0}", ttAliasSyringeSpeed));
            }
        }

        /// <see cref="Velvivel.IC.RCNet.TTEditor.UserControls.Method.MethodPart.OnCopyFrom"/>
        protected override void OnCopyFrom(IBusinessObject src)
        {
            base.OnCopyFrom(src);

            // Throws InvalidCastException if src is not an AliasDispense, after the base copy has
            // already run.
            AliasDispense typed = (AliasDispense)src;
            // Going through the setters means only the fields that differ from src raise change
            // notifications.
            this.SyringeSpeed = typed.SyringeSpeed;
            this.SyringePort = typed.SyringePort;
            this.Volume = typed.Volume;
        }

        /// <see cref="Velvivel.IC.RCNet.TTEditor.UserControls.Method.MethodPart.OnCopyFromSerializer"/>
        protected override void OnCopyFromSerializer(object serObj)
        {
            base.OnCopyFromSerializer(serObj);

            SerializerAliasDispense typed = (SerializerAliasDispense)serObj;
            // Speed and port are read the same way in both branches. Only Volume is passed through
            // BusinessObject.FromSerInt when the entry holds infrastructure data.
            if (this.ContainsInfrastructureData)
            {
                this.SyringeSpeed = typed.SyringeSpeed;
                this.SyringePort = typed.SyringePort;
                this.Volume = BusinessObject.FromSerInt(typed.Volume);
            }
            else
            {
                this.SyringeSpeed = typed.SyringeSpeed;
                this.SyringePort = typed.SyringePort;
                this.Volume = typed.Volume;
            }
        }

        /// <see cref="Velvivel.IC.RCNet.TTEditor.UserControls.Method.MethodPart.OnCopyToSerializer"/>
        protected override void OnCopyToSerializer(object serObj)
        {
            base.OnCopyToSerializer(serObj);

            // The values are written raw in every case, with no counterpart to the FromSerInt step
            // used when reading.
            SerializerAliasDispense typed = (SerializerAliasDispense)serObj;
            typed.SyringeSpeed = this.SyringeSpeed;
            typed.SyringePort = this.SyringePort;
            typed.Volume = this.Volume;
        }

        #endregion // public methods
    }

    /// <summary>
    /// Serializer for the SyringeAliasDispense BO
    /// </summary>
    [System.Serializable]
    public class SerializerAliasDispense : SerializerTimeTableEntryBaseType
    {
        /// <summary>
        /// Gets / sets the syringe port
        /// </summary>
        public int SyringePort { get; set; }

        /// <summary>
        /// Gets / sets the syringe speed
        /// </summary>
        public int SyringeSpeed { get; set; }

        /// <summary>
        /// Gets / sets the volume
        /// </summary>
        public int Volume { get; set; }
    }
}
