using System;
using System.CodeDom.Compiler;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod;
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;


namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Lumen.AbsorbanceDetector
{
    /// <summary>
    /// For ITTMeasureSpectrum
    /// </summary>
    public class MeasureSpectrumType : MethodPart, IMeasureSpectrumType
    {
        /// <summary>
        /// Data Structure, which hold this method. This method is auto-referenced.
        /// </summary>
        [IncludeIntoReport(false)]
        [NoLimitCheck(true)]
        public new FlexCubeMethod Root
        {
            get
            {
                return (FlexCubeMethod)base.Root;
            }
        }

        #region Constructors
        /// <summary>
        /// Do NOT call directly. Use Method.New();

        /// </summary>
        public MeasureSpectrumType(FlexCubeMethod root, DataType type)
            : base(root, type)
        {
            SetupUnits();
        }

        public MeasureSpectrumType(FlexCubeMethod root, MethodPart lower, MethodPart upper, MethodPart fullDefault, MethodPart defaultData)
            : base(root, lower, upper, fullDefault, defaultData)
        {
            SetupUnits();
        }
        #endregion


        #region Serialization
        protected override object CreateSerializerObject()
        {
            return new SerializerMeasureSpectrumType();
        }

        protected override void OnCopyFrom(DriverBaseBO.IBusinessObject src)
        {
            base.OnCopyFrom(src);

            MeasureSpectrumType realSrc = (MeasureSpectrumType)src;
        }

        protected override void OnCopyFromSerializer(object serObj)
        {
            base.OnCopyFromSerializer(serObj);

            SerializerMeasureSpectrumType realSrc = (SerializerMeasureSpectrumType)serObj;
        }

        protected override void OnCopyToSerializer(object serObj)
        {
            base.OnCopyToSerializer(serObj);

            SerializerMeasureSpectrumType realBo = (SerializerMeasureSpectrumType)serObj;
        }
        #endregion

        [GeneratedCodeAttribute("TallalorCodeGen", "1.0.5847.25581")]
        [Serializable()]
        [System.Diagnostics.DebuggerStepThroughAttribute()]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        public class SerializerMeasureSpectrumType
        {
            #region Private Variables
            private int channel=0;
            #endregion

            #region Public properties
            public int Channel
            {
                get { return channel; }
                set { channel = value; }
            }
            #endregion
        }
    }
}
