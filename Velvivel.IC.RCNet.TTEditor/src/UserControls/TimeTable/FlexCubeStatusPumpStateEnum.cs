using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable
{
    /// <remarks/>
    [GeneratedCodeAttribute("TallalorCodeGen", "1.0.5847.25581")]
    [SerializableAttribute()]
    public enum FlexCubeStatusPumpStateEnum
    {
        /// <remarks/>
        On,
        /// <remarks/>
        Off,
        /// <remarks/>
        Initializing,
        /// <remarks/>
        Busy,
        /// <remarks/>
        Locked
    }
}
