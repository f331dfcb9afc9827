using System;
using System.CodeDom.Compiler;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod;
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;
using Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.General;
using static Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.Helper;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.General
{
    [GeneratedCodeAttribute("TallalorCodeGen", "1.0.5847.25581")]
    [Serializable()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class SerializerWait : SerializerTimeTableEntryBaseType
    {
        private double waitTimeField;

        public double WaitTime
        {
            get
            {
                return this.waitTimeField;
            }
            set
            {
                this.waitTimeField = value;
            }
        }
    }

    /// <summary>
    /// For general wait time
    /// </summary>
    public sealed class Wait : TimeTableEntryBaseType, ITTWait
    {
        #region fields
        private double waitTime;
        private const double TOLERANCE = 0d;
        #endregion fields

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the Wait class.
        /// </summary>
        public Wait(MethodBaseType root, DataType type)
            : base(root, type)
        {
        }

        public Wait(MethodBaseType root, TimeTableEntryBaseType lower, TimeTableEntryBaseType upper, TimeTableEntryBaseType fullDefault, TimeTableEntryBaseType defaultData)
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
            return new SerializerWait();
        }

        protected override void OnCopyFrom(DriverBaseBO.IBusinessObject src)
        {
            base.OnCopyFrom(src);
            Wait realSrc = (Wait)src;
            WaitTime = realSrc.WaitTime;
        }

        protected override void OnCopyFromSerializer(object serObj)
        {
            base.OnCopyFromSerializer(serObj);
            SerializerWait realSrc = (SerializerWait)serObj;

            WaitTime = ContainsInfrastructureData ? DriverBaseBO.BusinessObject.FromSerDouble(realSrc.WaitTime) : realSrc.WaitTime;
        }

        protected override void OnCopyToSerializer(object serObj)
        {
            base.OnCopyToSerializer(serObj);
            ((SerializerWait)serObj).WaitTime = WaitTime;
        }

        protected override string GetParameter()
        {
            return string.Format(FlexCubeMethodResources.String_TTWaitWithParameters, TTEventsHelper.GetWaitParameters(this));
        }
        #endregion Serialization methods

        #region public properties
        public double WaitTime
        {
            get { return waitTime; }
            set
            {
                if (Math.Abs(waitTime - value) <= TOLERANCE)
                    return;

                waitTime = value;
                OnPropertyChanged("WaitTime");
            }
        }
        #endregion public properties
    }
}
