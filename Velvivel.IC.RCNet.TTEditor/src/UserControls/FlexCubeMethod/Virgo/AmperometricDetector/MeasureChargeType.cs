#region using

using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;
using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;
using static Velvivel.IC.RCNet.TTEditor.UserControls.Method.MethodPart;
using Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Virgo.VADetector;

#endregion

namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.AmperometricDetector
{
    /// <summary>
    /// Charge type for the amperometric detector
    /// </summary>
    public class MeasureChargeType : MethodPart,
        IMeasureChargeType
    {
        private int index;

        [IncludeIntoReport(false)]
        [NoLimitCheck(true)]
        public new FlexCubeMethod Root
        {
            get { return (FlexCubeMethod)base.Root; }
        }

        public MeasureChargeType(FlexCubeMethod root, DataType type) :
            base(root, type)
        {
            SetupUnits();
        }

        public MeasureChargeType(FlexCubeMethod root, MethodPart lower, MethodPart upper, MethodPart fullDefault,
            MethodPart defaultData)
            : base(root, lower, upper, fullDefault, defaultData)
        {
            SetupUnits();
        }

        #region Serializer

        protected override object CreateSerializerObject()
        {
            return new SerializerMeasureChargeType();
        }

        #endregion

        #region BusinessObject

        protected override void OnCopyFrom(IBusinessObject src)
        {
            base.OnCopyFrom(src);
            MeasureChargeType o = (MeasureChargeType)src;
            Index = o.Index;
        }

        #endregion

        #region Serializing / Deserializing

        protected override void OnCopyFromSerializer(object serObj)
        {
            base.OnCopyFromSerializer(serObj);
            SerializerMeasureChargeType o = (SerializerMeasureChargeType)serObj;
            Index = o.Index;
        }

        protected override void OnCopyToSerializer(object serObj)
        {
            base.OnCopyToSerializer(serObj);
            SerializerMeasureChargeType o = (SerializerMeasureChargeType)serObj;
            o.Index = Index;
        }

        #endregion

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

        #region Serializer

        [Serializable]
        [GeneratedCodeAttribute("TallalorCodeGen", "1.0.5847.25581")]
        [DesignerCategoryAttribute("code")]
        [DebuggerStepThrough]
        public class SerializerMeasureChargeType
        {
            private int index;

            public int Index
            {
                get { return index; }
                set { index = value; }
            }
        }

        #endregion
    }
}
