/*
 * Holds one time-table pump entry that pumps a given volume, with an optional flow and two
 * optional solvent channels. Each optional value has its own Specified flag, and every setter
 * raises OnPropertyChanged only when the stored value changes. OnCopyToSerializer writes all
 * values and flags into a SerializerPumpForVolume. OnCopyFromSerializer reads them back by one of
 * two routes, chosen by ContainsInfrastructureData. OnCopyFrom copies another entry's values, and
 * GetParameter builds the display text from the volume, its unit and the shared pump helper.
 */
using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;
using static Velvivel.IC.RCNet.TTEditor.UserControls.Method.MethodPart;
using Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable;
using Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.TTPump;



namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod
{
    #region Classes
    
    public sealed class PumpForVolume : TimeTableEntryBaseType, ITTPumpForVolume, ITTPumpFor
    {
        #region Properties
        private double m_volumeField;
        
        private double m_flowField;
        
        /// <summary>
        /// The Specified flags are plain fields that only their own properties change; setting Flow
        /// or a channel never sets the matching flag.
        /// </summary>
        private bool m_flowFieldSpecified;
        
        private TTSolventChannelEnum m_solventChannelAField;
        
        private bool m_solventChannelAFieldSpecified;
        
        private TTSolventChannelEnum m_solventChannelBField;
        
        private bool m_solventChannelBFieldSpecified;
        #endregion


        public double Volume
        {
            get
            {
                return m_volumeField;
            }
            set
            {
                // The inequality test stops repeat notifications for an unchanged value; a NaN
                // volume still notifies on every set, because NaN never equals itself.
                if (m_volumeField != value)
                {
                    m_volumeField = value;
                    OnPropertyChanged("Volume");
                }
            }
        }

		#region Volume Extension Properties

		private string m_volume_Unit;
		/// <summary>
		/// The unit, format string and input mask are not copied by OnCopyFrom or by the serializer
		/// methods; within this class only Volume_Unit is read, by GetParameter.
		/// </summary>
		[IncludeIntoReport(false)]
		[NoLimitCheck(true)]
		public string Volume_Unit
		{
			get { return m_volume_Unit; }
			set
			{
				if (m_volume_Unit != value)
				{
					m_volume_Unit = value;
					OnPropertyChanged("Volume_Unit");
				}
			}
		}

		private string m_volume_FormatString;
		[IncludeIntoReport(false)]
		[NoLimitCheck(true)]
		public string Volume_FormatString
		{
			get { return m_volume_FormatString; }
			set
			{
				if (m_volume_FormatString != value)
				{
					m_volume_FormatString = value;
					OnPropertyChanged("Volume_FormatString");
				}
			}
		}

		private string m_volume_InputMask;
		[IncludeIntoReport(false)]
		[NoLimitCheck(true)]
		public string Volume_InputMask
		{
			get { return m_volume_InputMask; }
			set
			{
				if (m_volume_InputMask != value)
				{
					m_volume_InputMask = value;
					OnPropertyChanged("Volume_InputMask");
				}
			}
		}

		#endregion

		public double Flow
		{
			get
			{
				return m_flowField;
			}
			set
			{
				if (m_flowField != value)
				{
					m_flowField = value;
					OnPropertyChanged("Flow");
				}
			}
		}

		#region Flow Extension Properties

		/// <summary>
		/// None of the three Flow extension values is copied or read anywhere in this class.
		/// </summary>
		private string m_flow_Unit;
		[IncludeIntoReport(false)]
		[NoLimitCheck(true)]
		public string Flow_Unit
		{
			get { return m_flow_Unit; }
			set
			{
				if (m_flow_Unit != value)
				{
					m_flow_Unit = value;
					OnPropertyChanged("Flow_Unit");
				}
			}
		}

		private string m_flow_FormatString;
		[IncludeIntoReport(false)]
		[NoLimitCheck(true)]
		public string Flow_FormatString
		{
			get { return m_flow_FormatString; }
			set
			{
				if (m_flow_FormatString != value)
				{
					m_flow_FormatString = value;
					OnPropertyChanged("Flow_FormatString");
				}
			}
		}

		private string m_flow_InputMask;
		[IncludeIntoReport(false)]
		[NoLimitCheck(true)]
		public string Flow_InputMask
		{
			get { return m_flow_InputMask; }
			set
			{
				if (m_flow_InputMask != value)
				{
					m_flow_InputMask = value;
					OnPropertyChanged("Flow_InputMask");
				}
			}
		}

		#endregion
        
        /// <summary>
        /// Nothing in this class forces this flag to follow Flow, so callers must keep it in step
        /// with Flow.
        /// </summary>
        public bool FlowSpecified
        {
            get
            {
                return m_flowFieldSpecified;
            }
            set
            {
                if (m_flowFieldSpecified != value)
                {
                    m_flowFieldSpecified = value;
                    OnPropertyChanged("FlowSpecified");
                }
            }
        }

        public TTSolventChannelEnum SolventChannelA
        {
            get
            {
                return m_solventChannelAField;
            }
            set
            {
                if (m_solventChannelAField != value)
                {
                    m_solventChannelAField = value;
                    OnPropertyChanged("SolventChannelA");
                }
            }
        }

        public bool SolventChannelASpecified
        {
            get
            {
                return m_solventChannelAFieldSpecified;
            }
            set
            {
                if (m_solventChannelAFieldSpecified != value)
                {
                    m_solventChannelAFieldSpecified = value;
                    OnPropertyChanged("SolventChannelASpecified");
                }
            }
        }
        
        public TTSolventChannelEnum SolventChannelB
        {
            get
            {
                return m_solventChannelBField;
            }
            set
            {
                if (m_solventChannelBField != value)
                {
                    m_solventChannelBField = value;
                    OnPropertyChanged("SolventChannelB");
                }
            }
        }

        public bool SolventChannelBSpecified
        {
            get
            {
                return m_solventChannelBFieldSpecified;
            }
            set
            {
                if (m_solventChannelBFieldSpecified != value)
                {
                    m_solventChannelBFieldSpecified = value;
                    OnPropertyChanged("SolventChannelBSpecified");
                }
            }
        }


        #region Constructor

        /// <summary>
		/// Creates the object that administrates the data for PumpFor in the TimeTable.
		/// </summary>
		/// <param name="root">Root of the method where this entry belongs to.</param>
		/// <param name="type">The data type of the data. This can be used if the data has to have partitions.</param>
        public PumpForVolume(MethodBaseType root, DataType type) : base(root, type) {}
		/// <summary>
		/// OnCopyFromSerializer casts FullDefault to PumpForVolume, so the fullDefault entry passed
		/// here must be a PumpForVolume for that path to work.
		/// </summary>
		public PumpForVolume(MethodBaseType root, TimeTableEntryBaseType lower, TimeTableEntryBaseType upper, TimeTableEntryBaseType fullDefault, TimeTableEntryBaseType defaultData)
            : base(root, lower, upper, fullDefault, defaultData) { }

        #endregion Constructor.

        #region Abstract Overrides

		/// <summary>
		/// OnCopyFromSerializer and OnCopyToSerializer cast their argument to
		/// SerializerPumpForVolume, so they depend on this method returning that type.
		/// </summary>
		protected override object CreateSerializerObject()
		{
			return new SerializerPumpForVolume();
		}
		protected override void OnCopyFrom(Velvivel.IC.RCNet.TTEditor.DriverBaseBO.IBusinessObject src)
		{
			// The base values are copied first, and then the values this class adds.
			base.OnCopyFrom(src);

			// The cast throws InvalidCastException if src is not a PumpForVolume. The unit, format
			// and mask strings are not copied.
			PumpForVolume pump = (PumpForVolume)src;

			this.Volume = pump.Volume;
            this.Flow = pump.Flow;
            this.FlowSpecified = pump.FlowSpecified;
            this.SolventChannelA = pump.SolventChannelA;
            this.SolventChannelASpecified = pump.SolventChannelASpecified;
            this.SolventChannelB = pump.SolventChannelB;
            this.SolventChannelBSpecified = pump.SolventChannelBSpecified;
		}
		protected override void OnCopyFromSerializer(object serObj)
		{
			base.OnCopyFromSerializer(serObj);

			SerializerPumpForVolume serializerTTPump = (SerializerPumpForVolume)serObj;
			// Volume has no Specified flag, so it is always taken from the serializer.
			this.Volume = serializerTTPump.Volume;
			// On this route the flags stay as they are, and only the values the serializer marks
			// as specified overwrite the current ones. For example, if FlowSpecified is false,
			// Flow keeps its current value.
			if (this.ContainsInfrastructureData)
			{
				if (serializerTTPump.FlowSpecified)
					this.Flow = BusinessObject.FromSerDouble(serializerTTPump.Flow);
				if (serializerTTPump.SolventChannelASpecified)
					this.SolventChannelA = Helper.MapEnum(serializerTTPump.SolventChannelA);
				if (serializerTTPump.SolventChannelBSpecified)
					this.SolventChannelB = Helper.MapEnum(serializerTTPump.SolventChannelB);
			}
			else
			{
				// The flags are copied first because the three calls below pass this.FlowSpecified
				// and the channel flags, which must already hold the serialized state.
				this.FlowSpecified = serializerTTPump.FlowSpecified;
				this.SolventChannelASpecified = serializerTTPump.SolventChannelASpecified;
				this.SolventChannelBSpecified = serializerTTPump.SolventChannelBSpecified;
				// Each call also gets the matching value from the FullDefault entry, which must
				// therefore be a PumpForVolume.
				this.Flow = BusinessObject.FromSerDouble(serializerTTPump.Flow, serializerTTPump.FlowSpecified, ((PumpForVolume)this.FullDefault).Flow, this.FlowSpecified);
				this.SolventChannelA = BusinessObject.FromSerEnum<TTSolventChannelEnum>(Helper.MapEnum(serializerTTPump.SolventChannelA), serializerTTPump.SolventChannelASpecified, ((PumpForVolume)this.FullDefault).SolventChannelA, this.SolventChannelASpecified);
				this.SolventChannelB = BusinessObject.FromSerEnum<TTSolventChannelEnum>(Helper.MapEnum(serializerTTPump.SolventChannelB), serializerTTPump.SolventChannelBSpecified, ((PumpForVolume)this.FullDefault).SolventChannelB, this.SolventChannelBSpecified);
			}
		}
		protected override void OnCopyToSerializer(object serObj)
		{
			base.OnCopyToSerializer(serObj);
	
			SerializerPumpForVolume serializerTTPump = (SerializerPumpForVolume)serObj;
			// Every value is written whatever its flag, so an unspecified flow or channel still
			// carries its current value next to a false Specified flag.
			serializerTTPump.Volume = this.Volume;
			serializerTTPump.Flow = this.Flow;
			serializerTTPump.FlowSpecified = this.FlowSpecified;
			// The channels go through Helper.MapEnum here, and OnCopyFromSerializer maps them back
			// the same way.
			serializerTTPump.SolventChannelA = Helper.MapEnum(this.SolventChannelA);
			serializerTTPump.SolventChannelASpecified = this.SolventChannelASpecified;
			serializerTTPump.SolventChannelB = Helper.MapEnum(this.SolventChannelB);
			serializerTTPump.SolventChannelBSpecified = this.SolventChannelBSpecified;
		}
		protected override string GetParameter()
		{
            // The resource format gets three arguments in this order: volume, volume unit, then
            // the helper's parameter text for this entry. Its placeholders must match that order.
            return string.Format(FlexCubeMethodResources.String_TTPumpOnWithParameters, 
                this.Volume, 
                this.Volume_Unit, 
                Helper.TTPumpForHelper.GetParameter(this));
		}



        #endregion Abstract Overrides
    }
    #endregion Classes

}
