namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.PeristalticPump
{
    #region using

    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Xml.Serialization;
    using static Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.Helper;
    using Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Virgo.PeristalticMsm;
    using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;
    using Method;

    #endregion

    #region Serializer

    [GeneratedCode("TallalorCodeGen", "1.0.5847.25581")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public class SerializerPeristalticMsmType
    { 
        private int indexField;

        private int rateField;

        private bool onOff;

        public int Index
        {
            get
            {
                return indexField;
            }
            set
            {
                indexField = value;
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

    #endregion

    /// <summary>
    ///   Metatype for Peristaltic_MSM
    /// </summary>
    public sealed class PeristalticMsmType : MethodPart, IPeristalticMsmType
    {
        private int index;

        private int rate;

        private bool onOff;

        #region IPeristalticMsmType Members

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

        public int Rate
        {
            get
            {
                return rate;
            }
            set
            {
                if(rate != value)
                {
                    rate = value;
                    OnPropertyChanged("Rate");
                }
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
                if(onOff != value)
                {
                    onOff = value;
                    OnPropertyChanged("OnOff");
                }
            }
        }
        #endregion

        [IncludeIntoReport(false)]
        [NoLimitCheck(true)]
        public new FlexCubeMethod Root
        {
            get
            {
                return (FlexCubeMethod)base.Root;
            }
        }

        public PeristalticMsmType(FlexCubeMethod root, DataType type)
            : base(root, type)
        {
            SetupUnits();
        }

        public PeristalticMsmType(FlexCubeMethod root, MethodPart lower, MethodPart upper, MethodPart fullDefault, MethodPart defaultData)
            : base(root, lower, upper, fullDefault, defaultData)
        {
            SetupUnits();
        }

        protected override object CreateSerializerObject()
        {
            return new SerializerPeristalticMsmType();
        }

        protected override void OnCopyFrom(Velvivel.IC.RCNet.TTEditor.DriverBaseBO.IBusinessObject src)
        {
            base.OnCopyFrom(src);
            PeristalticMsmType o = (PeristalticMsmType)src;
            Index = o.Index;
            Rate = o.Rate;
            OnOff = o.OnOff;
        }

        protected override void OnCopyFromSerializer(object serObj)
        {
            base.OnCopyFromSerializer(serObj);
            SerializerPeristalticMsmType o = (SerializerPeristalticMsmType)serObj;
            Index = BusinessObject.FromSerInt(o.Index);
            Rate = BusinessObject.FromSerInt(o.Rate);
            OnOff = BusinessObject.FromSerBool(o.OnOff);
        }

        protected override void OnCopyToSerializer(object serObj)
        {
            base.OnCopyToSerializer(serObj);
            SerializerPeristalticMsmType o = (SerializerPeristalticMsmType)serObj;
            o.Index = Index;
            o.Rate = Rate;
            o.OnOff = OnOff;
        }
    }
}
