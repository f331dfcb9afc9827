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
    public class SerializerScanLines : SerializerTimeTableEntryBaseType
    {
        public int Index
        {
            get { return index; }
            set { index = value; }
        }

        public string InputSignal
        {
            get { return inputSignal; }
            set { inputSignal = value; }
        }

        public double TimeOut
        {
            get { return timeOut; }
            set { timeOut = value; }
        }

        public bool UseTimeOut
        {
            get { return useTimeOut; }
            set { useTimeOut = value; }
        }
        #region Private fields

        private int index;
        private string inputSignal;
        private double timeOut;
        private bool useTimeOut;
        #endregion
    }
}
