using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod
{
	[Serializable]
	[GeneratedCodeAttribute( "TallalorCodeGen", "1.0.5847.25581" )]
	[DebuggerStepThroughAttribute()]
	[DesignerCategoryAttribute( "code" )]
	public class SerializerFlexCubePumpType
	{
		private System.Double flowField;

		private System.Double highPressureLimitField;

		private System.Double lowPressureLimitField;

		public System.Double Flow
		{
			get { return flowField; }
			set { flowField = value; }
		}

		public System.Double HighPressureLimit
		{
			get { return highPressureLimitField; }
			set { highPressureLimitField = value; }
		}

		public System.Double LowPressureLimit
		{
			get { return lowPressureLimitField; }
			set { lowPressureLimitField = value; }
		}

		public SerializerFlexCubePumpType()
		{
		}
	}
}
