#region using

using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;

#endregion

namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Lumen.AbsorbanceDetector
{
    [Serializable]
    [GeneratedCodeAttribute("TallalorCodeGen", "1.0.5847.25581")]
    [DesignerCategoryAttribute("code")]
    [DebuggerStepThrough]
    public class SerializerMeasureSpectrum : SerializerTimeTableEntryBaseType
    {
    }
}
