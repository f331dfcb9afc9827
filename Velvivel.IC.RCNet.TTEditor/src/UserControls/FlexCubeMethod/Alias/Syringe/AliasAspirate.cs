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
    /// AliasAspirate TimeTableEntry
    /// </summary>
    public sealed class AliasAspirate : TimeTableEntryBaseType, ITTAliasAspirate
    {
        #region constructors


        /// <summary>
        /// Initializes a new instance of the <see cref="AliasAspirate" /> class.
        /// </summary>
        /// <param name="root">The root. This parameter should not be null</param>
        /// <param name="type">Type of the data.</param>
        public AliasAspirate(MethodBaseType root, DataType type)
            : base(root, type)
        {
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="AliasAspirate" /> class
        /// for secure range use.
        /// </summary>
        /// <param name="root">The root. This parameter should not be null.</param>
        /// <param name="lower">The lower.</param>
        /// <param name="upper">The upper.</param>
        /// <param name="fullDefault">The full default.</param>
        /// <param name="defaultData">The default data.</param>
        public AliasAspirate(MethodBaseType root, TimeTableEntryBaseType lower,TimeTableEntryBaseType upper,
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
        /// Port is stored as an integer; GetParameter turns it into a TTAliasSyringePort for
        /// display.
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
        /// Volume in µL. It is shown only when VolumeInput selects a fixed volume.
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

        /// <summary>
        /// Integer form of TTAliasSyringeVolumeInput; it chooses whether the volume is typed in or
        /// taken from the sample table or command input.
        /// </summary>
        private int volumeInput;
        /// <summary>
        /// Gets or sets the alias syringe volume input.
        /// </summary>
        /// <value>The alias syringe volume input.</value>
        public int VolumeInput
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

        /// <summary>
        /// Creates the serializer object.
        /// </summary>
        /// <returns>The created serializer object.</returns>
        protected override object CreateSerializerObject()
        {
            return new SerializerAliasAspirate();
        }

        /// <summary>
        /// Gets the parameter.
        /// </summary>
        /// <returns>The parameter string.</returns>
        protected override string GetParameter()
        {
            // An undefined volume input matches no case below, so the entry text stays empty.
            string returnValue = string.Empty;

            TTAliasSyringeSpeed syringeSpeed = (TTAliasSyringeSpeed)TTAliasSyringeSpeed.Parse(typeof(TTAliasSyringeSpeed), this.SyringeSpeed.ToString());
            TTAliasSyringePort syringePort = (TTAliasSyringePort)TTAliasSyringePort.Parse(typeof(TTAliasSyringePort), this.SyringePort.ToString());
            // Enum.Parse also accepts a number that no member defines. Such a value then falls
            // through the switch and yields an empty string.
            TTAliasSyringeVolumeInput syringeVolumeInput = (TTAliasSyringeVolumeInput)TTAliasSyringeVolumeInput.Parse(typeof(TTAliasSyringeVolumeInput), this.VolumeInput.ToString());
            
            switch (syringeVolumeInput)
            {
                case TTAliasSyringeVolumeInput.Volume:
                    // Only the needle port adds the speed text. Example: a volume of 250 with the
                    // needle gives "250 µL", the port name, and then the speed text.
                    if (syringePort == TTAliasSyringePort.Needle)
                        returnValue = String.Format(FlexCubeMethodResources.String_TTAliasSyringeAspirateWithVolumeParameters,
                                                        String.Format("{0} µL", Volume), 
                                                        String.Format("{0}", syringePort)) +
                                      String.Format(FlexCubeMethodResources.String_TTAliasSyringeSpeedParameter, String.Format("{0}", syringeSpeed));
                    else
                        returnValue = String.Format(FlexCubeMethodResources.String_TTAliasSyringeAspirateWithVolumeParameters,
                                                        String.Format("{0} µL", Volume),
                                                        String.Format("{0}", syringePort));
                    break;
                // Both indirect sources share one format, which shows the enum name in place of a
                // number of µL.
                case TTAliasSyringeVolumeInput.FromSampleTable:
                case TTAliasSyringeVolumeInput.FromCommandInput:
                    if (syringePort == TTAliasSyringePort.Needle)
                        returnValue = String.Format(FlexCubeMethodResources.String_TTAliasSyringeAspirateWithVolumeInputParameters, 
                                                                                    syringeVolumeInput.ToString(), 
                                                                                    String.Format("{0}", syringePort)) +
                                      String.Format(FlexCubeMethodResources.String_TTAliasSyringeSpeedParameter, String.Format("{0}", syringeSpeed));
                    else
                        returnValue = String.Format(FlexCubeMethodResources.String_TTAliasSyringeAspirateWithVolumeInputParameters,
                                                                                    syringeVolumeInput.ToString(), 
                                                                                    String.Format("{0}", syringePort));
                    break;
            }

            return returnValue;
        }

        #region copy

        /// <summary>
        /// Called when object should copy all data from another object.
        /// </summary>
        /// <param name="src">The source to copy all data.</param>
        protected override void OnCopyFrom(IBusinessObject src)
        {
            base.OnCopyFrom(src);
            AliasAspirate sourceObject = (AliasAspirate)src;

            this.SyringeSpeed = sourceObject.SyringeSpeed;
            this.SyringePort = sourceObject.SyringePort;
            this.Volume = sourceObject.Volume;
            this.VolumeInput = sourceObject.VolumeInput;
        }

        /// <summary>
        /// Called when object should copy from serializer object.
        /// </summary>
        /// <param name="serObj">The source serializer object.</param>
        protected override void OnCopyFromSerializer(object serObj)
        {
            base.OnCopyFromSerializer(serObj);
            SerializerAliasAspirate sourceObject = (SerializerAliasAspirate)serObj;
            // When infrastructure data is present, the saved volume goes through
            // BusinessObject.FromSerInt. Otherwise it is taken as it stands.
            if (this.ContainsInfrastructureData == true)
            {
                this.SyringeSpeed = sourceObject.SyringeSpeed;
                this.SyringePort = sourceObject.SyringePort;
                // Volume is the only field converted here; port, speed and volume input are copied
                // directly in both branches.
                this.Volume = BusinessObject.FromSerInt(sourceObject.Volume);
                this.VolumeInput = sourceObject.VolumeInput;
            }
            else
            {
                this.SyringeSpeed = sourceObject.SyringeSpeed;
                this.SyringePort = sourceObject.SyringePort;
                this.Volume = sourceObject.Volume;
                this.VolumeInput = sourceObject.VolumeInput;
            }
        }

        /// <summary>
        /// Called when object should copy to serializer object.
        /// </summary>
        /// <param name="serObj">The destination serializer object.</param>
        protected override void OnCopyToSerializer(object serObj)
        {
            base.OnCopyToSerializer(serObj);
            // Volume is written as it stands, without the matching conversion used by the
            // infrastructure load path.
            SerializerAliasAspirate saveObject = (SerializerAliasAspirate)serObj;
            saveObject.SyringeSpeed = this.SyringeSpeed;
            saveObject.SyringePort = this.SyringePort;
            saveObject.Volume = this.Volume;
            saveObject.VolumeInput = this.VolumeInput;
        }
        #endregion
    }

    /// <summary>
    /// Save form for an aspirate entry. It holds all four values as integers on top of the shared
    /// entry fields.
    /// </summary>
    [Serializable]
    public class SerializerAliasAspirate : SerializerTimeTableEntryBaseType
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
        /// <summary>
        /// Gets or sets the syringe volume.
        /// </summary>
        /// <value>The syringe volume.</value>
        public int Volume { get; set; }
        /// <summary>
        /// Gets or sets the syringe volume input.
        /// </summary>
        /// <value>The syringe volume input.</value>
        public int VolumeInput { get; set; }
    }

}
