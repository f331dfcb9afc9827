using System;
using System.Diagnostics;
using System.CodeDom.Compiler;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Windows.Forms;
using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;
using BO = Velvivel.IC.RCNet.TTEditor.DriverBaseBO;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Flamingo.PeristalticPump {
	/// <remarks/>
	[GeneratedCodeAttribute("TallalorCodeGen", "1.0.5847.25581")]
	[SerializableAttribute()]
	[DebuggerStepThroughAttribute()]
	[DesignerCategoryAttribute("code")]
	public partial class SerializerPeristalticPumpType {
		private int rateField;
		private Boolean onOff;

		/// <remarks/>
		public int Rate {
			get {
				return this.rateField;
			}
			set {
				this.rateField = value;
			}
		}

		/// <remarks/>
		public Boolean OnOff {
			get {
				return this.onOff;
			}
			set {
				this.onOff = value;
			}
		}
	}
}

namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Flamingo.PeristalticPump {
	using Velvivel.IC.RCNet.TTEditor.UserControls.Method;

	/// <summary>
	/// Method part class.
	/// </summary>
	public sealed class PeristalticPumpType : MethodPart, IPeristalticPumpType {

		#region Properties

		private int rate;

		/// <summary>
		/// Rate of PeristalticPump.
		/// </summary>
		public int Rate {

			get {
				return rate;
			}

			set {
				if (rate != value) {
					rate = value;
					OnPropertyChanged(nameof(Rate));
				}
			}
		}

		private Boolean onOff;

		/// <summary>
		/// OnOff of PeristalticPump.
		/// </summary>
		public Boolean OnOff {

			get {
				return onOff;
			}

			set {
				if (onOff != value) {
					onOff = value;
					OnPropertyChanged(nameof(OnOff));
				}
			}
		}

		/// <summary>
		/// Root element of this type.
		/// </summary>
		[IncludeIntoReport(false)]
		[NoLimitCheck(true)]
		public new FlexCubeMethod Root {
			get {
				return (FlexCubeMethod)base.Root;
			}
		}

		#endregion //Properties

		#region .ctors

		/// <summary>
		/// C'tor
		/// </summary>
		/// <param name="root">Root.</param>
		/// <param name="type">DataType of part.</param>
		public PeristalticPumpType(FlexCubeMethod root, DataType type)
				: base(root, type) {
			SetupUnits();
		}

		/// <summary>
		/// C'tor
		/// </summary>
		/// <param name="root">Root method.</param>
		/// <param name="lower">Lower value.</param>
		/// <param name="upper">Upper value.</param>
		/// <param name="fullDefault">Full default value.</param>
		/// <param name="defaultData">default value.</param>
		public PeristalticPumpType(FlexCubeMethod root, MethodPart lower, MethodPart upper, MethodPart fullDefault, MethodPart defaultData)
			: base(root, lower, upper, fullDefault, defaultData) {
			SetupUnits();
		}

		#endregion //.ctors

		#region Methods

		/// <summary>
		/// Creation of type of serializer.
		/// </summary>
		/// <returns>Type of serializer.</returns>
		protected override Object CreateSerializerObject() {
			return new SerializerPeristalticPumpType();
		}

		/// <summary>
		/// Copies the passed object into this object.
		/// </summary>
		/// <param name="src">Source to copy from.</param>
		protected override void OnCopyFrom(IBusinessObject src) {
			base.OnCopyFrom(src);

			var typedSource = (PeristalticPumpType)src;
			Rate = typedSource.Rate;
			OnOff = typedSource.OnOff;
		}

		/// <summary>Copies the data from serializer into this object.</summary>
		/// <param name="serObj">Serializer object to copy from.</param>
		protected override void OnCopyFromSerializer(Object serObj) {
			base.OnCopyFromSerializer(serObj);

			SerializerPeristalticPumpType serData = (SerializerPeristalticPumpType)serObj;

			Rate = BusinessObject.FromSerInt(serData.Rate);
			OnOff = BusinessObject.FromSerBool(serData.OnOff);
		}

		/// <summary>Copies the data of this object into the serializer object.</summary>
		/// <param name="serObj">Serializer object to copy to.</param>
		protected override void OnCopyToSerializer(Object serObj) {
			base.OnCopyToSerializer(serObj);

			SerializerPeristalticPumpType serData = (SerializerPeristalticPumpType)serObj;
			serData.Rate = Rate;
			serData.OnOff = OnOff;
		}
		#endregion //Methods
	}
}

namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Flamingo.Move {
	using Velvivel.IC.RCNet.TTEditor.UserControls.Method;

	#region SerializerMove
	/// <remarks/>
	[SerializableAttribute()]
	public partial class SerializerMove : UserControls.Method.SerializerTimeTableEntryBaseType {

		private int vial;
		private int externalPosition;
		private int depth;
		private int positionType;
		private int liftPosition;
		private int maxVial;

		/// <remarks/>
		public int Vial {
			get {
				return this.vial;
			}
			set {
				this.vial = value;
			}
		}

		/// <remarks/>
		public int ExternalPosition {
			get {
				return this.externalPosition;
			}
			set {
				this.externalPosition = value;
			}
		}

		/// <remarks/>
		public int Depth {
			get {
				return this.depth;
			}
			set {
				this.depth = value;
			}
		}

		/// <remarks/>
		public int PositionType {
			get {
				return this.positionType;
			}
			set {
				this.positionType = value;
			}
		}

		/// <remarks/>
		public int LiftPosition {
			get {
				return this.liftPosition;
			}
			set {
				this.liftPosition = value;
			}
		}

		/// <remarks/>
		public int MaxVial {
			get {
				return this.maxVial;
			}
			set {
				this.maxVial = value;
			}
		}
	}
	#endregion //SerializerMove

	#region Move
	/// <summary>
	/// Time table entry class.
	/// </summary>
	public sealed class Move : TimeTableEntryBaseType, UserControls.TimeTable.UserControls.Flamingo.ITTMove {
	
		#region Fields

		private int positionType;
		private int externalPosition;
		private int vial;
		private int liftPosition;
		private int depth;
		#endregion //Fields

		#region .ctors

		/// <summary>
		/// C'tor
		/// </summary>
		/// <param name="root">Root method.</param>
		/// <param name="type">DataType of time table entry.</param>
		public Move(MethodBaseType root, MethodPart.DataType type)
			: base(root, type) {
		}

		/// <summary>
		/// C'tor
		/// </summary>
		/// <param name="root">Root method.</param>
		/// <param name="lower">Lower value.</param>
		/// <param name="upper">Upper value.</param>
		/// <param name="fullDefault">Full default value.</param>
		/// <param name="defaultData">default value.</param>
		public Move(MethodBaseType root, TimeTableEntryBaseType lower, TimeTableEntryBaseType upper, TimeTableEntryBaseType fullDefault, TimeTableEntryBaseType defaultData)
			: base(root, lower, upper, fullDefault, defaultData) {
		}

		#endregion //.ctors

		#region Methods


		/// <summary>
		/// Creation of type of serializer.
		/// </summary>
		/// <returns>Type of serializer.</returns>
		protected override object CreateSerializerObject() {
			return new SerializerMove();
		}

		/// <summary>
		/// Copies the passed object into this object.
		/// </summary>
		/// <param name="src">Source to copy from.</param>
		protected override void OnCopyFrom(BO.IBusinessObject src) {
			base.OnCopyFrom(src);

			var typedSource = (Move)src;

			Vial = typedSource.Vial;
			ExternalPosition = typedSource.ExternalPosition;
			Depth = typedSource.Depth;
			LiftPosition = typedSource.LiftPosition;
			PositionType = typedSource.PositionType;
		}

		/// <summary>Copies the data from serializer into this object.</summary>
		/// <param name="serObj">Serializer object to copy from.</param>
		protected override void OnCopyFromSerializer(object serObj) {
			base.OnCopyFromSerializer(serObj);

			var serData = (SerializerMove)serObj;

			if (ContainsInfrastructureData) {

				ExternalPosition = BusinessObject.FromSerInt(serData.ExternalPosition);
				Depth = BusinessObject.FromSerInt(serData.Depth);
				Vial = BusinessObject.FromSerInt(serData.Vial);
				LiftPosition = BusinessObject.FromSerInt(serData.LiftPosition);
				PositionType = BusinessObject.FromSerInt(serData.PositionType);

			}
			else {
				ExternalPosition = serData.ExternalPosition;
				Depth = serData.Depth;
				Vial = serData.Vial;
				LiftPosition = serData.LiftPosition;
				PositionType = serData.PositionType;
			}
		}

		/// <summary>Copies the data of this object into the serializer object.</summary>
		/// <param name="serObj">Serializer object to copy to.</param>
		protected override void OnCopyToSerializer(object serObj) {
			base.OnCopyToSerializer(serObj);

			var serData = (SerializerMove)serObj;
			serData.Vial = Vial;
			serData.ExternalPosition = ExternalPosition;
			serData.Depth = Depth;
			serData.LiftPosition = LiftPosition;
			serData.PositionType = PositionType;
		}

		/// <summary>
		/// Gets a string describing the parameter of this TimeTable entry.
		/// </summary>
		/// <returns>A string describing the parameter of this TimeTable entry.</returns>
		protected override string GetParameter() {
			var res = "";
			var tmpPositionType = (UserControls.TimeTable.UserControls.Flamingo.TTPositionType)Enum.Parse(typeof(UserControls.TimeTable.UserControls.Flamingo.TTPositionType), PositionType.ToString());
			var tmpExternalPosition = (UserControls.TimeTable.UserControls.Flamingo.TTExternalPositionType)Enum.Parse(typeof(UserControls.TimeTable.UserControls.Flamingo.TTExternalPositionType), ExternalPosition.ToString());
			var tmpLiftPosition = (UserControls.TimeTable.UserControls.Flamingo.TTLiftPosition)Enum.Parse(typeof(UserControls.TimeTable.UserControls.Flamingo.TTLiftPosition), LiftPosition.ToString());

			switch (tmpPositionType)
			{
					case UserControls.TimeTable.UserControls.Flamingo.TTPositionType.VialFromSequence:
					case UserControls.TimeTable.UserControls.Flamingo.TTPositionType.NextVialFromSequence:
					case UserControls.TimeTable.UserControls.Flamingo.TTPositionType.VialFromSequencePlusOne:
						res = string.Format(FlexCubeMethodResources.String_TTMoveWithParameters, (tmpPositionType.ToString() + ",")) +
						      string.Format(FlexCubeMethodResources.String_TTMoveParameterLiftPosition, (tmpLiftPosition.ToString() ?? ""));
						break;
					case UserControls.TimeTable.UserControls.Flamingo.TTPositionType.VialFromMethod:
						res = string.Format(FlexCubeMethodResources.String_TTMoveWithParameters, (tmpPositionType.ToString() + ",")) +
						      string.Format(FlexCubeMethodResources.String_TTMoveParameterVial, ($"{Vial}, ")) +
						      string.Format(FlexCubeMethodResources.String_TTMoveParameterLiftPosition, (tmpLiftPosition.ToString() ?? ""));
						break;
					case UserControls.TimeTable.UserControls.Flamingo.TTPositionType.ExternalPosition:
						res = string.Format(FlexCubeMethodResources.String_TTMoveWithParameters, (tmpPositionType.ToString() + ",")) +
						      string.Format(FlexCubeMethodResources.String_TTMoveParameterExternalPosition, (tmpExternalPosition.ToString() + ", "))+
						      string.Format(FlexCubeMethodResources.String_TTMoveParameterLiftPosition, (tmpLiftPosition.ToString() ?? ""));
						break;
					default:
						throw new ArgumentOutOfRangeException();
			}
			if (tmpLiftPosition == UserControls.TimeTable.UserControls.Flamingo.TTLiftPosition.UserDefined)
			{
				res = res + ", Depth=" + Depth;
			}
			return res;
		}
		#endregion //Methods

		#region Properties

		/// <summary>
		/// PositionType
		/// </summary>
		public int PositionType {
			get { return positionType; }
			set {
				if (positionType == value) {
					return;
				}

				positionType = value;
				OnPropertyChanged(nameof(PositionType));
			}
		}

		/// <summary>
		/// ExternalPosition
		/// </summary>
		public int ExternalPosition {
			get { return externalPosition; }
			set {
				if (externalPosition == value) {
					return;
				}

				externalPosition = value;
				OnPropertyChanged(nameof(ExternalPosition));
			}
		}

		/// <summary>
		/// Depth
		/// </summary>
		public int Depth {
			get { return depth; }
			set {
				if (depth == value) {
					return;
				}

				depth = value;
				OnPropertyChanged(nameof(Depth));
			}
		}

		/// <summary>
		/// Vial
		/// </summary>
		public int Vial {
			get { return vial; }
			set {
				if (vial == value) {
					return;
				}

				vial = value;
				OnPropertyChanged(nameof(Vial));
			}
		}

		/// <summary>
		/// LiftPosition
		/// </summary>
		public int LiftPosition {
			get { return liftPosition; }
			set {
				if (liftPosition == value) {
					return;
				}

				liftPosition = value;
				OnPropertyChanged(nameof(LiftPosition));
			}
		}

		#endregion
	}
	#endregion //Move
}

namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Flamingo.Move {
	using System;
	using System.Diagnostics;
	using System.CodeDom.Compiler;
	using System.Xml.Serialization;
	using System.ComponentModel;
	using System.Windows.Forms;
	using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;
	using UserControls.TimeTable.UserControls.Flamingo;

	/// <remarks/>
	[SerializableAttribute()]
	public partial class SerializerMoveType {

		private int vialField;
		private TTExternalPositionType externalPositionField;
		private int depthField;
		private TTPositionType positionTypeField;
		private TTLiftPosition liftPositionField;

		/// <remarks/>
		public int Vial {
			get {
				return vialField;
			}
			set {
				vialField = value;
			}
		}

		/// <remarks/>
		public TTExternalPositionType ExternalPosition {
			get {
				return externalPositionField;
			}
			set {
				externalPositionField = value;
			}
		}

		/// <remarks/>
		public int Depth {
			get {
				return depthField;
			}
			set {
				depthField = value;
			}
		}

		/// <remarks/>
		public TTPositionType PositionType {
			get {
				return positionTypeField;
			}
			set {
				positionTypeField = value;
			}
		}

		/// <remarks/>
		public TTLiftPosition LiftPosition {
			get {
				return liftPositionField;
			}
			set {
				liftPositionField = value;
			}
		}
	}
}

namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Flamingo.Move {
	using System;
	using System.CodeDom.Compiler;
	using System.Xml.Serialization;
	using System.Diagnostics;
	using System.ComponentModel;
	using UserControls.Method;
	using UserControls.TimeTable.UserControls.Flamingo;

	/// <summary>
	/// Method part class.
	/// </summary>
	public class MoveType : MethodPart, IMoveType {

		#region Properties

		private int vial;

		/// <summary>
		/// Vial
		/// </summary>
		public int Vial {

			get {
				return vial;
			}

			set {
				if (vial != value) {
					vial = value;
					OnPropertyChanged(nameof(Vial));
				}
			}
		}

		private TTExternalPositionType externalPosition;

		/// <summary>
		/// External Position
		/// </summary>
		public TTExternalPositionType ExternalPosition {

			get {
				return externalPosition;
			}

			set {
				if (externalPosition != value) {
					externalPosition = value;
					OnPropertyChanged(nameof(ExternalPosition));
				}
			}
		}

		private int depth;

		/// <summary>
		/// Depth
		/// </summary>
		public int Depth {

			get {
				return depth;
			}

			set {
				if (depth != value) {
					depth = value;
					OnPropertyChanged(nameof(Depth));
				}
			}
		}

		private TTLiftPosition liftPosition;

		/// <summary>
		/// Lift Position
		/// </summary>
		public TTLiftPosition LiftPosition {

			get {
				return liftPosition;
			}

			set {
				if (liftPosition != value) {
					liftPosition = value;
					OnPropertyChanged(nameof(LiftPosition));
				}
			}
		}

		private TTPositionType positionType;

		/// <summary>
		/// Position Type
		/// </summary>
		public TTPositionType PositionType {

			get {
				return positionType;
			}

			set {
				if (positionType != value) {
					positionType = value;
					OnPropertyChanged(nameof(PositionType));
				}
			}
		}

		/// <summary>
		/// Root element of this type.
		/// </summary>
		[IncludeIntoReport(false)]
		[NoLimitCheck(true)]
		public new FlexCubeMethod Root {
			get {
				return (FlexCubeMethod)base.Root;
			}
		}

		#endregion //Properties

		#region .ctors

		/// <summary>
		/// C'tor
		/// </summary>
		/// <param name="root">Root.</param>
		/// <param name="type">DataType of part.</param>
		public MoveType(MethodBaseType root, DataType type)
				: base(root, type) {
			SetupUnits();
		}

		/// <summary>
		/// C'tor
		/// </summary>
		/// <param name="root">Root method.</param>
		/// <param name="lower">Lower value.</param>
		/// <param name="upper">Upper value.</param>
		/// <param name="fullDefault">Full default value.</param>
		/// <param name="defaultData">default value.</param>
		public MoveType(MethodBaseType root, MethodPart lower, MethodPart upper, MethodPart fullDefault, MethodPart defaultData)
			: base(root, lower, upper, fullDefault, defaultData) {
			SetupUnits();
		}

		#endregion //.ctors

		#region Methods

		/// <summary>
		/// Creation of type of serializer.
		/// </summary>
		/// <returns>Type of serializer.</returns>
		protected override object CreateSerializerObject() {
			return new SerializerMoveType();
		}

		/// <summary>
		/// Copies the passed object into this object.
		/// </summary>
		/// <param name="src">Source to copy from.</param>
		protected override void OnCopyFrom(IBusinessObject src) {
			base.OnCopyFrom(src);

			MoveType typedSource = (MoveType)src;
			Vial = typedSource.Vial;
			ExternalPosition = typedSource.ExternalPosition;
			Depth = typedSource.Depth;
			LiftPosition = typedSource.LiftPosition;
			PositionType = typedSource.PositionType;
		}

		/// <summary>Copies the data from serializer into this object.</summary>
		/// <param name="serObj">Serializer object to copy from.</param>
		protected override void OnCopyFromSerializer(object serObj) {
			base.OnCopyFromSerializer(serObj);

			SerializerMoveType serData = (SerializerMoveType)serObj;

			Vial = serData.Vial;
			ExternalPosition = serData.ExternalPosition;
			Depth = serData.Depth;
			LiftPosition = serData.LiftPosition;
			PositionType = serData.PositionType;
		}

		/// <summary>Copies the data of this object into the serializer object.</summary>
		/// <param name="serObj">Serializer object to copy to.</param>
		protected override void OnCopyToSerializer(object serObj) {
			base.OnCopyToSerializer(serObj);

			SerializerMoveType serData = (SerializerMoveType)serObj;
			serData.Vial = Vial;
			serData.Depth = Depth;
			serData.ExternalPosition = ExternalPosition;
			serData.LiftPosition = LiftPosition;
			serData.PositionType = PositionType;
		}


		#endregion //Methods
	}
}

namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino {
	using System;
	using System.Diagnostics;
	using System.CodeDom.Compiler;
	using System.Xml.Serialization;
	using System.ComponentModel;
	using System.Windows.Forms;
	using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;

	#region SerializerDoseInGradient
	/// <remarks/>
	[SerializableAttribute()]
	public partial class SerializerDoseInGradient : UserControls.Method.SerializerTimeTableEntryBaseType {

		/// <remarks/>
		public int CylinderVolume {
			get;
			set;
		}

		/// <remarks/>
		public int Index {
			get;
			set;
		}
	}
	#endregion //SerializerDoseInGradient

	#region DoseInGradient
	/// <summary>
	/// Time table entry class.
	/// </summary>
	public sealed class DoseInGradient : UserControls.Method.TimeTableEntryBaseType, UserControls.TimeTable.UserControls.Dosino.ITTDoseInGradient {

		#region Fields
		private const int TOLERANCE = 0;
		private int cylinderVolume;
		private int index;
		#endregion //Fields

		#region Properties

		#region CylinderVolume
		/// <summary>
		/// CylinderVolume
		/// </summary>
		public int CylinderVolume {
			get { return cylinderVolume; }
			set {
				if (cylinderVolume != value) {
					cylinderVolume = value;
					OnPropertyChanged(nameof(CylinderVolume));
				}
			}
		}
		#endregion //CylinderVolume

		#region Index
		/// <summary>
		/// Index
		/// </summary>
		public int Index {
			get { return index; }
			set {
				if (index != value) {
					index = value;
					OnPropertyChanged(nameof(Index));
				}
			}
		}
		#endregion //Index
		#endregion //Properties

		#region .ctors

		/// <summary>
		/// C'tor
		/// </summary>
		/// <param name="root">Root method.</param>
		/// <param name="type">DataType of time table entry.</param>
		public DoseInGradient(UserControls.Method.MethodBaseType root, UserControls.Method.MethodPart.DataType type)
			: base(root, type) {
		}

		/// <summary>
		/// C'tor
		/// </summary>
		/// <param name="root">Root method.</param>
		/// <param name="lower">Lower value.</param>
		/// <param name="upper">Upper value.</param>
		/// <param name="fullDefault">Full default value.</param>
		/// <param name="defaultData">default value.</param>
		public DoseInGradient(UserControls.Method.MethodBaseType root, UserControls.Method.TimeTableEntryBaseType lower, UserControls.Method.TimeTableEntryBaseType upper, UserControls.Method.TimeTableEntryBaseType fullDefault, UserControls.Method.TimeTableEntryBaseType defaultData)
			: base(root, lower, upper, fullDefault, defaultData) {
		}

		#endregion //.ctors

		#region Methods

		/// <summary>
		/// Creation of type of serializer.
		/// </summary>
		/// <returns>Type of serializer.</returns>
		protected override object CreateSerializerObject() {
			return new SerializerDoseInGradient();
		}

		/// <summary>
		/// Copies the passed object into this object.
		/// </summary>
		/// <param name="src">Source to copy from.</param>
		protected override void OnCopyFrom(IBusinessObject src) {
			base.OnCopyFrom(src);

			DoseInGradient typedSource = (DoseInGradient)src;

			CylinderVolume = typedSource.CylinderVolume;
			Index = typedSource.Index;
		}

		/// <summary>Copies the data from serializer into this object.</summary>
		/// <param name="serObj">Serializer object to copy from.</param>
		protected override void OnCopyFromSerializer(object serObj) {
			base.OnCopyFromSerializer(serObj);

			SerializerDoseInGradient serData = (SerializerDoseInGradient)serObj;

			if (ContainsInfrastructureData) {

				CylinderVolume = BusinessObject.FromSerInt( serData.CylinderVolume );
				Index = BusinessObject.FromSerInt( serData.Index );
			}
			else {
				CylinderVolume = serData.CylinderVolume;
				Index = serData.Index;
			}
		}

		/// <summary>Copies the data of this object into the serializer object.</summary>
		/// <param name="serObj">Serializer object to copy to.</param>
		protected override void OnCopyToSerializer(object serObj) {
			base.OnCopyToSerializer(serObj);

			SerializerDoseInGradient serData = (SerializerDoseInGradient)serObj;
				serData.CylinderVolume = CylinderVolume;
				serData.Index = Index;
		}

		/// <summary>
		/// Gets a string describing the parameter of this TimeTable entry.
		/// </summary>
		/// <returns>A string describing the parameter of this TimeTable entry.</returns>
		protected override string GetParameter() {

			var res =
				string.Format(FlexCubeMethodResources.String_TTDosinoParameterIndex, (Index.ToString() ?? ""));
			return res;
			
		}

		#endregion //Methods
	}
	#endregion
}

namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino {
	using System;
	using System.CodeDom.Compiler;
	using System.Xml.Serialization;
	using System.Diagnostics;
	using System.ComponentModel;
	using UserControls.Method;

	/// <remarks/>
	[SerializableAttribute()]
	public partial class SerializerDoseInGradientType {

		/// <remarks/>
		public int CylinderVolume {
			get;
			set;
		}

		/// <remarks/>
		public int Index {
			get;
			set;
		}

		/// <remarks/>
		public int Port {
			get;
			set;
		}
	}


	/// <summary>
	/// Method part class.
	/// </summary>
	public class DoseInGradientType : MethodPart, IDoseInGradientType {

		#region Properties

		private const int TOLERANCE = 0;

		private int cylinderVolume;

		/// <summary>
		/// Cylindervolume
		/// </summary>
		public int CylinderVolume {

			get {
				return cylinderVolume;
			}

			set {
				if (cylinderVolume != value) {
					cylinderVolume = value;
					OnPropertyChanged(nameof(CylinderVolume));
				}
			}
		}

		private int index;

		/// <summary>
		/// Index
		/// </summary>
		public int Index {

			get {
				return index;
			}

			set {
				if (index != value) {
					index = value;
					OnPropertyChanged(nameof(Index));
				}
			}
		}

		private int port;

		/// <summary>
		/// Port
		/// </summary>
		public int Port {

			get {
				return port;
			}

			set {
				if (port != value) {
					port = value;
					OnPropertyChanged(nameof(Port));
				}
			}
		}

		/// <summary>
		/// Root element of this type.
		/// </summary>
		[IncludeIntoReport(false)]
		[NoLimitCheck(true)]
		public new FlexCubeMethod Root {
			get {
				return (FlexCubeMethod)base.Root;
			}
		}

		#endregion //Properties

		#region .ctors

		/// <summary>
		/// C'tor
		/// </summary>
		/// <param name="root">Root.</param>
		/// <param name="type">DataType of part.</param>
		public DoseInGradientType(MethodBaseType root, DataType type)
				: base(root, type) {
			SetupUnits();
		}

		/// <summary>
		/// C'tor
		/// </summary>
		/// <param name="root">Root method.</param>
		/// <param name="lower">Lower value.</param>
		/// <param name="upper">Upper value.</param>
		/// <param name="fullDefault">Full default value.</param>
		/// <param name="defaultData">default value.</param>
		public DoseInGradientType(MethodBaseType root, MethodPart lower, MethodPart upper, MethodPart fullDefault, MethodPart defaultData)
			: base(root, lower, upper, fullDefault, defaultData) {
			SetupUnits();
		}

		#endregion //.ctors

		#region Methods

		/// <summary>
		/// Creation of type of serializer.
		/// </summary>
		/// <returns>Type of serializer.</returns>
		protected override object CreateSerializerObject() {
			return new SerializerDoseInGradientType();
		}

		/// <summary>
		/// Copies the passed object into this object.
		/// </summary>
		/// <param name="src">Source to copy from.</param>
		protected override void OnCopyFrom(IBusinessObject src) {
			base.OnCopyFrom(src);

			var typedSource = (DoseInGradientType)src;

			CylinderVolume = typedSource.CylinderVolume;
			Index = typedSource.Index;
			Port = typedSource.Port;
		}

		/// <summary>Copies the data from serializer into this object.</summary>
		/// <param name="serObj">Serializer object to copy from.</param>
		protected override void OnCopyFromSerializer(Object serObj) {
			base.OnCopyFromSerializer(serObj);

			var serData = (SerializerDoseInGradientType)serObj;

			CylinderVolume = serData.CylinderVolume;
			Index = serData.Index;
			Port = serData.Port;
		}

		/// <summary>Copies the data of this object into the serializer object.</summary>
		/// <param name="serObj">Serializer object to copy to.</param>
		protected override void OnCopyToSerializer(Object serObj) {
			base.OnCopyToSerializer(serObj);

			SerializerDoseInGradientType serData = (SerializerDoseInGradientType)serObj;
			serData.CylinderVolume = CylinderVolume;
			serData.Index = Index;
			serData.Port = Port;
		}
		#endregion //Methods
	}
}

namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino {
	using System;
	using System.Diagnostics;
	using System.CodeDom.Compiler;
	using System.Xml.Serialization;
	using System.ComponentModel;
	using System.Windows.Forms;
	using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;

	#region SerializerPrepare
	/// <remarks/>
	[SerializableAttribute()]
	public partial class SerializerPrepare : UserControls.Method.SerializerTimeTableEntryBaseType {

		/// <remarks/>
		public int CylinderVolume {
			get;
			set;
		}

		/// <remarks/>
		public int Index {
			get;
			set;
		}
	}
	#endregion //SerializerPrepare

	#region Prepare
	/// <summary>
	/// Time table entry class.
	/// </summary>
	public sealed class Prepare : UserControls.Method.TimeTableEntryBaseType, UserControls.TimeTable.UserControls.Dosino.ITTPrepare {

		#region Fields
		private const int TOLERANCE = 0;
		private int cylinderVolume;
		private int index;
		#endregion //Fields

		#region Properties

		#region CylinderVolume
		/// <summary>
		/// CylinderVolume
		/// </summary>
		public int CylinderVolume {
			get { return cylinderVolume; }
			set {
				if (cylinderVolume != value) {
					cylinderVolume = value;
					OnPropertyChanged(nameof(CylinderVolume));
				}
			}
		}
		#endregion //CylinderVolume

		#region Index
		/// <summary>
		/// Index
		/// </summary>
		public int Index {
			get { return index; }
			set {
				if (index != value) {
					index = value;
					OnPropertyChanged(nameof(Index));
				}
			}
		}
		#endregion //Index
		#endregion //Properties

		#region .ctors

		/// <summary>
		/// C'tor
		/// </summary>
		/// <param name="root">Root method.</param>
		/// <param name="type">DataType of time table entry.</param>
		public Prepare(UserControls.Method.MethodBaseType root, UserControls.Method.MethodPart.DataType type)
			: base(root, type) {
		}

		/// <summary>
		/// C'tor
		/// </summary>
		/// <param name="root">Root method.</param>
		/// <param name="lower">Lower value.</param>
		/// <param name="upper">Upper value.</param>
		/// <param name="fullDefault">Full default value.</param>
		/// <param name="defaultData">default value.</param>
		public Prepare(UserControls.Method.MethodBaseType root, UserControls.Method.TimeTableEntryBaseType lower, UserControls.Method.TimeTableEntryBaseType upper, UserControls.Method.TimeTableEntryBaseType fullDefault, UserControls.Method.TimeTableEntryBaseType defaultData)
			: base(root, lower, upper, fullDefault, defaultData) {
		}

		#endregion //.ctors

		#region Methods

		/// <summary>
		/// Creation of type of serializer.
		/// </summary>
		/// <returns>Type of serializer.</returns>
		protected override object CreateSerializerObject() {
			return new SerializerPrepare();
		}

		/// <summary>
		/// Copies the passed object into this object.
		/// </summary>
		/// <param name="src">Source to copy from.</param>
		protected override void OnCopyFrom(IBusinessObject src) {
			base.OnCopyFrom(src);

			Prepare typedSource = (Prepare)src;

			CylinderVolume = typedSource.CylinderVolume;
			Index = typedSource.Index;
		}

		/// <summary>Copies the data from serializer into this object.</summary>
		/// <param name="serObj">Serializer object to copy from.</param>
		protected override void OnCopyFromSerializer(object serObj) {
			base.OnCopyFromSerializer(serObj);

			SerializerPrepare serData = (SerializerPrepare)serObj;

			if (ContainsInfrastructureData) {

				CylinderVolume = BusinessObject.FromSerInt( serData.CylinderVolume );
				Index = BusinessObject.FromSerInt( serData.Index );
			}
			else {
				CylinderVolume = serData.CylinderVolume;
				Index = serData.Index;
			}
		}

		/// <summary>Copies the data of this object into the serializer object.</summary>
		/// <param name="serObj">Serializer object to copy to.</param>
		protected override void OnCopyToSerializer(object serObj) {
			base.OnCopyToSerializer(serObj);

			SerializerPrepare serData = (SerializerPrepare)serObj;
				serData.CylinderVolume = CylinderVolume;
				serData.Index = Index;
		}

		/// <summary>
		/// Gets a string describing the parameter of this TimeTable entry.
		/// </summary>
		/// <returns>A string describing the parameter of this TimeTable entry.</returns>
		protected override string GetParameter() {

			var res =
				string.Format(FlexCubeMethodResources.String_TTDosinoParameterIndex, (Index.ToString() ?? ""));
			return res;
			
		}

		#endregion //Methods
	}
	#endregion
}

namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino {
	using System;
	using System.Diagnostics;
	using System.CodeDom.Compiler;
	using System.Xml.Serialization;
	using System.ComponentModel;
	using System.Windows.Forms;
	using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;

	#region SerializerEmpty
	/// <remarks/>
	[SerializableAttribute()]
	public partial class SerializerEmpty : UserControls.Method.SerializerTimeTableEntryBaseType {

		/// <remarks/>
		public int CylinderVolume {
			get;
			set;
		}

		/// <remarks/>
		public int Index {
			get;
			set;
		}
	}
	#endregion //SerializerEmpty

	#region Empty
	/// <summary>
	/// Time table entry class.
	/// </summary>
	public sealed class Empty : UserControls.Method.TimeTableEntryBaseType, UserControls.TimeTable.UserControls.Dosino.ITTEmpty {

		#region Fields
		private const int TOLERANCE = 0;
		private int cylinderVolume;
		private int index;
		#endregion //Fields

		#region Properties

		#region CylinderVolume
		/// <summary>
		/// CylinderVolume
		/// </summary>
		public int CylinderVolume {
			get { return cylinderVolume; }
			set {
				if (cylinderVolume != value) {
					cylinderVolume = value;
					OnPropertyChanged(nameof(CylinderVolume));
				}
			}
		}
		#endregion //CylinderVolume

		#region Index
		/// <summary>
		/// Index
		/// </summary>
		public int Index {
			get { return index; }
			set {
				if (index != value) {
					index = value;
					OnPropertyChanged(nameof(Index));
				}
			}
		}
		#endregion //Index
		#endregion //Properties

		#region .ctors

		/// <summary>
		/// C'tor
		/// </summary>
		/// <param name="root">Root method.</param>
		/// <param name="type">DataType of time table entry.</param>
		public Empty(UserControls.Method.MethodBaseType root, UserControls.Method.MethodPart.DataType type)
			: base(root, type) {
		}

		/// <summary>
		/// C'tor
		/// </summary>
		/// <param name="root">Root method.</param>
		/// <param name="lower">Lower value.</param>
		/// <param name="upper">Upper value.</param>
		/// <param name="fullDefault">Full default value.</param>
		/// <param name="defaultData">default value.</param>
		public Empty(UserControls.Method.MethodBaseType root, UserControls.Method.TimeTableEntryBaseType lower, UserControls.Method.TimeTableEntryBaseType upper, UserControls.Method.TimeTableEntryBaseType fullDefault, UserControls.Method.TimeTableEntryBaseType defaultData)
			: base(root, lower, upper, fullDefault, defaultData) {
		}

		#endregion //.ctors

		#region Methods

		/// <summary>
		/// Creation of type of serializer.
		/// </summary>
		/// <returns>Type of serializer.</returns>
		protected override object CreateSerializerObject() {
			return new SerializerEmpty();
		}

		/// <summary>
		/// Copies the passed object into this object.
		/// </summary>
		/// <param name="src">Source to copy from.</param>
		protected override void OnCopyFrom(IBusinessObject src) {
			base.OnCopyFrom(src);

			Empty typedSource = (Empty)src;

			CylinderVolume = typedSource.CylinderVolume;
			Index = typedSource.Index;
		}

		/// <summary>Copies the data from serializer into this object.</summary>
		/// <param name="serObj">Serializer object to copy from.</param>
		protected override void OnCopyFromSerializer(object serObj) {
			base.OnCopyFromSerializer(serObj);

			SerializerEmpty serData = (SerializerEmpty)serObj;

			if (ContainsInfrastructureData) {

				CylinderVolume = BusinessObject.FromSerInt( serData.CylinderVolume );
				Index = BusinessObject.FromSerInt( serData.Index );
			}
			else {
				CylinderVolume = serData.CylinderVolume;
				Index = serData.Index;
			}
		}

		/// <summary>Copies the data of this object into the serializer object.</summary>
		/// <param name="serObj">Serializer object to copy to.</param>
		protected override void OnCopyToSerializer(object serObj) {
			base.OnCopyToSerializer(serObj);

			SerializerEmpty serData = (SerializerEmpty)serObj;
				serData.CylinderVolume = CylinderVolume;
				serData.Index = Index;
		}

		/// <summary>
		/// Gets a string describing the parameter of this TimeTable entry.
		/// </summary>
		/// <returns>A string describing the parameter of this TimeTable entry.</returns>
		protected override string GetParameter() {

			var res =
				string.Format(FlexCubeMethodResources.String_TTDosinoParameterIndex, (Index.ToString() ?? ""));
			return res;
			
		}

		#endregion //Methods
	}
	#endregion
}
