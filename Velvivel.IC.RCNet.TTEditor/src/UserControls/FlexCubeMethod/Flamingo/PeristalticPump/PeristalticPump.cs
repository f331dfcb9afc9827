/*
 * Holds a time table entry with a pump rate and an on/off flag, and carries those two values
 * between entries, the SerializerPeristalticPump object and the display text. Copying from another
 * entry or from a serializer object runs the base class copy first and then sets Rate and OnOff
 * through their setters. Because the setters skip equal values, a PropertyChanged notification is
 * raised only for values that actually change. The display string is built by formatting a
 * resource string with the text that TTPeristalticPumpHelper returns for this entry.
 */
using System.Windows.Forms;
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;
using static Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.Helper;
using Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.BaseControls;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Flamingo.PeristalticPump
{
    /// <summary>
    /// For peristaltic pump methods
    /// </summary>
    public sealed class PeristalticPump : TimeTableEntryBaseType, ITTModule
    {
        #region fields
        /// <summary>
        /// Starts at 0 and is changed only through the Rate setter, so change notifications stay in
        /// step with the stored value.
        /// </summary>
        private int rate = 0;
        private bool onOff = false;
        #endregion fields

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the PeristalticPump class.
        /// </summary>
        public PeristalticPump(MethodBaseType root, DataType type)
            : base(root, type)
        {
        }

        public PeristalticPump(MethodBaseType root, TimeTableEntryBaseType lower, TimeTableEntryBaseType upper, TimeTableEntryBaseType fullDefault, TimeTableEntryBaseType defaultData)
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
            return new SerializerPeristalticPump();
        }

        /// <summary>
        /// The source must be a PeristalticPump; for any other business object the cast below
        /// throws InvalidCastException.
        /// </summary>
        protected override void OnCopyFrom(DriverBaseBO.IBusinessObject src)
        {
            base.OnCopyFrom(src);
            PeristalticPump realSrc = (PeristalticPump)src;
            Rate = realSrc.Rate;
            OnOff = realSrc.OnOff;
        }

        protected override void OnCopyFromSerializer(object serObj)
        {
            base.OnCopyFromSerializer(serObj);
            SerializerPeristalticPump realSrc = (SerializerPeristalticPump)serObj;

            Rate = realSrc.Rate;
            // When ContainsInfrastructureData is set, both values pass through the FromSer
            // helpers; otherwise they are used as stored.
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

        /// <summary>
        /// Writes the same two members that OnCopyFromSerializer reads, so a round trip through the
        /// serializer object keeps Rate and OnOff.
        /// </summary>
        protected override void OnCopyToSerializer(object serObj)
        {
            base.OnCopyToSerializer(serObj);
            SerializerPeristalticPump realBo = (SerializerPeristalticPump)serObj;
            realBo.Rate = Rate;
            realBo.OnOff = OnOff;
        }

        protected override string GetParameter()
        {
            return string.Format(FlexCubeMethodResources.String_TTPeristalticPumpWithParameters,
                                 TTPeristalticPumpHelper.GetParameter(this));
        }
        #endregion Serialization methods

        #region public properties
        public int Rate
        {
            get { return rate; }
            set
            {
                // Equal values return early. For example, setting Rate to 5 when it is already 5
                // raises no PropertyChanged.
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
                // The same early return keeps repeated assignments of an unchanged flag from
                // raising notifications.
                if (onOff == value)
                    return;

                onOff = value;
                OnPropertyChanged("OnOff");
            }
        }
        #endregion public properties
    }
}
