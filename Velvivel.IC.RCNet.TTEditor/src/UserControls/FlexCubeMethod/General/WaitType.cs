using System;
using System.CodeDom.Compiler;
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.General
{
    [GeneratedCodeAttribute("TallalorCodeGen", "1.0.5847.25581")]
    [Serializable()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class SerializerWaitType
    {
        private double waitTime;

        public double WaitTime
        {
            get { return waitTime; }
            set { waitTime = value; }
        }
    }

    /// <summary>
    /// For ITTWait
    /// </summary>
    public class WaitType : MethodPart, IWaitType
    {
        private double waitTime;
        private const double TOLERANCE = 0d;

        public double WaitTime
        {
            get { return waitTime; }
            set
            {
                if (Math.Abs(waitTime - value) > TOLERANCE)
                {
                    waitTime = value;
                    OnPropertyChanged("WaitTime");
                }
            }
        }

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
        /// <summary>
        /// Initializes a new instance of the WaitType class.
        /// </summary>
        public WaitType(FlexCubeMethod root, DataType type)
            : base(root, type)
        {
            SetupUnits();
        }

        public WaitType(FlexCubeMethod root, MethodPart lower, MethodPart upper, MethodPart fullDefault, MethodPart defaultData)
            : base(root, lower, upper, fullDefault, defaultData)
        {
            SetupUnits();
        }

        #region Serialization
        protected override object CreateSerializerObject()
        {
            return new SerializerWaitType();
        }

        protected override void OnCopyFrom(DriverBaseBO.IBusinessObject src)
        {
            base.OnCopyFrom(src);
            WaitType realSrc = (WaitType)src;
            WaitTime = realSrc.WaitTime;
        }

        protected override void OnCopyFromSerializer(object serObj)
        {
            base.OnCopyFromSerializer(serObj);
            SerializerWaitType realSrc = (SerializerWaitType)serObj;
            WaitTime = realSrc.WaitTime;
        }

        protected override void OnCopyToSerializer(object serObj)
        {
            base.OnCopyToSerializer(serObj);
            ((SerializerWaitType)serObj).WaitTime = WaitTime;
        }
        #endregion
    }
}
