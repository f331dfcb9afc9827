/*
 * Models an amperometric-detector measuring entry in a time table whose only own value is an
 * index. The index is copied from another MeasureCurrent, and to and from a
 * SerializerMeasureCurrent, with a conversion on load when the serializer holds infrastructure
 * data. The display text comes from handing the entry to a detector helper and formatting its
 * result into a resource string.
 */
#region

using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;
using static Velvivel.IC.RCNet.TTEditor.UserControls.Method.MethodPart;
using static Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.Helper;
using Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Virgo.VADetector;

#endregion

namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.AmperometricDetector
{
    public sealed class MeasureCurrent : TimeTableEntryBaseType,
        ITTAmperometricDetector
    {
        private int index;

        public MeasureCurrent(MethodBaseType root, DataType type) : base(root, type)
        {
        }

        public MeasureCurrent(MethodBaseType root, TimeTableEntryBaseType lower, TimeTableEntryBaseType upper,
            TimeTableEntryBaseType fullDefault, TimeTableEntryBaseType defaultData)
            : base(root, lower, upper, fullDefault, defaultData)
        {
        }

        protected override object CreateSerializerObject()
        {
            return new SerializerMeasureCurrent();
        }

        protected override void OnCopyFrom(IBusinessObject src)
        {
            base.OnCopyFrom(src);
            // The cast requires a MeasureCurrent source and runs after the base copy.
            MeasureCurrent o = (MeasureCurrent)src;
            Index = o.Index;
        }

        protected override void OnCopyFromSerializer(object serObj)
        {
            base.OnCopyFromSerializer(serObj);
            SerializerMeasureCurrent s = (SerializerMeasureCurrent)serObj;
            // Infrastructure data goes through BusinessObject.FromSerInt; otherwise the stored
            // integer is used as it is. Both branches assign through the setter, so a changed
            // value notifies.
            Index = ContainsInfrastructureData
                ? BusinessObject.FromSerInt(s.Index)
                : s.Index;
        }

        protected override void OnCopyToSerializer(object serObj)
        {
            base.OnCopyToSerializer(serObj);
            SerializerMeasureCurrent s = (SerializerMeasureCurrent)serObj;
            // The index is written unconverted, whatever ContainsInfrastructureData holds.
            s.Index = Index;
        }


        #region TimeTableEditor ITTAmperometricDetector interface implementation

        public int Index
        {
            get { return index; }
            set
            {
                // Returning early on an equal value keeps copies and loads that change nothing
                // from raising PropertyChanged.
                if (index == value)
                    return;
                index = value;
                OnPropertyChanged("Index");
            }
        }

        #endregion

        #region Protected methods

        protected override string GetParameter()
        {
            // The helper receives the whole entry, and its result is the only argument formatted
            // into the resource string.
            return string.Format(
                FlexCubeMethodResources.String_TTMeasureCurrentWithParameters,
                TTVADetectorHelper.GetParameter(this));
        }

        #endregion
    }
}
