using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;
using Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Virgo.Detector;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.ConductivityDetector
{
    /// <summary>
    /// FlexCubeMethod.Virgo.ConductivityDetector.MeasureConductivityType
    /// </summary>
    public class MeasureConductivityType : MethodPart, IMeasureConductivityType
    {
        private int index;

        /// <summary>
        /// Index
        /// </summary>
        public int Index
        {
            get
            {
                return this.index;
            }
            set
            {
                if (this.index != value)
                {
                    this.index = value;
                    OnPropertyChanged("Index");
                }
            }
        }
        /// <summary>
        /// Root method
        /// </summary>
        [IncludeIntoReport(false)]
        [NoLimitCheck(true)]
        public FlexCubeMethod Root
        {
            get { return (FlexCubeMethod)base.Root; }
        }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="root"></param>
        /// <param name="type"></param>
        public MeasureConductivityType(FlexCubeMethod root, DataType type)
            : base(root, type)
        {
            SetupUnits();
        }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="root"></param>
        /// <param name="lower"></param>
        /// <param name="upper"></param>
        /// <param name="fullDefault"></param>
        /// <param name="defaultData"></param>
        public MeasureConductivityType(FlexCubeMethod root,
                                MethodPart lower,
                                MethodPart upper,
                                MethodPart fullDefault,
                                MethodPart defaultData)
            : base(root, lower, upper, fullDefault, defaultData)
        {
            SetupUnits();
        }
        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        protected override object CreateSerializerObject()
        {
            return new SerializerMeasureConductivityType();
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="src"></param>
        protected override void OnCopyFrom(Velvivel.IC.RCNet.TTEditor.DriverBaseBO.IBusinessObject src)
        {
            base.OnCopyFrom(src);

            MeasureConductivityType s = (MeasureConductivityType)src;
            this.Index = s.Index;
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="serObj"></param>
        protected override void OnCopyFromSerializer(object serObj)
        {
            base.OnCopyFromSerializer(serObj);

            SerializerMeasureConductivityType ser = (SerializerMeasureConductivityType)serObj;
            this.Index = ser.Index;
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="serObj"></param>
        protected override void OnCopyToSerializer(object serObj)
        {
            base.OnCopyToSerializer(serObj);

            SerializerMeasureConductivityType ser = (SerializerMeasureConductivityType)serObj;
            ser.Index = this.Index;
        }

        /// <remarks/>
        [GeneratedCodeAttribute("TallalorCodeGen", "1.0.5847.25581")]
        [Serializable()]
        [DebuggerStepThrough()]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        public partial class SerializerMeasureConductivityType {
            private int indexField;

            /// <remarks/>
            public int Index {
                get {
                    return this.indexField;
                }
                set {
                    this.indexField = value;
                }
            }
        }
    }
}
