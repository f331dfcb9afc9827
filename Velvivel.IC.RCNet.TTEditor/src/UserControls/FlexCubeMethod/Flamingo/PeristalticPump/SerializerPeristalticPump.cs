using System.CodeDom.Compiler;
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;
using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Flamingo.PeristalticPump;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod;
using System;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Flamingo.PeristalticPump
{
    [GeneratedCodeAttribute("TallalorCodeGen", "1.0.5847.25581")]
    [Serializable()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class SerializerPeristalticPump : SerializerTimeTableEntryBaseType
    {
        //Back Variables
        private int rateField;
        private bool onOff;

        //Properties
        public int Rate
        {
            get
            {
                return this.rateField;
            }
            set
            {
                this.rateField = value;
            }
        }

        public bool OnOff
        {
            get { return onOff; }
            set { onOff = value; }
        }
    }
}
