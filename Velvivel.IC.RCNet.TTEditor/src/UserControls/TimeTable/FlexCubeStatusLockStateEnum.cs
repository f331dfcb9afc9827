using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable
{
    /// <remarks/>
    [GeneratedCodeAttribute("TallalorCodeGen", "1.0.5847.25581")]
    [SerializableAttribute()]
    public enum FlexCubeStatusLockStateEnum
    {
        /// <remarks/>
        Unlocked,
        /// <remarks/>
        Locked
    }
}
