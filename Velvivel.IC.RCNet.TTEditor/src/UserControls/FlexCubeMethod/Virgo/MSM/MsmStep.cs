using System;
using System.Linq;
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;
using static Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.Helper;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.MSM
{
    /// <summary>
    /// Defines the timetable entry that is used for the MSM step.
    /// </summary>
    public sealed class MsmStep : TimeTableEntryBaseType, ITTMsmStep
    {
        /// <summary>
        /// Backing fields for the three values that travel to and from SerializerMsmStep; each
        /// property setter raises a change notification only when the value really differs.
        /// </summary>
        private int index;
        private double regenerationTime;
        private bool executionCondition;

        /// <summary>
        /// Initializes a new instance of the <see cref="MsmStep"/> class.
        /// </summary>
        /// <param name="root">The root method where the current method part belongs to. For non method parts this argument specifies the parent.</param>
        /// <param name="type">A <see cref="MethodPart.DataType"/> that states what type of method part to create.</param>
        public MsmStep(MethodBaseType root, MethodPart.DataType type)
            : base(root, type)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MsmStep" /> class.
        /// </summary>
        /// <param name="root">The root method where the current method part belongs to. For non method parts this argument specifies the parent.</param>
        /// <param name="lower">Method part of lower data type.</param>
        /// <param name="upper">Method part of upper data type.</param>
        /// <param name="fullDefault">The predefined value at time of instance creation.</param>
        /// <param name="defaultData">The device instrument.</param>
        public MsmStep(MethodBaseType root,
                               TimeTableEntryBaseType lower,
                               TimeTableEntryBaseType upper,
                               TimeTableEntryBaseType fullDefault,
                               TimeTableEntryBaseType defaultData)
            : base(root, lower, upper, fullDefault, defaultData)
        {
        }


        /// <summary>
        /// Created an instance of the serializer object.
        /// </summary>
        /// <returns>Serializer object.</returns>
        protected override object CreateSerializerObject()
        {
            // Each call returns a fresh, empty serializer object; the base class is expected to
            // fill it through OnCopyToSerializer or read it through OnCopyFromSerializer.
            return new SerializerMsmStep();
        }

        /// <summary>
        /// Copies from source.
        /// </summary>
        /// <param name="src">The object to copy data from.</param>
        protected override void OnCopyFrom(Velvivel.IC.RCNet.TTEditor.DriverBaseBO.IBusinessObject src)
        {
            // The base copy runs first so the shared entry data is in place before the step values
            // are taken over.
            base.OnCopyFrom(src);

            // The direct cast throws InvalidCastException if the source is another entry type, so
            // copies only work between MsmStep instances.
            MsmStep srcObj = (MsmStep)src;

            this.Index = srcObj.Index;
            this.RegenerationTime = srcObj.RegenerationTime;
            this.ExecutionCondition = srcObj.ExecutionCondition;
        }

        /// <summary>
        /// Copies from the serializer.
        /// </summary>
        /// <param name="serObj">The serializer object.</param>
        protected override void OnCopyFromSerializer(object serObj)
        {
            base.OnCopyFromSerializer(serObj);

            SerializerMsmStep ser = (SerializerMsmStep)serObj;

            // When infrastructure data is present, each value goes through the FromSer helpers;
            // otherwise the raw serializer values are taken as they are.
            if (ContainsInfrastructureData)
            {
                this.Index = DriverBaseBO.BusinessObject.FromSerInt(ser.Index);
                this.RegenerationTime = DriverBaseBO.BusinessObject.FromSerDouble(ser.RegenerationTime);
                this.ExecutionCondition = DriverBaseBO.BusinessObject.FromSerBool(ser.ExecutionCondition);
            }
            else
            {
                this.Index = ser.Index;
                this.RegenerationTime = ser.RegenerationTime;
                this.ExecutionCondition = ser.ExecutionCondition;
            }
        }

        /// <summary>
        /// Copies to the serializer.
        /// </summary>
        /// <param name="serObj">The serializer object.</param>
        protected override void OnCopyToSerializer(object serObj)
        {
            // Base data is written first, then the three step values; the cast fails unless the
            // object came from CreateSerializerObject of this class.
            base.OnCopyToSerializer(serObj);
            SerializerMsmStep ser = (SerializerMsmStep)serObj;

            ser.Index = this.Index;
            ser.RegenerationTime = this.RegenerationTime;
            ser.ExecutionCondition = this.ExecutionCondition;
        }


        #region ITTDataType Properties


        protected override string GetParameter()
        {
            // The format string receives the index as its first argument and the helper text as
            // its second, so the resource must use both placeholders in that order.
            return String.Format(FlexCubeMethodResources.String_TTMsmStepWithParameters, Index, TTMsmStepHelper.GetParameter(this));
        }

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
                // Comparing before assigning keeps repeated sets of the same index from raising
                // PropertyChanged.
                if (this.index != value)
                {
                    this.index = value;
                    OnPropertyChanged("Index");
                }
            }
        }
        /// <summary>
        /// RegenerationTime
        /// </summary>
        public double RegenerationTime
        {
            get
            {
                return this.regenerationTime;
            }
            set
            {
                // Exact double comparison: any change, however small, raises a notification, while
                // assigning the identical value does not.
                if (this.regenerationTime != value)
                {
                    this.regenerationTime = value;
                    OnPropertyChanged("RegenerationTime");
                }
            }
        }
        /// <summary>
        /// ExecutionCondition
        /// </summary>
        public bool ExecutionCondition
        {
            get
            {
                return this.executionCondition;
            }
            set
            {
                if (this.executionCondition != value)
                {
                    this.executionCondition = value;
                    OnPropertyChanged("ExecutionCondition");
                }
            }
        }
        #endregion

    }
}
