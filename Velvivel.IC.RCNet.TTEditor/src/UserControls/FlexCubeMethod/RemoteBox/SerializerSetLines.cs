#region using

using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;

#endregion

namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.RemoteBox
{
    [Serializable]
    [GeneratedCodeAttribute("TallalorCodeGen", "1.0.5847.25581")]
    [DesignerCategoryAttribute("code")]
    [DebuggerStepThrough]
    public class SerializerSetLines : SerializerTimeTableEntryBaseType
    {
        public int Index
        {
            get { return index; }
            set { index = value; }
        }

        public string OutputSignal
        {
            get { return outputSignal; }
            set { outputSignal = value; }
        }

        public int PulseLength
        {
            get { return pulseLength; }
            set { pulseLength = value; }
        }
        #region Private fields

        private int index;
        private string outputSignal;
        private int pulseLength;
        #endregion
    }
}
