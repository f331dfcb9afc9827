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
    /// AliasEject TimeTableEntry
    /// </summary>
    public sealed class AliasEject : TimeTableEntryBaseType, ITTAliasEject
    {
        #region constructors


        /// <summary>
        /// Initializes a new instance of the <see cref="AliasEject" /> class.
        /// </summary>
        /// <param name="root">The root. This parameter should not be null</param>
        /// <param name="type">Type of the data.</param>
        public AliasEject(MethodBaseType root, DataType type)
            : base(root, type)
        {
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="AliasEject" /> class
        /// for secure range use.
        /// </summary>
        /// <param name="root">The root. This parameter should not be null.</param>
        /// <param name="lower">The lower.</param>
        /// <param name="upper">The upper.</param>
        /// <param name="fullDefault">The full default.</param>
        /// <param name="defaultData">The default data.</param>
        public AliasEject(MethodBaseType root, TimeTableEntryBaseType lower,TimeTableEntryBaseType upper,
                                TimeTableEntryBaseType fullDefault, TimeTableEntryBaseType defaultData)
            :base(root,lower,upper,fullDefault,defaultData)
        {
        }
        #endregion
        /// <summary>
        ///  Gets the root
        /// </summary>
        [IncludeIntoReport(false)]
        [NoLimitCheck(true)]
        public FlexCubeMethod Root
        {
            get
            {
                return (FlexCubeMethod)base.Root;
            }
        }
        /// <summary>
        /// Port is kept as an integer and turned into a TTAliasSyringePort only when the display
        /// text is built.
        /// </summary>
        private int port;
        /// <summary>
        /// Gets or sets the alias syringe port.
        /// </summary>
        /// <value>The alias syringe port.</value>
        public int SyringePort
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
        /// Speed is kept as an integer and turned into a TTAliasSyringeSpeed only when the display
        /// text is built.
        /// </summary>
        private int speed;
        /// <summary>
        /// Gets or sets the alias syringe speed.
        /// </summary>
        /// <value>The alias syringe speed.</value>
        public int SyringeSpeed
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
        /// Creates the serializer object.
        /// </summary>
        /// <returns>The created serializer object.</returns>
        protected override object CreateSerializerObject()
        {
            return new SerializerAliasEject();
        }

        /// <summary>
        /// Gets the parameter.
        /// </summary>
        /// <returns>The parameter string.</returns>
        protected override string GetParameter()
        {
            // Enum.Parse also accepts a number that no member defines, and the display text then
            // shows that number. It throws only when the string cannot be read as a member name or
            // number.
            TTAliasSyringeSpeed syringeSpeed = (TTAliasSyringeSpeed)TTAliasSyringeSpeed.Parse(typeof(TTAliasSyringeSpeed), this.SyringeSpeed.ToString());
            TTAliasSyringePort syringePort = (TTAliasSyringePort)TTAliasSyringePort.Parse(typeof(TTAliasSyringePort), this.SyringePort.ToString());

            // Only the needle port shows a speed, so eject text for any other port leaves the
            // speed part out.
            if (syringePort != TTAliasSyringePort.Needle)
                return String.Format(FlexCubeMethodResources.String_TTAliasSyringeEjectWithParameters, String.Format("{0}", syringePort));
            else
                return String.Format(FlexCubeMethodResources.String_TTAliasSyringeEjectWithParameters, String.Format("{0}", syringePort)) +
                    String.Format(FlexCubeMethodResources.String_TTAliasSyringeSpeedParameter, String.Format("{0}", syringeSpeed));
        }

        #region copy

        /// <summary>
        /// Called when object should copy all data from another object.
        /// </summary>
        /// <param name="src">The source to copy all data.</param>
        protected override void OnCopyFrom(IBusinessObject src)
        {
            base.OnCopyFrom(src);
            // The cast throws when src is not an AliasEject.
            AliasEject sourceObject = (AliasEject)src;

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
            SerializerAliasEject sourceObject = (SerializerAliasEject)serObj;
            // Both branches copy the same two values, so the infrastructure flag has no effect on
            // an eject entry.
            if (this.ContainsInfrastructureData == true)
            {
                this.SyringeSpeed = sourceObject.SyringeSpeed;
                this.SyringePort = sourceObject.SyringePort;
            }
            else
            {
                this.SyringeSpeed = sourceObject.SyringeSpeed;
                this.SyringePort = sourceObject.SyringePort;
            }
        }

        /// <summary>
        /// Called when object should copy to serializer object.
        /// </summary>
        /// <param name="serObj">The destination serializer object.</param>
        protected override void OnCopyToSerializer(object serObj)
        {
            base.OnCopyToSerializer(serObj);
            // The base class writes the shared entry fields first, and then this entry's port and
            // speed are added.
            SerializerAliasEject saveObject = (SerializerAliasEject)serObj;
            saveObject.SyringeSpeed = this.SyringeSpeed;
            saveObject.SyringePort = this.SyringePort;
        }
        #endregion
    }
    /// <summary>
    /// Save form for an eject entry. It extends the shared entry save form and stores port and
    /// speed as integers.
    /// </summary>
    [Serializable]
    public class SerializerAliasEject : SerializerTimeTableEntryBaseType
    {
        /// <summary>
        /// Gets or sets the syringe port.
        /// </summary>
        /// <value>The syringe port.</value>
        public int SyringePort { get; set; }
        /// <summary>
        /// Gets or sets the syringe speed.
        /// </summary>
        /// <value>The syringe speed.</value>
        public int SyringeSpeed { get; set; }
    }

}
