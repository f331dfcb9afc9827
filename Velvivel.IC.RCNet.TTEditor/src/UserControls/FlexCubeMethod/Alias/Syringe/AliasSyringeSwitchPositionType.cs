/*
 * Holds the method-level setting for a syringe switch: a single TTAliasSyringePort StartPosition
 * on a MethodPart of a FlexCubeMethod. Both constructors call SetupUnits after the base
 * constructor. The copy overrides pass the value to and from
 * SerializerAliasSyringeSwitchPositionType after their base versions run.
 */
using System;
using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;
using Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Alias.Syringe;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.Syringe
{
    public class AliasSyringeSwitchPositionType : MethodPart, IAliasSyringeSwitchPositionType
    {
        public AliasSyringeSwitchPositionType(MethodBaseType root, DataType type) :
            base(root, type)
        {
            SetupUnits();
        }

        public AliasSyringeSwitchPositionType(MethodBaseType root, MethodPart lower, MethodPart upper, MethodPart fullDefault, MethodPart defaultData) :
            base(root, lower, upper, fullDefault, defaultData)
        {
            SetupUnits();
        }

        /// <summary>
        /// Typed view of the base Root; the cast throws InvalidCastException if that root is not a
        /// FlexCubeMethod.
        /// </summary>
        [IncludeIntoReport(false), NoLimitCheck(true)]
        public new FlexCubeMethod Root
        {
            get { return (FlexCubeMethod)base.Root; }
        }

        /// <summary>
        /// Unlike the time-table entry, which keeps an int, this part stores the position as the
        /// enum itself, so no parsing is needed.
        /// </summary>
        private TTAliasSyringePort syringePosition;
        public TTAliasSyringePort StartPosition
        {
            get { return syringePosition; }
            set
            {
                if (syringePosition != value)
                {
                    syringePosition = value;
                    OnPropertyChanged("StartPosition");
                }
            }
        }

        protected override object CreateSerializerObject()
        {
            return new SerializerAliasSyringeSwitchPositionType();
        }

        protected override void OnCopyFrom(IBusinessObject src)
        {
            base.OnCopyFrom(src);

            var srcPart = (AliasSyringeSwitchPositionType)src;
            StartPosition = srcPart.StartPosition;
        }

        protected override void OnCopyFromSerializer(object serObj)
        {
            base.OnCopyFromSerializer(serObj);

            SerializerAliasSyringeSwitchPositionType serPart = (SerializerAliasSyringeSwitchPositionType)serObj;
            // The serializer holds the enum directly, so the value is assigned without conversion.
            StartPosition = serPart.StartPosition;
        }

        protected override void OnCopyToSerializer(object serObj)
        {
            base.OnCopyToSerializer(serObj);

            SerializerAliasSyringeSwitchPositionType fillPart = (SerializerAliasSyringeSwitchPositionType)serObj;
            fillPart.StartPosition = StartPosition;
        }
    }

    /// <summary>
    /// Serialized form with the single enum value and no base class.
    /// </summary>
    [Serializable]
    public class SerializerAliasSyringeSwitchPositionType
    {
        public TTAliasSyringePort StartPosition { get; set; }
    }
}
