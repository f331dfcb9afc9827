using System;
using System.CodeDom.Compiler;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod;
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Lumen.AbsorbanceDetector
{
    /// <summary>
    /// For ITTMeasureAbsorbance
    /// </summary>
    public class MeasureAbsorbanceType : MethodPart, IMeasureAbsorbanceType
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
        public MeasureAbsorbanceType(FlexCubeMethod root, DataType type)
            : base(root, type)
        {
            SetupUnits();
        }

        public MeasureAbsorbanceType(FlexCubeMethod root, MethodPart lower, MethodPart upper, MethodPart fullDefault, MethodPart defaultData)
            : base(root, lower, upper, fullDefault, defaultData)
        {
            SetupUnits();
        }
        #endregion


        #region Serialization
        protected override object CreateSerializerObject()
        {
            return new SerializerMeasureAbsorbanceType();
        }

        protected override void OnCopyFrom(DriverBaseBO.IBusinessObject src)
        {
            base.OnCopyFrom(src);

            MeasureAbsorbanceType realSrc = (MeasureAbsorbanceType)src;
            Channel = realSrc.Channel;
        }

        protected override void OnCopyFromSerializer(object serObj)
        {
            base.OnCopyFromSerializer(serObj);

            SerializerMeasureAbsorbanceType realSrc = (SerializerMeasureAbsorbanceType)serObj;
            Channel = realSrc.Channel;
        }

        protected override void OnCopyToSerializer(object serObj)
        {
            base.OnCopyToSerializer(serObj);

            SerializerMeasureAbsorbanceType realBo = (SerializerMeasureAbsorbanceType)serObj;
            realBo.Channel = Channel;
        }
        #endregion

        #region Properties
        private int channel = 0;

        public int Channel
        {
            get { return channel; }
            set
            {
                if (channel != value)
                {
                    channel = value;
                    OnPropertyChanged("Channel");
                }
            }
        }
        #endregion

        [GeneratedCodeAttribute("TallalorCodeGen", "1.0.5847.25581")]
        [Serializable()]
        [System.Diagnostics.DebuggerStepThroughAttribute()]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        public class SerializerMeasureAbsorbanceType
        {
            private int channel;

            public int Channel
            {
                get { return channel; }
                set { channel = value; }
            }
        }
    }
}
