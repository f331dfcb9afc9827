/*
 * Defines a spectrum-measurement time-table entry that holds no data of its own. Copying and
 * serializer round-trips add nothing beyond the base type's state, and its display text is a fixed
 * resource string.
 */
#region using;

using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;
using static Velvivel.IC.RCNet.TTEditor.UserControls.Method.MethodPart;
using Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Lumen.Detector;

#endregion

namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Lumen.AbsorbanceDetector
{
    public sealed class MeasureSpectrum : TimeTableEntryBaseType,
        ITTMeasureSpectrum
    {
        public MeasureSpectrum(MethodBaseType root, DataType type) : base(root, type)
        {
        }

        public MeasureSpectrum(MethodBaseType root, TimeTableEntryBaseType lower, TimeTableEntryBaseType upper,
            TimeTableEntryBaseType fullDefault, TimeTableEntryBaseType defaultData)
            : base(root, lower, upper, fullDefault, defaultData)
        {
        }

        #region Serializing / Deserializing

        protected override object CreateSerializerObject()
        {
            return new SerializerMeasureSpectrum();
        }

        protected override void OnCopyFrom(IBusinessObject src)
        {
            base.OnCopyFrom(src);
            // The cast requires the source to be a MeasureSpectrum. It runs after the base state
            // has already been copied, so a source of any other type throws InvalidCastException
            // at that point.
            MeasureSpectrum o = (MeasureSpectrum)src;
        }

        protected override void OnCopyFromSerializer(object serObj)
        {
            base.OnCopyFromSerializer(serObj);
            // This entry has no fields of its own, so only the base type's part of the serializer
            // is read.
            SerializerMeasureSpectrum s = (SerializerMeasureSpectrum)serObj;
        }

        protected override void OnCopyToSerializer(object serObj)
        {
            base.OnCopyToSerializer(serObj);
            SerializerMeasureSpectrum s = (SerializerMeasureSpectrum)serObj;
        }
        #endregion

        #region Protected methods

        protected override string GetParameter()
        {
            // With no format arguments, string.Format only turns doubled braces in the resource
            // into single ones. A placeholder such as {0} in the resource would raise
            // FormatException.
            return string.Format(FlexCubeMethodResources.String_TTMeasureSpectrumWithParameters);
        }
        #endregion
    }
}
