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
    /// Capsulation object for TTAliasSyringeAspirate Entry
    /// </summary>
    public class AliasAspirateType : MethodPart, IAliasAspirateType
    {
        #region constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="AliasAspirateType" /> class.
        /// </summary>
        /// <param name="root">The root method. This parameter should not be null</param>
        /// <param name="type">Type of the data.</param>
        public AliasAspirateType(MethodBaseType root, MethodPart.DataType type)
            : base(root, type)
        {
            // Unit setup runs after the base constructor, so the root and data type are already
            // set.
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
        public AliasAspirateType(MethodBaseType root, MethodPart lower, MethodPart upper, MethodPart fullDefault, MethodPart defaultData)
            : base(root, lower, upper, fullDefault, defaultData)
        {
            // The secure range constructor sets up units the same way as the plain constructor.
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
                // The cast throws when the owning method is not a FlexCubeMethod.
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


        /// <summary>
        /// Stored as the enum, while AliasAspirate keeps the same setting as an integer, so values
        /// are cast when they pass between the two.
        /// </summary>
        private TTAliasSyringeVolumeInput volumeInput;
        /// <summary>
        /// Gets or sets the alias syringe volume input.
        /// </summary>
        /// <value>The alias syringe volume input.</value>
        public TTAliasSyringeVolumeInput VolumeInput
        {
            get
            {
                return volumeInput;
            }
            set
            {
                if (volumeInput != value)
                {
                    volumeInput = value;
                    OnPropertyChanged("VolumeInput");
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
            return new SerializerAliasAspirateType();
        }

        /// <summary>
        /// Called when object should copy all data from another object.
        /// </summary>
        /// <param name="src">The source to copy all data.</param>
        protected override void OnCopyFrom(IBusinessObject src)
        {
            base.OnCopyFrom(src);
            // The cast throws when src is not an AliasAspirateType.
            AliasAspirateType sourceObject = (AliasAspirateType)src;
            // Volume input is copied first. Each setter raises its own change event, so listeners
            // may see the new input before the new volume arrives.
            this.VolumeInput = sourceObject.VolumeInput;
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
            // Unlike AliasAspirate, the volume here is loaded with no FromSerInt conversion.
            SerializerAliasAspirateType sourceObject = (SerializerAliasAspirateType)serObj;
            this.VolumeInput = sourceObject.VolumeInput;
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
            // The save form must match OnCopyFromSerializer field for field so that a save and
            // reload round trip keeps every value.
            SerializerAliasAspirateType saveObject = (SerializerAliasAspirateType)serObj;
            saveObject.VolumeInput = this.VolumeInput;
            saveObject.SyringeSpeed = this.SyringeSpeed;
            saveObject.SyringePort = this.SyringePort;
            saveObject.Volume = this.Volume;
        }
        #endregion
    }

    /// <summary>
    /// Save form for an aspirate part. It has no base serializer and keeps port, speed and volume
    /// input as enum values.
    /// </summary>
    [Serializable]
    public class SerializerAliasAspirateType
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
        /// <summary>
        /// Gets or sets the volume input.
        /// </summary>
        /// <value>The volume input.</value>
        public TTAliasSyringeVolumeInput VolumeInput { get; set; }
    }

}
