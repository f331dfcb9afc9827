/*
 * Models a remote-box time-table entry holding a line index, an output-signal name and a pulse
 * length. Its setters notify only on change. Copying from another SetLines, and loading from or
 * saving to a SerializerSetLines, keep these three values alongside the base state. GetParameter
 * builds the display text and includes the pulse length only when the signal name contains the
 * letter P in either case.
 */
#region using

using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;
using static Velvivel.IC.RCNet.TTEditor.UserControls.Method.MethodPart;
using Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.RemoteBox;

#endregion

namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.RemoteBox
{
    public class SetLines : TimeTableEntryBaseType,
        ITTSetLines
    {
        public SetLines(MethodBaseType root, DataType type) : base(root, type)
        {
        }

        public SetLines(MethodBaseType root, TimeTableEntryBaseType lower, TimeTableEntryBaseType upper,
            TimeTableEntryBaseType fullDefault, TimeTableEntryBaseType defaultData)
            : base(root, lower, upper, fullDefault, defaultData)
        {
        }

        public int Index
        {
            get { return index; }
            set
            {
                if (index != value)
                {
                    index = value;
                    OnPropertyChanged("Index");
                }
            }
        }

        public string OutputSignal
        {
            get { return outputSignal; }
            set
            {
                // Strings compare by value here, so reassigning equal text raises no notification.
                if (outputSignal != value)
                {
                    outputSignal = value;
                    OnPropertyChanged("OutputSignal");
                }
            }
        }

        public int PulseLength
        {
            get { return pulseLength; }
            set
            {
                if (pulseLength != value)
                {
                    pulseLength = value;
                    OnPropertyChanged("PulseLength");
                }
            }
        }

        #region TimeTableBusinessObjectBase implementation

        protected override object CreateSerializerObject()
        {
            return new SerializerSetLines();
        }

        #endregion

        #region Protected methods

        protected override string GetParameter()
        {
            // A missing signal yields empty text, and this guard also keeps the ToUpper call below
            // from running on null.
            if (OutputSignal == null)
                return string.Empty;
            // The test ignores case through ToUpper, but the original text is what gets formatted.
            // "p2" matches and is formatted with (Index, "p2", PulseLength), while "H" does not
            // and gets (Index, "H"), leaving PulseLength out. A P anywhere in the name counts.
            return OutputSignal.ToUpper().Contains("P")
                ? string.Format(FlexCubeMethodResources.String_TTSetLinesWithPulseParameters, Index, OutputSignal, PulseLength)
                : string.Format(FlexCubeMethodResources.String_TTSetLinesWithParameters, Index, OutputSignal);
        }

        #endregion

        #region Serializing / Deserializing

        protected override void OnCopyFrom(IBusinessObject src)
        {
            base.OnCopyFrom(src);
            // Base state is copied first, and the cast then requires a SetLines source.
            SetLines o = (SetLines)src;
            Index = o.Index;
            OutputSignal = o.OutputSignal;
            PulseLength = o.PulseLength;
        }


        protected override void OnCopyFromSerializer(object serObj)
        {
            base.OnCopyFromSerializer(serObj);
            SerializerSetLines s = (SerializerSetLines)serObj;
            // With infrastructure data, each value goes through its BusinessObject.FromSer
            // converter; otherwise the serialized values are used directly. Both branches assign
            // through the setters, so changed values notify.
            if (ContainsInfrastructureData)
            {
                Index = BusinessObject.FromSerInt(s.Index);
                OutputSignal = BusinessObject.FromSerString(s.OutputSignal);
                PulseLength = BusinessObject.FromSerInt(s.PulseLength);
            }
            else
            {
                Index = s.Index;
                OutputSignal = s.OutputSignal;
                PulseLength = s.PulseLength;
            }
        }

        protected override void OnCopyToSerializer(object serObj)
        {
            base.OnCopyToSerializer(serObj);
            SerializerSetLines s = (SerializerSetLines)serObj;
            // Saving never converts, regardless of ContainsInfrastructureData.
            s.Index = Index;
            s.OutputSignal = OutputSignal;
            s.PulseLength = PulseLength;
        }

        #endregion

        #region Private fields

        private int index;
        private string outputSignal;
        private int pulseLength;
        #endregion
    }
}
