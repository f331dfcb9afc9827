using System;
using System.CodeDom.Compiler;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod;
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Flamingo.Stirrer
{
    [GeneratedCodeAttribute("TallalorCodeGen", "1.0.5847.25581")]
    [Serializable()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class SerializerStirrerType
    {
        #region Private Variables
        private int rateField;
        private bool onOff;
        #endregion
        #region Public Properties
        public int Rate
        {
            get
            {
                return this.rateField;
            }
            set
            {
                this.rateField = value;
            }
        }

        public bool OnOff
        {
            get { return onOff; }
            set { onOff = value; }
        }
        #endregion
    }

    /// <summary>
    /// For ITTStirrer
    /// </summary>
    public sealed class StirrerType : MethodPart, IStirrerType
    {
        #region Back variables
        private int rate = 0;
        private bool onOff = false;
        #endregion

        #region Properties
        public int Rate
        {
            get { return rate; }
            set
            {
                if (rate != value)
                {
                    rate = value;
                    OnPropertyChanged("Rate");
                }
            }
        }

        public bool OnOff
        {
            get { return onOff; }
            set
            {
                if (onOff != value)
                {
                    onOff = value;
                    OnPropertyChanged("OnOff");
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
        #endregion

        #region Constructors
        /// <summary>
        /// Do NOT call directly. Use Method.New();

        /// </summary>
        public StirrerType(FlexCubeMethod root, DataType type)
            : base(root, type)
        {
            SetupUnits();
        }

        public StirrerType(FlexCubeMethod root, MethodPart lower, MethodPart upper, MethodPart fullDefault, MethodPart defaultData)
            : base(root, lower, upper, fullDefault, defaultData)
        {
            SetupUnits();
        }
        #endregion

        #region Serialization
        protected override object CreateSerializerObject()
        {
            return new SerializerStirrerType();
        }

      

        protected override void OnCopyFrom(DriverBaseBO.IBusinessObject src)
        {
            base.OnCopyFrom(src);
            StirrerType realSrc = (StirrerType)src;
            Rate = realSrc.Rate;
            OnOff = realSrc.OnOff;
        }

        protected override void OnCopyFromSerializer(object serObj)
        {
            base.OnCopyFromSerializer(serObj);
            SerializerStirrerType realSrc = (SerializerStirrerType)serObj;
            Rate = DriverBaseBO.BusinessObject.FromSerInt(realSrc.Rate);
            OnOff = DriverBaseBO.BusinessObject.FromSerBool(realSrc.OnOff);
        }

        protected override void OnCopyToSerializer(object serObj)
        {
            base.OnCopyToSerializer(serObj);
            SerializerStirrerType realBo = (SerializerStirrerType)serObj;
            realBo.Rate = Rate;
            realBo.OnOff = OnOff;
        }
        #endregion
    }
}
