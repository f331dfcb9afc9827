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
    [System.Diagnostics.DebuggerStepThrough]
    [DesignerCategoryAttribute("code")]
    public class SerializerScanLinesType
    {
        private int index;
        private string inputSignal;
        private double timeOut;
        private bool useTimeOut;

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
    }

    #endregion

    /// <summary>
    /// Type Scan line
    /// </summary>
    public class ScanLinesType : MethodPart, IScanLinesType
    {
        public ScanLinesType(MethodBaseType root, DataType type)
            : base(root, type)
        {
            SetupUnits();
        }

        public ScanLinesType(MethodBaseType root, MethodPart lower, MethodPart upper, MethodPart fullDefault, MethodPart defaultData)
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

        public string InputSignal
        {
            get { return inputSignal; }
            set
            {
                if (inputSignal != value)
                {
                    inputSignal = value;
                    OnPropertyChanged("InputSignal");
                }
            }
        }

        [NoLimitCheck(true)]
        [IncludeIntoReport(false)]
        public new FlexCubeMethod Root
        {
            get { return (FlexCubeMethod)base.Root; }
        }

        public double TimeOut
        {
            get { return timeOut; }
            set
            {
                if (timeOut != value)
                {
                    timeOut = value;
                    OnPropertyChanged("TimeOut");
                }
            }
        }

        public bool UseTimeOut
        {
            get { return useTimeOut; }
            set
            {
                if (useTimeOut != value)
                {
                    useTimeOut = value;
                    OnPropertyChanged("UseTimeOut");
                }
            }
        }
        #region BusinessObject methods

        protected override void OnCopyFrom(IBusinessObject src)
        {
            base.OnCopyFrom(src);
            ScanLinesType o = (ScanLinesType)src;
            Index = o.Index;
            InputSignal = o.InputSignal;
            TimeOut = o.TimeOut;
            UseTimeOut = o.useTimeOut;
        }

        protected override object CreateSerializerObject()
        {
            return new SerializerScanLinesType();
        }

        #endregion

        #region Serializing / Deserializing

        protected override void OnCopyFromSerializer(object serObj)
        {
            base.OnCopyFromSerializer(serObj);
            SerializerScanLinesType s = (SerializerScanLinesType)serObj;
            Index = s.Index;
            InputSignal = s.InputSignal;
            TimeOut = s.TimeOut;
            UseTimeOut = s.UseTimeOut;
        }

        protected override void OnCopyToSerializer(object serObj)
        {
            base.OnCopyToSerializer(serObj);
            SerializerScanLinesType s = (SerializerScanLinesType)serObj;
            s.Index = Index;
            s.InputSignal = InputSignal;
            s.TimeOut = TimeOut;
            s.UseTimeOut = UseTimeOut;
        }
        #endregion

        #region Private fields

        private int index;
        private string inputSignal;
        private double timeOut;
        private bool useTimeOut;
        #endregion
    }
}
