/*
 * Holds a time table entry that stores a single detector channel number and carries it between
 * entries, the SerializerMeasureAbsorbance object and the display text. Copy operations let the
 * base class run first and then assign Channel through its setter. The serializer read passes the
 * stored number through FromSerInt only when ContainsInfrastructureData is set. The display string
 * formats a resource string with the helper's text for this entry.
 */
using System.Windows.Forms;
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;
using Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Lumen.Detector;
using static Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.Helper;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Lumen.AbsorbanceDetector
{
    public sealed class MeasureAbsorbance : TimeTableEntryBaseType, ITTAbsorbanceDetector
    {
        #region fields
        private int channel;
        #endregion fields

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the MeasureAbsorbance class.
        /// </summary>
        public MeasureAbsorbance(MethodBaseType root, DataType type)
            : base(root, type)
        {
        }

        public MeasureAbsorbance(MethodBaseType root, TimeTableEntryBaseType lower, TimeTableEntryBaseType upper, TimeTableEntryBaseType fullDefault, TimeTableEntryBaseType defaultData)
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
            return new SerializerMeasureAbsorbance();
        }

        protected override void OnCopyFrom(DriverBaseBO.IBusinessObject src)
        {
            base.OnCopyFrom(src);
            // The source must be a MeasureAbsorbance; for any other type the cast throws
            // InvalidCastException.
            MeasureAbsorbance realSrc = (MeasureAbsorbance)src;
            Channel = realSrc.Channel;
        }

        protected override void OnCopyFromSerializer(object serObj)
        {
            base.OnCopyFromSerializer(serObj);
            SerializerMeasureAbsorbance realSrc = (SerializerMeasureAbsorbance)serObj;

            // For example, without infrastructure data a stored channel of 2 is taken as it is.
            Channel = ContainsInfrastructureData ? DriverBaseBO.BusinessObject.FromSerInt(realSrc.Channel) : realSrc.Channel;
        }

        protected override void OnCopyToSerializer(object serObj)
        {
            // Base fields are written before Channel, matching the order used when reading.
            base.OnCopyToSerializer(serObj);
            ((SerializerMeasureAbsorbance)serObj).Channel = Channel;
        }

        protected override string GetParameter()
        {
            return string.Format(FlexCubeMethodResources.String_TTMeasureAbsorbanceWithParameters,
                                 TTAbsorbanceDetectorHelper.GetParameter(this));
        }
        #endregion Serialization methods

        #region public properties
        public int Channel
        {
            get { return channel; }
            set
            {
                // Assigning the current channel returns here, so no PropertyChanged is raised.
                if (channel == value)
                    return;

                channel = value;
                OnPropertyChanged("Channel");
            }
        }
        #endregion public properties
    }
}
