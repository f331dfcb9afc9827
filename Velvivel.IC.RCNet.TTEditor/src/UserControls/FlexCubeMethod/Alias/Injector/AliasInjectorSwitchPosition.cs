/*
 * Time table entry holding one injector start position as an int, with copy and serializer round
 * trips. GetParameter turns the int into a TTAliasInjectorStartPosition by parsing its decimal
 * text and inserts the member's name into a resource format string. The setter raises a
 * property-changed notification only on an actual change.
 */
using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;
using Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Alias;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.Injector
{
	public sealed class AliasInjectorSwitchPosition : TimeTableEntryBaseType, TimeTable.UserControls.Alias.Injector.ITTAliasInjectorSwitchPosition
	{
		#region Construct

		public AliasInjectorSwitchPosition(MethodBaseType root, MethodPart.DataType type) : base(root, type) { }

		public AliasInjectorSwitchPosition(MethodBaseType root, TimeTableEntryBaseType lower, TimeTableEntryBaseType upper, TimeTableEntryBaseType fullDefault, TimeTableEntryBaseType defaultData) : base(root, lower, upper, fullDefault, defaultData) { }

		#endregion Construct

		#region Part

		int startPosition;

		public int StartPosition { get { return startPosition; } set { if (startPosition != value) { startPosition = value; OnPropertyChanged("StartPosition"); } } }

		#endregion Part

		protected override object CreateSerializerObject() { return new SerializerAliasInjectorSwitchPosition(); }

		/// <summary>
		/// Enum.Parse accepts the numeric text, e.g. 1 maps to the member with value 1; a value
		/// with no named member still parses and is shown as the number.
		/// </summary>
		protected override string GetParameter() { var enumValue = (TimeTable.UserControls.Alias.Injector.TTAliasInjectorStartPosition) System.Enum.Parse(typeof(TimeTable.UserControls.Alias.Injector.TTAliasInjectorStartPosition), StartPosition.ToString()); return string.Format(FlexCubeMethodResources.String_TTAliasInjectorWithParameters, string.Format("{0}", enumValue)); }

		protected override void OnCopyFrom(IBusinessObject serObj)
		{
			base.OnCopyFrom(serObj);

			// Despite its name, serObj is a business object here; the cast throws unless it is an
			// AliasInjectorSwitchPosition.
			var kwObj = (AliasInjectorSwitchPosition) serObj;
			StartPosition = kwObj.StartPosition;
		}

		protected override void OnCopyFromSerializer(object serObj)
		{
			base.OnCopyFromSerializer(serObj);

			var kwObj = (SerializerAliasInjectorSwitchPosition) serObj;
			// Infrastructure data goes through FromSerInt; otherwise the stored int is taken
			// directly.
			StartPosition = ContainsInfrastructureData ? BusinessObject.FromSerInt(kwObj.StartPosition) : kwObj.StartPosition;
		}

		protected override void OnCopyToSerializer(object serObj)
		{
			base.OnCopyToSerializer(serObj);

			var kwObj = (SerializerAliasInjectorSwitchPosition) serObj;
			kwObj.StartPosition = StartPosition;
		}
	}
}
