/*
 * Defines the full-loop injection settings at the method-part level and copies them between
 * instances and a SerializerAliasFullLoopInjectionType object. Unlike the time table entry, the
 * syringe speed is held as the TTAliasSyringeSpeed enum, so no number-to-enum conversion is needed
 * here. Root is re-exposed as FlexCubeMethod by casting the base root, which throws if the part
 * belongs to another method type. Each copy override runs the base first and then assigns all six
 * fields through the property setters, which raise change notifications only for values that
 * differ.
 */
using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;
using Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Alias;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.FullLoop
{
	public class AliasFullLoopInjectionType : MethodPart, IAliasFullLoopInjectionType
	{
// Construction:

		public AliasFullLoopInjectionType(MethodBaseType root, MethodPart.DataType type) : base(root, type) { }

		public AliasFullLoopInjectionType(MethodBaseType root, MethodPart lower, MethodPart upper, MethodPart fullDefault, MethodPart defaultData) : base(root, lower, upper, fullDefault, defaultData) { }

// Properties:

		[NoLimitCheck(true)]
		[IncludeIntoReport(false)]
		public new FlexCubeMethod Root { get { return (FlexCubeMethod) base.Root; } }

// IAliasFullLoopInjectionType:

		bool airSegment;
		bool headSpacePressure;
		float needleHeight;
		int rinsingVolume;
		/// <summary>
		/// Typed as the enum here, whereas SerializerAliasFullLoopInjection and the time table
		/// entry carry the speed as an int.
		/// </summary>
		TTAliasSyringeSpeed syringeSpeed;
		bool washAfterInjection;

		public bool AirSegment { get { return airSegment; } set { if (airSegment != value) { airSegment = value; OnPropertyChanged("AirSegment"); } } }
		public bool HeadSpacePressure { get { return headSpacePressure; } set { if (headSpacePressure != value) { headSpacePressure = value; OnPropertyChanged("HeadSpacePressure"); } } }
		public float NeedleHeight { get { return needleHeight; } set { if (needleHeight != value) { needleHeight = value; OnPropertyChanged("NeedleHeight"); } } }
		public int RinsingVolume { get { return rinsingVolume; } set { if (rinsingVolume != value) { rinsingVolume = value; OnPropertyChanged("RinsingVolume"); } } }
		public TTAliasSyringeSpeed SyringeSpeed { get { return syringeSpeed; } set { if (syringeSpeed != value) { syringeSpeed = value; OnPropertyChanged("SyringeSpeed"); } } }
		public bool WashAfterInjection { get { return washAfterInjection; } set { if (washAfterInjection != value) { washAfterInjection = value; OnPropertyChanged("WashAfterInjection"); } } }

// BusinessObject : SerializableBusinessObject

		protected override object CreateSerializerObject() { return new SerializerAliasFullLoopInjectionType(); }

		protected override void OnCopyFrom(IBusinessObject src)
		{
			base.OnCopyFrom(src);

			// Throws InvalidCastException if src is not an AliasFullLoopInjectionType.
			var kwObj = (AliasFullLoopInjectionType) src;
			RinsingVolume = kwObj.RinsingVolume;
			NeedleHeight = kwObj.NeedleHeight;
			SyringeSpeed = kwObj.SyringeSpeed;
			AirSegment = kwObj.AirSegment;
			HeadSpacePressure = kwObj.HeadSpacePressure;
			WashAfterInjection = kwObj.WashAfterInjection;
		}

		protected override void OnCopyFromSerializer(object serObj) 
		{	
			base.OnCopyFromSerializer(serObj);

			var kwObj = (SerializerAliasFullLoopInjectionType) serObj;
			// No infrastructure-data branch here: serializer values are taken as they are, with no
			// FromSer conversion.
			RinsingVolume = kwObj.RinsingVolume;
			NeedleHeight = kwObj.NeedleHeight;
			SyringeSpeed = kwObj.SyringeSpeed;
			AirSegment = kwObj.AirSegment;
			HeadSpacePressure = kwObj.HeadSpacePressure;
			WashAfterInjection = kwObj.WashAfterInjection;
		}

		protected override void OnCopyToSerializer(object serObj)
		{	
			base.OnCopyToSerializer(serObj);

			// Writes the same six fields that OnCopyFromSerializer reads, so a write followed by a
			// read restores them.
			var kwObj = (SerializerAliasFullLoopInjectionType) serObj;
			kwObj.RinsingVolume = RinsingVolume;
			kwObj.NeedleHeight = NeedleHeight;
			kwObj.SyringeSpeed = SyringeSpeed;
			kwObj.AirSegment = AirSegment;
			kwObj.HeadSpacePressure = HeadSpacePressure;
			kwObj.WashAfterInjection = WashAfterInjection;
		}
	}
}
