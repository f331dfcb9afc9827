namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.Pump
{
    #region using

    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Xml.Serialization;
    using static Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.Helper;
    using Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Virgo.Pump;
    using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;
    using Method;

    #endregion

    #region Serializer

    [GeneratedCode("TallalorCodeGen", "1.0.5847.25581")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public class SerializerMeasurePressure : SerializerTimeTableEntryBaseType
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

    /// <summary>
    ///   Metatype for MEASURE_PRESSURE
    /// </summary>
    public sealed class MeasurePressure : TimeTableEntryBaseType, ITTPump
    {
        private int index;

        public MeasurePressure(MethodBaseType root, MethodPart.DataType type)
            : base(root, type)
        {
        }

        public MeasurePressure(MethodBaseType root, TimeTableEntryBaseType lower, TimeTableEntryBaseType upper, TimeTableEntryBaseType fullDefault, TimeTableEntryBaseType defaultData)
            : base(root, lower, upper, fullDefault, defaultData)
        {
        }

        protected override object CreateSerializerObject()
        {
            return new SerializerMeasurePressure();
        }

        protected override void OnCopyFrom(IBusinessObject src)
        {
            base.OnCopyFrom(src);
            MeasurePressure o = (MeasurePressure)src;

            Index = o.Index;
        }

        protected override void OnCopyFromSerializer(object serObj)
        {
            base.OnCopyFromSerializer(serObj);
            SerializerMeasurePressure so = (SerializerMeasurePressure)serObj;
            Index = ContainsInfrastructureData ? BusinessObject.FromSerInt(so.Index) : so.Index;
        }

        protected override void OnCopyToSerializer(object serObj)
        {
            base.OnCopyToSerializer(serObj);
            SerializerMeasurePressure so = (SerializerMeasurePressure)serObj;
            so.Index = Index;
        }

        protected override string GetParameter()
        {
            return string.Format(FlexCubeMethodResources.String_TTMeasurePressureWithParameters, TTPumpHelper.GetParameter(this));
        }

        #region ITTPump Members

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
                if(index == value)
                    return;

                index = value;
                OnPropertyChanged("Index");
            }
        }

        #endregion
    }
}
