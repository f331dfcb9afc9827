using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.CodeDom.Compiler;
using System.ComponentModel.Design;
using Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Alias;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.FullLoop
{
	[Serializable()]
	[GeneratedCode("TallalorCodeGen", "1.0.5847.25581")]
	[DesignerCategory("code")]
	[DebuggerStepThrough()]
	public class SerializerAliasFullLoopInjectionType
	{

		#region Properties
		public bool AirSegment { get; set; }

		public bool HeadSpacePressure { get; set; }

		public float NeedleHeight { get; set; }

		public int RinsingVolume { get; set; }

		public TTAliasSyringeSpeed SyringeSpeed { get; set; }

		public bool WashAfterInjection { get; set; }

		#endregion Properties

	}
}
