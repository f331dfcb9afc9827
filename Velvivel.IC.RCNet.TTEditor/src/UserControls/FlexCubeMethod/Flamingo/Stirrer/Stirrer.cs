using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Windows.Forms;
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;
using Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.BaseControls;
using static Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.Helper;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Flamingo.Stirrer
{
    [GeneratedCodeAttribute("TallalorCodeGen", "1.0.5847.25581")]
    [Serializable()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class SerializerStirrer : SerializerTimeTableEntryBaseType
    {
        //Back Variables
        private int rateField;
        private bool onOff;

        //Properties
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
    }

    /// <summary>
    /// For stirrer methods
    /// </summary>
    public sealed class Stirrer : TimeTableEntryBaseType, ITTModule
    {
        #region fields
        private int rate = 0;
        private bool onOff = false;
        #endregion fields

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the Stirrer class.
        /// </summary>
        public Stirrer(MethodBaseType root, DataType type)
            : base(root, type)
        {
        }

        public Stirrer(MethodBaseType root, TimeTableEntryBaseType lower, TimeTableEntryBaseType upper, TimeTableEntryBaseType fullDefault, TimeTableEntryBaseType defaultData)
            : base(root, lower, upper, fullDefault, defaultData)
        {
        }
        #endregion Constructors

        #region Serialization methods
        /// <summary>
        /// Creates new Serialized instance
        /// </summary>
        /// <returns>Serialized instance</returns>
        protected override object CreateSerializerObject()
        {
            return new SerializerStirrer();
        }

        protected override void OnCopyFrom(DriverBaseBO.IBusinessObject src)
        {
            base.OnCopyFrom(src);
            Stirrer realSrc = (Stirrer)src;
            Rate = realSrc.Rate;
            OnOff = realSrc.OnOff;
        }

        protected override void OnCopyFromSerializer(object serObj)
        {
            base.OnCopyFromSerializer(serObj);
            SerializerStirrer realSrc = (SerializerStirrer)serObj;

            Rate = realSrc.Rate;
            if (ContainsInfrastructureData)
            {
                Rate = DriverBaseBO.BusinessObject.FromSerInt(realSrc.Rate);
                OnOff = DriverBaseBO.BusinessObject.FromSerBool(realSrc.OnOff);
            }
            else
            {
                Rate = realSrc.Rate;
                OnOff = realSrc.OnOff;
            }
        }

        protected override void OnCopyToSerializer(object serObj)
        {
            base.OnCopyToSerializer(serObj);
            SerializerStirrer realBo = (SerializerStirrer)serObj;
            realBo.Rate = Rate;
            realBo.OnOff = OnOff;
        }

        protected override string GetParameter()
        {
            return string.Format(FlexCubeMethodResources.String_TTStirrerWithParameters,
                                 TTStirrerHelper.GetParameter(this));
        }
        #endregion Serialization methods

        #region public properties
        public int Rate
        {
            get { return rate; }
            set
            {
                if (rate == value)
                    return;

                rate = value;
                OnPropertyChanged("Rate");
            }
        }

        public bool OnOff
        {
            get { return onOff; }
            set
            {
                if (onOff == value)
                    return;

                onOff = value;
                OnPropertyChanged("OnOff");
            }
        }
        #endregion public properties
    }
}
