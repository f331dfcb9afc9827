/*
 * Method-part form of the injector switch position, holding the start position as the
 * TTAliasInjectorStartPosition enum and copying it between instances and
 * SerializerAliasInjectorSwitchPositionType. Both constructors call SetupUnits after the base
 * constructor, so every instance gets it however it was built. Root is re-exposed as
 * FlexCubeMethod through a cast of the base root.
 */
using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;
using Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Alias.Injector;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.Injector
{
	public class AliasInjectorSwitchPositionType : MethodPart, IAliasInjectorSwitchPositionType
	{
// Construction:

		public AliasInjectorSwitchPositionType(MethodBaseType root, MethodPart.DataType type) : base(root, type) { SetupUnits(); }

		public AliasInjectorSwitchPositionType(MethodBaseType root, MethodPart lower, MethodPart upper, MethodPart fullDefault, MethodPart defaultData) : base(root, lower, upper, fullDefault, defaultData) { SetupUnits(); }

// Properties:

		[NoLimitCheck(true)]
		[IncludeIntoReport(false)]
		public new FlexCubeMethod Root { get { return (FlexCubeMethod) base.Root; } }

// IAliasInjectorSwitchPositionType	:

		TTAliasInjectorStartPosition startPosition;

		/// <summary>
		/// Raises a property-changed notification only when the new value differs.
		/// </summary>
		public TTAliasInjectorStartPosition StartPosition { get { return startPosition; } set { if (startPosition != value) { startPosition = value; OnPropertyChanged("StartPosition"); } } }

// BusinessObject : SerializableBusinessObject

		protected override object CreateSerializerObject() { return new SerializerAliasInjectorSwitchPositionType(); }

		protected override void OnCopyFrom(IBusinessObject src)
		{
			base.OnCopyFrom(src);

			var kwObj = (AliasInjectorSwitchPositionType) src;
			StartPosition = kwObj.StartPosition;
		}

		protected override void OnCopyFromSerializer(object serObj) 
		{	
			base.OnCopyFromSerializer(serObj);

			var kwObj = (SerializerAliasInjectorSwitchPositionType) serObj;
			// Copied without any infrastructure-data conversion, unlike the time table entry; both
			// sides here use the enum type.
			StartPosition = kwObj.StartPosition;
		}

		protected override void OnCopyToSerializer(object serObj)
		{	
			base.OnCopyToSerializer(serObj);

			var kwObj = (SerializerAliasInjectorSwitchPositionType) serObj;
			kwObj.StartPosition = StartPosition;
		}
	}
}
