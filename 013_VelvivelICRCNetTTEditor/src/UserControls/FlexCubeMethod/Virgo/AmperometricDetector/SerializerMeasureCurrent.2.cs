using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.AmperometricDetector
{
    [Serializable]
    [GeneratedCodeAttribute("TallalorCodeGen", "1.0.5847.25581")]
    [System.Diagnostics.DebuggerStepThrough]
    [DesignerCategoryAttribute("code")]
    public class SerializerMeasureCurrent : SerializerTimeTableEntryBaseType
    {
        public int Index { get { return index; } set { index = value; } }
        private int index;
    }
}
