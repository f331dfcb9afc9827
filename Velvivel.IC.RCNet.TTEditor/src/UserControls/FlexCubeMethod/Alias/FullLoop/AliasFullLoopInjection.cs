/*
 * Holds the six settings of one full-loop injection step as a time table entry and moves them
 * between copies, a serializer object and a display string. Each property setter stores the value
 * and raises a property-changed notification only when the value differs, so bulk copies notify
 * just for fields that actually change. The serializer overrides call the base first and then cast
 * the passed object to SerializerAliasFullLoopInjection, the type CreateSerializerObject supplies.
 * The syringe speed is kept as a plain int and turned into the TTAliasSyringeSpeed enum only when
 * the parameter text is built.
 */
using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;
using Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Alias;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.FullLoop
{
	public sealed class AliasFullLoopInjection : TimeTableEntryBaseType, TimeTable.UserControls.Alias.ITTAliasFullLoopInjection
	{
		#region Construct

		public AliasFullLoopInjection(MethodBaseType root, MethodPart.DataType type) : base(root, type) { }

		public AliasFullLoopInjection(MethodBaseType root, TimeTableEntryBaseType lower, TimeTableEntryBaseType upper, TimeTableEntryBaseType fullDefault, TimeTableEntryBaseType defaultData) : base(root, lower, upper, fullDefault, defaultData) { }

		#endregion Construct

		#region Part

		bool airSegment;
		bool headSpacePressure;
		float needleHeight;
		int rinsingVolume;
		/// <summary>
		/// Stored as an int rather than the enum; GetParameter maps it back by parsing its decimal
		/// text.
		/// </summary>
		int syringeSpeed;
		bool washAfterInjection;

		public bool AirSegment { get { return airSegment; } set { if (airSegment != value) { airSegment = value; OnPropertyChanged("AirSegment"); } } }
		public bool HeadSpacePressure { get { return headSpacePressure; } set { if (headSpacePressure != value) { headSpacePressure = value; OnPropertyChanged("HeadSpacePressure"); } } }
		public float NeedleHeight { get { return needleHeight; } set { if (needleHeight != value) { needleHeight = value; OnPropertyChanged("NeedleHeight"); } } }
		public int RinsingVolume { get { return rinsingVolume; } set { if (rinsingVolume != value) { rinsingVolume = value; OnPropertyChanged("RinsingVolume"); } } }
		public int SyringeSpeed { get { return syringeSpeed; } set { if (syringeSpeed != value) { syringeSpeed = value; OnPropertyChanged("SyringeSpeed"); } } }
		public bool WashAfterInjection { get { return washAfterInjection; } set { if (washAfterInjection != value) { washAfterInjection = value; OnPropertyChanged("WashAfterInjection"); } } }

		#endregion Part

		protected override object CreateSerializerObject() { return new SerializerAliasFullLoopInjection(); }

		/// <summary>
		/// Builds the summary text by printing the int speed as a decimal string and parsing it
		/// into TTAliasSyringeSpeed, so 2 becomes the member whose value is 2, and a number with no
		/// named member still parses and prints as that number. Volumes get units and flags become
		/// Yes or No, e.g. RinsingVolume 50 and NeedleHeight 1.5 give "50 µL" and "1.5 mm", the
		/// float using the current culture's decimal mark.
		/// </summary>
		protected override string GetParameter() { var enumValue = (TTAliasSyringeSpeed) System.Enum.Parse(typeof (TTAliasSyringeSpeed), SyringeSpeed.ToString()); return string.Format(FlexCubeMethodResources.String_TTAliasFullLoopInjectionWithParameters, string.Format("{0} µL", RinsingVolume), string.Format("{0} mm", NeedleHeight), string.Format("{0}", enumValue), AirSegment ? "Yes" : "No", HeadSpacePressure ? "Yes" : "No", WashAfterInjection ? "Yes" : "No"); }

		protected override void OnCopyFrom(IBusinessObject src)
		{
			base.OnCopyFrom(src);

			// The cast throws InvalidCastException unless src is an AliasFullLoopInjection; base
			// state has already been copied by then.
			var kwObj = (AliasFullLoopInjection) src;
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

			var kwObj = (SerializerAliasFullLoopInjection) serObj;

			// With infrastructure data the values pass through the BusinessObject.FromSer
			// converters; SyringeSpeed is copied unchanged on both branches.
			if (ContainsInfrastructureData)
			{
				RinsingVolume = BusinessObject.FromSerInt(kwObj.RinsingVolume);
				// FromSerDouble yields a double, narrowed to float here.
				NeedleHeight = (float) BusinessObject.FromSerDouble(kwObj.NeedleHeight);
				AirSegment = BusinessObject.FromSerBool(kwObj.AirSegment);
				HeadSpacePressure = BusinessObject.FromSerBool(kwObj.HeadSpacePressure);
				WashAfterInjection = BusinessObject.FromSerBool(kwObj.WashAfterInjection);
				SyringeSpeed = kwObj.SyringeSpeed;
			}
			else
			{
				RinsingVolume = kwObj.RinsingVolume;
				NeedleHeight = kwObj.NeedleHeight;
				SyringeSpeed = kwObj.SyringeSpeed;
				AirSegment = kwObj.AirSegment;
				HeadSpacePressure = kwObj.HeadSpacePressure;
				WashAfterInjection = kwObj.WashAfterInjection;
			}
		}

		protected override void OnCopyToSerializer(object serObj)
		{
			base.OnCopyToSerializer(serObj);

			var kwObj = (SerializerAliasFullLoopInjection) serObj;
			kwObj.RinsingVolume = RinsingVolume;
			kwObj.NeedleHeight = NeedleHeight;
			kwObj.SyringeSpeed = SyringeSpeed;
			kwObj.AirSegment = AirSegment;
			kwObj.HeadSpacePressure = HeadSpacePressure;
			kwObj.WashAfterInjection = WashAfterInjection;
		}
	}
}
