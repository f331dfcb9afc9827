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
    /// Capsulation object for TTAliasSyringeEject Entry
    /// </summary>
    public class AliasEjectType : MethodPart, IAliasEjectType
    {
        #region constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="AliasEjectType" /> class.
        /// </summary>
        /// <param name="root">The root method. This parameter should not be null</param>
        /// <param name="type">Type of the data.</param>
        public AliasEjectType(MethodBaseType root, MethodPart.DataType type)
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
        public AliasEjectType(MethodBaseType root, MethodPart lower, MethodPart upper, MethodPart fullDefault, MethodPart defaultData)
            : base(root, lower, upper, fullDefault, defaultData)
        {
            // The secure range constructor sets up units the same way as the plain constructor.
            SetupUnits();
        }
        #endregion

        #region properties
        /// <summary>
        /// Unlike AliasEject, this part keeps the port as an enum, so values go through a cast when
        /// they pass between the two.
        /// </summary>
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
        #endregion

        #region methods
        /// <summary>
        /// Creates the serializer object.
        /// </summary>
        /// <returns>The created serializer object.</returns>
        protected override object CreateSerializerObject()
        {
            return new SerializerAliasEjectType();
        }

        /// <summary>
        /// Called when object should copy all data from another object.
        /// </summary>
        /// <param name="src">The source to copy all data.</param>
        protected override void OnCopyFrom(IBusinessObject src)
        {
            base.OnCopyFrom(src);
            // The cast throws when src is not an AliasEjectType.
            AliasEjectType sourceObject = (AliasEjectType)src;
            
            this.SyringeSpeed = sourceObject.SyringeSpeed;
            this.SyringePort = sourceObject.SyringePort;
        }

        /// <summary>
        /// Called when object should copy from serializer object.
        /// </summary>
        /// <param name="serObj">The source serializer object.</param>
        protected override void OnCopyFromSerializer(object serObj)
        {
            base.OnCopyFromSerializer(serObj);
            // Eject parts have no volume, so only speed and port are restored.
            SerializerAliasEjectType sourceObject = (SerializerAliasEjectType)serObj;

            this.SyringeSpeed = sourceObject.SyringeSpeed;
            this.SyringePort = sourceObject.SyringePort;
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
            SerializerAliasEjectType saveObject = (SerializerAliasEjectType)serObj;

            saveObject.SyringeSpeed = this.SyringeSpeed;
            saveObject.SyringePort = this.SyringePort;
        }
        #endregion
    }

    /// <summary>
    /// Save form for an eject part. It has no base serializer and stores enum values directly.
    /// </summary>
    [Serializable]
    public class SerializerAliasEjectType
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
    }
}
