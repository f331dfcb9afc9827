using System;
using System.Xml.Serialization;
using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;
using Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Alias;
using Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Alias.Syringe;


//////////////////////////////////////////////////////////////////////////////
// Alias-Entries
//////////


namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.Syringe
{
    /// <summary>
    /// Capsulation object for TTAliasSyringeDispense Entry
    /// </summary>
    public class AliasDispenseType : MethodPart, IAliasDispenseType
    {
        #region constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="AliasDispenseType" /> class.
        /// </summary>
        /// <param name="root">The root method. This parameter should not be null</param>
        /// <param name="type">Type of the data.</param>
        public AliasDispenseType(MethodBaseType root, MethodPart.DataType type)
            : base(root, type)
        {
            // Unit setup runs after the base constructor has stored the root and data type, so it
            // can rely on them.
            SetupUnits();
        }


        /// <summary>
        /// Defines the secure range constructor of this class.
        /// </summary>
        /// <param name="root">The root method. This parameter should not be null.</param>
        /// <param name="lower">The lower.</param>
        /// <param name="upper">The upper.</param>
        /// <param name="fullDefault">The full default.</param>
        /// <param name="defaultData">The default data.</param>
        public AliasDispenseType(MethodBaseType root, MethodPart lower, MethodPart upper, MethodPart fullDefault, MethodPart defaultData)
            : base(root, lower, upper, fullDefault, defaultData)
        {
            // The secure range constructor sets up units the same way, so range copies and plain
            // instances behave alike.
            SetupUnits();
        }
        #endregion

        #region properties

        /// <summary>
        ///  Gets the root
        /// </summary>
        [IncludeIntoReport(false)]
        [NoLimitCheck(true)]
        public FlexCubeMethod Root
        {
            get
            {
                // The cast throws an InvalidCastException when this part belongs to a method that
                // is not a FlexCubeMethod, so such a part cannot be built into another method
                // kind.
                return (FlexCubeMethod)base.Root;
            }
        }
        private TTAliasSyringePort port;
        /// <summary>
        /// Gets or sets the alias syringe port.
        /// </summary>
        /// <value>The alias syringe port.</value>
        public TTAliasSyringePort SyringePort
        {
            get
            {
                return port;
            }
            set
            {
                // Assigning the current value again raises no change event, so copying identical
                // data does not mark the method as changed.
                if (port != value)
                {
                    port = value;
                    OnPropertyChanged("SyringePort");
                }
            }
        }
        private TTAliasSyringeSpeed speed;
        /// <summary>
        /// Gets or sets the alias syringe speed.
        /// </summary>
        /// <value>The alias syringe speed.</value>
        public TTAliasSyringeSpeed SyringeSpeed
        {
            get
            {
                return speed;
            }
            set
            {
                if (speed != value)
                {
                    speed = value;
                    OnPropertyChanged("SyringeSpeed");
                }
            }
        }

        /// <summary>
        /// Volume is a plain integer in µL with no range check in this class; limits come from the
        /// secure range objects.
        /// </summary>
        private int volume;
        /// <summary>
        /// Gets or sets the alias syringe volume.
        /// </summary>
        /// <value>The alias syringe volume.</value>
        public int Volume
        {
            get
            {
                return volume;
            }
            set
            {
                if (volume != value)
                {
                    volume = value;
                    OnPropertyChanged("Volume");
                }
            }
        }
        
        #endregion

        #region methods
        /// <summary>
        /// Creates the serializer object.
        /// </summary>
        /// <returns>The created serializer object.</returns>
        protected override object CreateSerializerObject()
        {
            // The serializer object has no base serializer type, so only the fields copied below
            // are saved for this part.
            return new SerializerAliasDispenseType();
        }

        /// <summary>
        /// Called when object should copy all data from another object.
        /// </summary>
        /// <param name="src">The source to copy all data.</param>
        protected override void OnCopyFrom(IBusinessObject src)
        {
            base.OnCopyFrom(src);
            // The cast throws when src is of another type; callers must pass an AliasDispenseType.
            AliasDispenseType sourceObject = (AliasDispenseType)src;
            
            // Each assignment goes through the property setter, so only values that differ raise a
            // change event.
            this.SyringeSpeed = sourceObject.SyringeSpeed;
            this.SyringePort = sourceObject.SyringePort;
            this.Volume = sourceObject.Volume;
        }

        /// <summary>
        /// Called when object should copy from serializer object.
        /// </summary>
        /// <param name="serObj">The source serializer object.</param>
        protected override void OnCopyFromSerializer(object serObj)
        {
            base.OnCopyFromSerializer(serObj);
            // The saved enum values are taken as they stand; an enum value that is not defined is
            // stored without a check.
            SerializerAliasDispenseType sourceObject = (SerializerAliasDispenseType)serObj;

            this.SyringeSpeed = sourceObject.SyringeSpeed;
            this.SyringePort = sourceObject.SyringePort;
            this.Volume = sourceObject.Volume;
        }

        /// <summary>
        /// Called when object should copy to serializer object.
        /// </summary>
        /// <param name="serObj">The destination serializer object.</param>
        protected override void OnCopyToSerializer(object serObj)
        {
            base.OnCopyToSerializer(serObj);
            // The save form has to hold every property copied in OnCopyFromSerializer, or a save
            // followed by a load loses data.
            SerializerAliasDispenseType saveObject = (SerializerAliasDispenseType)serObj;

            saveObject.SyringeSpeed = this.SyringeSpeed;
            saveObject.SyringePort = this.SyringePort;
            saveObject.Volume = this.Volume;
        }
        #endregion
    }

    /// <summary>
    /// Save form for a dispense part. Port and speed are stored as enum values, unlike the time
    /// table entries, which store integers.
    /// </summary>
    [Serializable]
    public class SerializerAliasDispenseType
    {
        /// <summary>
        /// Gets or sets the syringe port.
        /// </summary>
        /// <value>The syringe port.</value>
        public TTAliasSyringePort SyringePort { get; set; }
        /// <summary>
        /// Gets or sets the speed.
        /// </summary>
        /// <value>The speed.</value>
        public TTAliasSyringeSpeed SyringeSpeed { get; set; }
        /// <summary>
        /// Gets or sets the volume.
        /// </summary>
        /// <value>The volume.</value>
        public int Volume { get; set; }
    }
}
