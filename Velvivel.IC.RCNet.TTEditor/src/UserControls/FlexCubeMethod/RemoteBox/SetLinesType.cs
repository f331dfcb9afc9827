#region using

using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Xml.Serialization;
using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;
using static Velvivel.IC.RCNet.TTEditor.UserControls.Method.MethodPart;
using Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.RemoteBox;

#endregion

namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.RemoteBox
{
    #region Serializer

    [Serializable]
    [GeneratedCodeAttribute("TallalorCodeGen", "1.0.5847.25581")]
    [DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThrough]
    public class SerializerSetLinesType
    {
        private int index;
        private string outputSignal;
        private int pulseLength;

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
    }

    #endregion

    /// <summary>
    /// Type Set line
    /// </summary>
    public class SetLinesType : MethodPart, ISetLinesType
    {
        public SetLinesType(MethodBaseType root, DataType type)
            : base(root, type)
        {
            SetupUnits();
        }

        public SetLinesType(MethodBaseType root, MethodPart lower, MethodPart upper, MethodPart fullDefault, MethodPart defaultData)
            : base(root, lower, upper, fullDefault, defaultData)
        {
            SetupUnits();
        }

        public int Index
        {
            get { return index; }
            set
            {
                if (index != value)
                {
                    index = value;
                    OnPropertyChanged("Index");
                }
            }
        }

        public string OutputSignal
        {
            get { return outputSignal; }
            set
            {
                if (outputSignal != value)
                {
                    outputSignal = value;
                    OnPropertyChanged("OutputSignal");
                }
            }
        }

        public int PulseLength
        {
            get { return pulseLength; }
            set
            {
                if (pulseLength != value)
                {
                    pulseLength = value;
                    OnPropertyChanged("PulseLength");
                }
            }
        }

        [NoLimitCheck(true)]
        [IncludeIntoReport(false)]
        public new FlexCubeMethod Root
        {
            get { return (FlexCubeMethod)base.Root; }
        }
        #region BusinessObject methods

        protected override void OnCopyFrom(IBusinessObject src)
        {
            base.OnCopyFrom(src);
            SetLinesType o = (SetLinesType)src;
            Index = o.Index;
            OutputSignal = o.OutputSignal;
            PulseLength = o.PulseLength;
        }

        protected override object CreateSerializerObject()
        {
            return new SerializerSetLinesType();
        }

        #endregion

        #region Serializing / Deserializing

        protected override void OnCopyFromSerializer(object serObj)
        {
            base.OnCopyFromSerializer(serObj);
            SerializerSetLinesType s = (SerializerSetLinesType)serObj;
            Index = s.Index;
            OutputSignal = s.OutputSignal;
            PulseLength = s.PulseLength;
        }

        protected override void OnCopyToSerializer(object serObj)
        {
            base.OnCopyToSerializer(serObj);
            SerializerSetLinesType s = (SerializerSetLinesType)serObj;
            s.Index = Index;
            s.OutputSignal = OutputSignal;
            s.PulseLength = PulseLength;
        }
        #endregion

        #region Private fields

        private int index;
        private string outputSignal;
        private int pulseLength;
        #endregion
    }
}
