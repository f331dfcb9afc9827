/*
 * Holds the settings of a syringe fill step, a syringe port and a syringe speed, as a MethodPart
 * of a FlexCubeMethod. Both constructors call SetupUnits after the base constructor has run. The
 * base class round-trips the two values through SerializerAliasFillType via the copy overrides,
 * each of which runs its base version first.
 */
using System;
using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;
using Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Alias;
using Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Alias.Syringe;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.Syringe
{
    public class AliasFillType : MethodPart, IAliasFillType
    {
        public AliasFillType(MethodBaseType root, DataType type) :
            base(root, type)
        {
            SetupUnits();
        }

        public AliasFillType(MethodBaseType root, MethodPart lower, MethodPart upper, MethodPart fullDefault, MethodPart defaultData) :
            base(root, lower, upper, fullDefault, defaultData)
        {
            SetupUnits();
        }

        /// <summary>
        /// The port field backs SyringePort; setting the same port again raises no change
        /// notification.
        /// </summary>
        private TTAliasSyringePort port;
        public TTAliasSyringePort SyringePort
        {
            get { return port; }
            set
            {
                if (port != value)
                {
                    port = value;
                    OnPropertyChanged("SyringePort");
                }
            }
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

        private TTAliasSyringeSpeed speed;
        public TTAliasSyringeSpeed SyringeSpeed
        {
            get { return speed; }
            set
            {
                if (speed != value)
                {
                    speed = value;
                    OnPropertyChanged("SyringeSpeed");
                }
            }
        }

        protected override object CreateSerializerObject()
        {
            return new SerializerAliasFillType();
        }

        /// <summary>
        /// src must be an AliasFillType, otherwise the cast throws; speed is copied before port,
        /// and each copy notifies only if its value differs.
        /// </summary>
        protected override void OnCopyFrom(IBusinessObject src)
        {
            base.OnCopyFrom(src);

            var srcPart = (AliasFillType)src;
            SyringeSpeed = srcPart.SyringeSpeed;
            SyringePort = srcPart.SyringePort;
        }

        protected override void OnCopyFromSerializer(object serObj)
        {
            base.OnCopyFromSerializer(serObj);

            SerializerAliasFillType serPart = (SerializerAliasFillType)serObj;
            SyringeSpeed = serPart.SyringeSpeed;
            SyringePort = serPart.SyringePort;
        }

        protected override void OnCopyToSerializer(object serObj)
        {
            base.OnCopyToSerializer(serObj);

            SerializerAliasFillType fillPart = (SerializerAliasFillType)serObj;
            fillPart.SyringeSpeed = SyringeSpeed;
            fillPart.SyringePort = SyringePort;
        }
    }

    /// <summary>
    /// Serialized form holding only the two enum values, with no base class.
    /// </summary>
    [Serializable]
    public class SerializerAliasFillType
    {
        public TTAliasSyringePort SyringePort { get; set; }

        public TTAliasSyringeSpeed SyringeSpeed { get; set; }
    }
}
