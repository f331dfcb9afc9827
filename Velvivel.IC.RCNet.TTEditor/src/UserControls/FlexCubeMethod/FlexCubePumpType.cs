/*
 * Holds a pump's flow and its high and low pressure limits inside a FlexCubeMethod tree, along
 * with strings for the flow unit, display format and input mask. Every setter raises
 * OnPropertyChanged only when the value actually changes. Copying from another part, or to and
 * from SerializerFlexCubePumpType, moves only the three doubles, so the three flow strings never
 * travel through those paths.
 */
using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod
{
	public sealed class FlexCubePumpType : MethodPart, IFlexCubePumpType
	{
		private double m_flowField;

		private double m_highPressureLimitField;

		private double m_lowPressureLimitField;

		private string m_flowUnitField;

		private string m_flowFormatStringField;

		private string m_flowInputMaskField;

		/// <summary>
		/// This property is excluded from limit checks and reports. Like the other two strings, it
		/// is not copied by OnCopyFrom or by the serializer methods.
		/// </summary>
		[NoLimitCheck( true )]
		[IncludeIntoReport( false )]
		public string Flow_Unit
		{
			get { return m_flowUnitField; }
			set
			{
				if ( m_flowUnitField != value )
				{
					m_flowUnitField = value;
					OnPropertyChanged( "Flow_Unit" );
				}
			}
		}

		[NoLimitCheck( true )]
		[IncludeIntoReport( false )]
		public string Flow_FormatString
		{
			get { return m_flowFormatStringField; }
			set
			{
				if ( m_flowFormatStringField != value )
				{
					m_flowFormatStringField = value;
					OnPropertyChanged( "Flow_FormatString" );
				}
			}
		}

		[NoLimitCheck( true )]
		[IncludeIntoReport( false )]
		public string Flow_InputMask
		{
			get { return m_flowInputMaskField; }
			set
			{
				if ( m_flowInputMaskField != value )
				{
					m_flowInputMaskField = value;
					OnPropertyChanged( "Flow_InputMask" );
				}
			}
		}

		public double Flow
		{
			get { return m_flowField; }
			set
			{
				// The comparison is exact: setting Flow to 1.5 twice notifies once, but NaN never
				// equals itself, so assigning NaN notifies every time.
				if ( m_flowField != value )
				{
					m_flowField = value;
					OnPropertyChanged( "Flow" );
				}
			}
		}

		[NoLimitCheck( true )]
		[IncludeIntoReport( false )]
		public double HighPressureLimit
		{
			get { return m_highPressureLimitField; }
			set
			{
				if ( m_highPressureLimitField != value )
				{
					m_highPressureLimitField = value;
					OnPropertyChanged( "HighPressureLimit" );
				}
			}
		}

		[NoLimitCheck( true )]
		[IncludeIntoReport( false )]
		public double LowPressureLimit
		{
			get { return m_lowPressureLimitField; }
			set
			{
				if ( m_lowPressureLimitField != value )
				{
					m_lowPressureLimitField = value;
					OnPropertyChanged( "LowPressureLimit" );
				}
			}
		}

		/// <summary>
		/// This hides the base Root with a typed view. The cast expects base.Root to be the
		/// FlexCubeMethod that both constructors receive.
		/// </summary>
		[NoLimitCheck( true )]
		[IncludeIntoReport( false )]
		public new FlexCubeMethod Root
		{
			get { return (FlexCubeMethod) base.Root; }
		}

		public FlexCubePumpType( FlexCubeMethod root, DataType type ) : base( root, type )
		{
			// SetupUnits runs only after the base constructor has finished.
			SetupUnits();
		}

		public FlexCubePumpType( FlexCubeMethod root, MethodPart lower, MethodPart upper, MethodPart fullDefault,
		                         MethodPart defaultData )
			: base( root, lower, upper, fullDefault, defaultData )
		{
			SetupUnits();
		}

		protected override object CreateSerializerObject()
		{
			return new SerializerFlexCubePumpType();
		}

		protected override void OnCopyFrom( IBusinessObject src )
		{
			base.OnCopyFrom( src );
			// Base state is copied first. src must be a FlexCubePumpType or this cast throws, and
			// assigning through the setters raises notifications for values that changed.
			var t_src = (FlexCubePumpType) src;
			Flow = t_src.Flow;
			HighPressureLimit = t_src.HighPressureLimit;
			LowPressureLimit = t_src.LowPressureLimit;
		}

		protected override void OnCopyFromSerializer( object serObj )
		{
			base.OnCopyFromSerializer( serObj );
			var t_src = (SerializerFlexCubePumpType) serObj;
			// Each stored double passes through FromSerDouble before reaching its setter, so
			// change notifications fire here too.
			Flow = FromSerDouble( t_src.Flow );
			HighPressureLimit = FromSerDouble( t_src.HighPressureLimit );
			LowPressureLimit = FromSerDouble( t_src.LowPressureLimit );
		}

		protected override void OnCopyToSerializer( object serObj )
		{
			base.OnCopyToSerializer( serObj );
			var t_dest = (SerializerFlexCubePumpType) serObj;
			t_dest.Flow = Flow;
			t_dest.HighPressureLimit = HighPressureLimit;
			t_dest.LowPressureLimit = LowPressureLimit;
		}
	}
}
