using System;
using System.Linq;
using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;
using Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable;
using Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Dosino;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino
{
    /// <summary>
    /// Serializer for the TTE BO DoseTTE
    /// </summary>
    [Serializable]
    public class SerializerDose : SerializerTimeTableEntryBaseType
    {
        /// <summary>
        /// Gets / sets the cylinder volume
        /// </summary>
        public int CylinderVolume { get; set; }
		
        /// <summary>
        /// Gets / sets the filling rate
        /// </summary>
        public double FillingRate { get; set; }
		
        /// <summary>
        /// Gets / sets the index
        /// </summary>
        public int Index { get; set; }

        /// <summary>
        /// Gets / sets the port
        /// </summary>
        public int Port { get; set; }

        /// <summary>
        /// Gets / sets the rate
        /// </summary>
        public double Rate { get; set; }

        /// <summary>
        /// Gets / sets the volume
        /// </summary>
        public double Volume { get; set; }

        /// <summary>
        /// Gets / sets the volume input
        /// </summary>
        public int VolumeInput { get; set; }
    }

    /// <summary>
    /// Defines the BO for the advanced dosing device dose timetable entry 
    /// </summary>
    public sealed class Dose : TimeTableEntryBaseType, ITTDose
    {
        #region private constants

        /// <summary>
        /// absolute tolerance for comparing double values
        /// </summary>
        private const double TOLERANCE = 0.0;
        
        #endregion // private constants

        #region private members

        /// <summary>
        /// Volume of the cylinder of the dosing device = supported volume by the dosing device.[microlitres]
        /// Variable name within Velvivel.IC.RCNet.Remoting.Contracts.IDosinoChannel.Dose( ..., int CylinderVolume=cylinderVolume, ...)
        /// </summary>
        private int cylinderVolume;

        /// <summary>
        /// Filling/ pumping rate of the fill/ aspirate step of the dose procedure [ml/ min]
        /// Variable name within Velvivel.IC.RCNet.Remoting.Contracts.IDosinoChannel.Dose( ..., double FillingRate=fillingRate, ...)
        /// </summary>
        private double fillingRate;

        /// <summary>
        /// Index of the dosing device
        /// Variable name within Velvivel.IC.RCNet.Remoting.Contracts.IDosinoChannel.Dose( ..., int Index=index, ...)
        /// </summary>
        private int index;

        /// <summary>
        /// Port that is used for the fill/ aspirate step of the dose procedure
        /// Variable name within Velvivel.IC.RCNet.Remoting.Contracts.IDosinoChannel.Dose( ..., int Port=port, ...)
        /// </summary>
        private int port;

        /// <summary>
        /// Speed with that the dosing device doses [ml/ min]
        /// Variable name within Velvivel.IC.RCNet.Remoting.Contracts.IDosinoChannel.Dose( ..., double Rate=rate, ...)
        /// </summary>
        private double rate;

        /// <summary>
        /// Volume to dose [ml]
        /// Variable name within Velvivel.IC.RCNet.Remoting.Contracts.IDosinoChannel.Dose( ..., double Volume=volume, ...)
        /// </summary>
        private double volume;

        /// <summary>
        /// Specifies how to determine the volume (input by the user or following the endpoint)
        /// Variable name within Velvivel.IC.RCNet.Remoting.Contracts.IDosinoChannel.Dose( ..., TTDosinoVolumeInput VolumeInput=volumeInput, ...)
        /// </summary>
        private int volumeInput;

        #endregion // private members

        #region public properties

        /// <see cref="Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Dosino.ITTDose.CylinderVolume"/>
        public int CylinderVolume
        {
            get
            {
                return this.cylinderVolume;
            }
            set
            {
                // Only a real change raises a notification, so a reload with unchanged values
                // makes no events.
                if (this.cylinderVolume != value)
                {
                    this.cylinderVolume = value;
                    OnPropertyChanged("CylinderVolume");
                }
            }
        }

        /// <see cref="Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Dosino.ITTDose.FillingRate"/>
        public double FillingRate
        {
            get
            {
                return this.fillingRate;
            }
            set
            {
                // With a zero TOLERANCE, any difference in FillingRate raises a notification; NaN
                // is never stored.
                if (Math.Abs(this.fillingRate - value) > TOLERANCE)
                {
                    this.fillingRate = value;
                    OnPropertyChanged("FillingRate");
                }
            }
        }

        /// <see cref="Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Dosino.ITTDose.Index"/>
        public int Index
        {
            get
            {
                return this.index;
            }
            set
            {
                if (this.index != value)
                {
                    this.index = value;
                    OnPropertyChanged("Index");
                }
            }
        }

        /// <see cref="Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Dosino.ITTDose.Port"/>
        public int Port
        {
            get
            {
                return this.port;
            }
            set
            {
                if (this.port != value)
                {
                    this.port = value;
                    OnPropertyChanged("Port");
                }
            }
        }

        /// <see cref="Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Dosino.ITTDose.Rate"/>
        public double Rate
        {
            get
            {
                return this.rate;
            }
            set
            {
                // Any difference in Rate counts as a change; assigning NaN leaves the old value in
                // place.
                if (Math.Abs(this.rate - value) > TOLERANCE)
                {
                    this.rate = value;
                    OnPropertyChanged("Rate");
                }
            }
        }

        /// <see cref="Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Dosino.ITTDose.Volume"/>
        public double Volume
        {
            get
            {
                return this.volume;
            }
            set
            {
                // Any difference in Volume counts as a change; NaN never passes the test.
                if (Math.Abs(this.volume - value) > TOLERANCE)
                {
                    this.volume = value;
                    OnPropertyChanged("Volume");
                }
            }
        }

        /// <see cref="Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Dosino.ITTDose.VolumeInput"/>
        public int VolumeInput
        {
            get
            {
                return this.volumeInput;
            }
            set
            {
                // VolumeInput is kept as an int, not as TTDosinoVolumeInput, so the setter accepts
                // any number. It is converted to the enum only when the summary is built in
                // GetParameter.
                if (this.volumeInput != value)
                {
                    this.volumeInput = value;
                    OnPropertyChanged("VolumeInput");
                }
            }
        }

        /// <summary>
        /// Gets the volume unit
        /// </summary>
        public string Volume_Unit { get { return "ml"; } }

        #endregion // public properties

        #region constructor / destructor

        /// <see cref="Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.Dose"/>
        /// <typeparam name="FlexCubeMethod">Parent</typeparam>
        public Dose(MethodBaseType root, DataType type)
            : base(root, type)
        {
        }

        /// <see cref="Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.Dose"/>
        /// <typeparam name="FlexCubeMethod">Parent</typeparam>
        public Dose(MethodBaseType root, TimeTableEntryBaseType lower, TimeTableEntryBaseType upper,
                            TimeTableEntryBaseType fullDefault, TimeTableEntryBaseType defaultData)
            : base(root, lower, upper, fullDefault, defaultData)
        {            
        }

        #endregion // constructor / destructor

        #region public methods

        /// <see cref="Velvivel.IC.RCNet.TTEditor.UserControls.Method.MethodPart.CreateSerializerObject"/>
        protected override object CreateSerializerObject()
        {
            // The serializer overrides cast to SerializerDose, which extends
            // SerializerTimeTableEntryBaseType so that the base entry data is saved along with the
            // dose settings.
            return new SerializerDose();
        }

        #endregion // public methods

        #region protected methods

        /// <see cref="Velvivel.IC.RCNet.TTEditor.UserControls.Method.MethodPart.OnCopyFrom"/>
        protected override void OnCopyFrom(IBusinessObject src)
        {
            // Base entry data first, then the seven settings; each assignment raises a
            // notification only when the value differs.
            base.OnCopyFrom(src);

            // The source must be a Dose, or this cast throws.
            Dose typed = (Dose)src;
            this.CylinderVolume = typed.CylinderVolume;
            this.FillingRate = typed.FillingRate;
            this.Index = typed.Index;
            this.Port = typed.Port;
            this.Rate = typed.Rate;
            this.Volume = typed.Volume;
            this.VolumeInput = typed.VolumeInput;
        }

        /// <see cref="Velvivel.IC.RCNet.TTEditor.UserControls.Method.MethodPart.OnCopyFromSerializer"/>
        protected override void OnCopyFromSerializer(object serObj)
        {
            base.OnCopyFromSerializer(serObj);

            SerializerDose typed = (SerializerDose)serObj;
            // With infrastructure data, every value goes through the BusinessObject FromSer
            // helpers. Otherwise the serialized values are taken as they are.
            if (this.ContainsInfrastructureData)
            {
                this.CylinderVolume = BusinessObject.FromSerInt(typed.CylinderVolume);
                this.FillingRate = BusinessObject.FromSerDouble(typed.FillingRate);
                this.Index = BusinessObject.FromSerInt(typed.Index);
                this.Port = BusinessObject.FromSerInt(typed.Port);
                this.Rate = BusinessObject.FromSerDouble(typed.Rate);
                this.Volume = BusinessObject.FromSerDouble(typed.Volume);
                // VolumeInput is stored as an int, so the enum helper is used with int as its type
                // argument.
                this.VolumeInput = BusinessObject.FromSerEnum<int>(typed.VolumeInput);
            }
            else
            {
                this.CylinderVolume = typed.CylinderVolume;
                this.FillingRate = typed.FillingRate;
                this.Index = typed.Index;
                this.Port = typed.Port;
                this.Rate = typed.Rate;
                this.Volume = typed.Volume;
                this.VolumeInput = typed.VolumeInput;
            }
        }

        /// <see cref="Velvivel.IC.RCNet.TTEditor.UserControls.Method.MethodPart.OnCopyToSerializer"/>
        protected override void OnCopyToSerializer(object serObj)
        {
            base.OnCopyToSerializer(serObj);

            // Throws if the object is not the SerializerDose made by CreateSerializerObject.
            SerializerDose typed = (SerializerDose)serObj;
            typed.CylinderVolume = this.CylinderVolume;
            typed.FillingRate = this.FillingRate;
            typed.Index = this.Index;
            typed.Port = this.Port;
            typed.Rate = this.Rate;
            typed.Volume = this.Volume;
            typed.VolumeInput = this.VolumeInput;
        }

        /// <see cref="Velvivel.IC.RCNet.TTEditor.UserControls.Method.TimeTableEntryBaseType.GetParameter"/>
        protected override string GetParameter()
        {
            // The number is turned into its text and parsed back. This yields the named member
            // when the value is defined, and a numeric member otherwise. Example: if 1 is a
            // defined member, its name is shown; an undefined value such as 99 still parses and is
            // shown as "99".
            TTDosinoVolumeInput ttDosinoVolumeInput = (TTDosinoVolumeInput)Enum.Parse(typeof(TTDosinoVolumeInput), VolumeInput.ToString());

            // Builds the summary from fixed parts: index, port, filling rate, rate in ml/min, and
            // volume input. Each inserted value already ends with ", " where a further part
            // follows.
            string paramString = string.Format(FlexCubeMethodResources.String_TTDosinoParameterIndex, this.Index.ToString() + ", ")
                + string.Format(FlexCubeMethodResources.String_TTDosinoParameterPort, this.Port.ToString() + ", ")
                + string.Format(FlexCubeMethodResources.String_TTDosinoParameterFillingRate, string.Format("{0}, ", this.FillingRate))
                + string.Format(FlexCubeMethodResources.String_TTDosinoParameterRate, string.Format("{0} ml/min, ", this.Rate))
                + string.Format(FlexCubeMethodResources.String_TTDosinoParameterVolumeInput, ttDosinoVolumeInput.ToString() ?? "");

            // The volume is appended only for manual volume input. For any other input, the volume
            // is left out of the summary.
            if (ttDosinoVolumeInput == TTDosinoVolumeInput.Manual)
            {
                paramString = paramString + ", " + string.Format(FlexCubeMethodResources.String_TTDosinoParameterVolume, string.Format("{0}", this.Volume));
            }       

            return paramString;
        }

        #endregion // protected methods
    }
}
