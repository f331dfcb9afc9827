namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.Pump
{
    #region using

    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Xml.Serialization;
    using Method;

    #endregion

    /// <summary>
    ///   Metatype for MEASURE_PRESSURE.
    /// </summary>
    public class MeasurePressureType : MethodPart, IMeasurePressureType
    {
        private int index;

        [IncludeIntoReport(false)]
        [NoLimitCheck(true)]
        public new FlexCubeMethod Root
        {
            get
            {
                return (FlexCubeMethod)base.Root;
            }
        }

        public MeasurePressureType(FlexCubeMethod root, DataType type)
            : base(root, type)
        {
            SetupUnits();
        }

        public MeasurePressureType(FlexCubeMethod root, MethodPart lower, MethodPart upper, MethodPart fullDefault, MethodPart defaultData)
            : base(root, lower, upper, fullDefault, defaultData)
        {
            SetupUnits();
        }

        protected override object CreateSerializerObject()
        {
            return new SerializerMeasurePressureType();
        }

        protected override void OnCopyFrom(Velvivel.IC.RCNet.TTEditor.DriverBaseBO.IBusinessObject src)
        {
            base.OnCopyFrom(src);
            MeasurePressureType o = (MeasurePressureType)src;
            Index = o.Index;
        }

        protected override void OnCopyFromSerializer(object serObj)
        {
            base.OnCopyFromSerializer(serObj);
            SerializerMeasurePressureType o = (SerializerMeasurePressureType)serObj;
            Index = o.Index;
        }

        protected override void OnCopyToSerializer(object serObj)
        {
            base.OnCopyToSerializer(serObj);
            SerializerMeasurePressureType o = (SerializerMeasurePressureType)serObj;
            o.Index = Index;
        }

        #region Serializer
        [GeneratedCode("TallalorCodeGen", "1.0.5847.25581")]
        [Serializable]
        [DebuggerStepThrough]
        [DesignerCategory("code")]
        public class SerializerMeasurePressureType
        {
            private int index;

            public int Index
            {
                get
                {
                    return index;
                }
                set
                {
                    index = value;
                }
            }
        }
        #endregion

        #region IMeasurePressureType Members

        /// <summary>
        /// Gets or sets the index of the pump.
        /// </summary>
        /// <value>The index of the pump.</value>
        public int Index
        {
            get
            {
                return index;
            }
            set
            {
                if(index != value)
                {
                    index = value;
                    OnPropertyChanged("Index");
                }
            }
        }
        #endregion
    }
}
