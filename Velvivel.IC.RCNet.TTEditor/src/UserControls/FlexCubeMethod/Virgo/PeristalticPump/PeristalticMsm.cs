namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.PeristalticPump
{
    #region using

    using Method;
    using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;
    using static Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.Helper;
    using Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Virgo.PeristalticMsm;
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Xml.Serialization;

    #endregion

    [GeneratedCode("TallalorCodeGen", "1.0.5847.25581")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public class SerializerPeristalticMsm : SerializerTimeTableEntryBaseType
    { 
        private int rateIndex;
        
        private int rateField;
        
        private bool onOff;

        public int Index
        {
            get
            {
                return rateIndex;
            }
            set
            {
                rateIndex = value;
            }
        }

        public int Rate
        {
            get
            {
                return rateField;
            }
            set
            {
                rateField = value;
            }
        }
        
        public bool OnOff
        {
            get
            {
                return onOff;
            }
            set
            {
                onOff = value;
            }
        }
    }

    /// <summary>
    ///   Metatype for Peristaltic_MSM
    /// </summary>
    public sealed class PeristalticMsm : TimeTableEntryBaseType, ITTPeristalticMsm
    {
        private int index;

        private int rate;

        private bool onOff;

        public PeristalticMsm(MethodBaseType root, MethodPart.DataType type)
            : base(root, type)
        {
        }

        public PeristalticMsm(MethodBaseType root, TimeTableEntryBaseType lower, TimeTableEntryBaseType upper, TimeTableEntryBaseType fullDefault, TimeTableEntryBaseType defaultData)
            : base(root, lower, upper, fullDefault, defaultData)
        {
        }

        protected override object CreateSerializerObject()
        {
            return new SerializerPeristalticMsm();
        }

        protected override void OnCopyFrom(IBusinessObject src)
        {
            base.OnCopyFrom(src);
            PeristalticMsm o = (PeristalticMsm)src;
            Index = o.Index;
            Rate = o.Rate;
            OnOff = o.OnOff;
        }

        protected override void OnCopyFromSerializer(object serObj)
        {
            base.OnCopyFromSerializer(serObj);
            SerializerPeristalticMsm so = (SerializerPeristalticMsm)serObj;

            if(ContainsInfrastructureData)
            {
                Index = BusinessObject.FromSerInt(so.Index);
                Rate = BusinessObject.FromSerInt(so.Rate);
                OnOff = BusinessObject.FromSerBool(so.OnOff);
            }
            else
            {
                Index = so.Index;
                Rate = so.Rate;
                OnOff = so.OnOff;
            }
        }

        protected override void OnCopyToSerializer(object serObj)
        {
            base.OnCopyToSerializer(serObj);
            SerializerPeristalticMsm so = (SerializerPeristalticMsm)serObj;
            so.Index = Index;
            so.Rate = Rate;
            so.OnOff = OnOff;
        }

        protected override string GetParameter()
        {
            return string.Format(FlexCubeMethodResources.String_TTPeristalticMsmWithParameters, TTPeristalticMsmHelper.GetParameter(this));
        }

        #region ITTPeristalticMsm Members

        /// <summary>
        /// Gets or sets the index of the Peristaltic_MSM.
        /// </summary>
        /// <value>The index of the Peristaltic_MSM.</value>
        public int Index
        {
            get
            {
                return index;
            }
            set
            {
                if(index == value)
                    return;
                index = value;
                OnPropertyChanged("Index");
            }
        }

        /// <summary>
        /// Gets or sets the rate.
        /// </summary>
        /// <value>The rate.</value>
        public int Rate
        {
            get
            {
                return rate;
            }
            set
            {
                if(rate == value)
                    return;
                rate = value;
                OnPropertyChanged("Rate");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [on off].
        /// </summary>
        /// <value><c>true</c> if [on off]; otherwise, <c>false</c>.</value>
        public bool OnOff
        {
            get
            {
                return onOff;
            }
            set
            {
                if(onOff == value)
                    return;
                onOff = value;
                OnPropertyChanged("OnOff");
            }
        }

        #endregion
    }
}
