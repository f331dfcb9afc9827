using System;
using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;
using System.Xml.Serialization;
using Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.TTPump;
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;
using static Velvivel.IC.RCNet.TTEditor.UserControls.Method.MethodPart;
using System.CodeDom.Compiler;
using System.Diagnostics;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod
{
    [GeneratedCodeAttribute("TallalorCodeGen", "1.0.5847.25581")]
    [Serializable]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [DebuggerStepThrough]
    public class SerializerPumpForVolume : SerializerTimeTableEntryBaseType
    {
        private double volumeField;
        private double flowField;
        private bool flowFieldSpecified;
        private TTSolventChannelEnum solventChannelAField;
        private bool solventChannelAFieldSpecified;
        private TTSolventChannelEnum solventChannelBField;
        private bool solventChannelBFieldSpecified;
        public double Volume { get { return this.volumeField; } set { this.volumeField = value; }}
        public double Flow { get { return this.flowField; } set { this.flowField = value; } }
        [XmlIgnoreAttribute()]
        public bool FlowSpecified {  get { return this.flowFieldSpecified; } set { this.flowFieldSpecified = value; } }
        public TTSolventChannelEnum SolventChannelA {  get { return this.solventChannelAField; } set {this.solventChannelAField = value; } }
        [XmlIgnoreAttribute()]
        public bool SolventChannelASpecified { get { return this.solventChannelAFieldSpecified; } set { this.solventChannelAFieldSpecified = value; } }
        public TTSolventChannelEnum SolventChannelB { get { return this.solventChannelBField; } set { this.solventChannelBField = value; } }
        [XmlIgnoreAttribute()]
        public bool SolventChannelBSpecified { get { return this.solventChannelBFieldSpecified; }  set {this.solventChannelBFieldSpecified = value; } }
    }
}
