/*
 * Models a remote-box time-table entry holding an index, an input-signal name, a timeout and a
 * flag for whether that timeout is used. Edits go through setters that notify only on a real
 * change. The entry can be copied from another ScanLines, or loaded from and saved to a
 * SerializerScanLines, where loading may pass values through infrastructure converters.
 * GetParameter turns the current values into the display text, picking a format by the timeout
 * flag.
 */
#region using

using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;
using static Velvivel.IC.RCNet.TTEditor.UserControls.Method.MethodPart;
using Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.RemoteBox;

#endregion

namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.RemoteBox
{
    public class ScanLines : TimeTableEntryBaseType,
        ITTScanLines
    {
        public ScanLines(MethodBaseType root, DataType type)
            : base(root, type)
        {
        }

        public ScanLines(MethodBaseType root, TimeTableEntryBaseType lower, TimeTableEntryBaseType upper,
            TimeTableEntryBaseType fullDefault, TimeTableEntryBaseType defaultData)
            : base(root, lower, upper, fullDefault, defaultData)
        {
        }

        public int Index
        {
            get { return index; }
            set
            {
                // Notifying only on a real change keeps assignments that change nothing, such as
                // many made while copying, from raising PropertyChanged.
                if (index != value)
                {
                    index = value;
                    OnPropertyChanged("Index");
                }
            }
        }

        public string InputSignal
        {
            get { return inputSignal; }
            set
            {
                // String != compares by value, so assigning equal text from another instance is
                // silent. Changing null to an empty string still counts as a change.
                if (inputSignal != value)
                {
                    inputSignal = value;
                    OnPropertyChanged("InputSignal");
                }
            }
        }

        public double TimeOut
        {
            get { return timeOut; }
            set
            {
                // NaN never equals itself, so assigning NaN raises a notification every time.
                if (timeOut != value)
                {
                    timeOut = value;
                    OnPropertyChanged("TimeOut");
                }
            }
        }

        public bool UseTimeOut
        {
            get { return useTimeOut; }
            set
            {
                if (useTimeOut != value)
                {
                    useTimeOut = value;
                    OnPropertyChanged("UseTimeOut");
                }
            }
        }

        #region TimeTableEntryBaseType implementation

        protected override object CreateSerializerObject()
        {
            return new SerializerScanLines();
        }


        #endregion

        #region Protected methods

        protected override string GetParameter()
        {
            // Without a signal name the text is empty, whatever Index or the timeout hold.
            if (InputSignal == null)
                return string.Empty;
            // UseTimeOut decides whether TimeOut appears at all. With Index 2, InputSignal "X" and
            // TimeOut 5.5, true formats the timeout resource with (2, "X", 5.5), while false
            // formats the other resource with (2, "X") and ignores TimeOut.
            return UseTimeOut
                ? string.Format(FlexCubeMethodResources.String_TTScanLinesUserTimeOutWithParameters, Index, InputSignal, TimeOut)
                : string.Format(FlexCubeMethodResources.String_TTScanLinesWithParameters, Index, InputSignal);
        }

        #endregion

        #region Serializing / Deserializing

        protected override void OnCopyFrom(IBusinessObject src)
        {
            base.OnCopyFrom(src);
            // The cast requires a ScanLines source and runs after the base copy. Each assignment
            // goes through its setter and may raise a notification.
            ScanLines o = (ScanLines)src;
            Index = o.Index;
            InputSignal = o.InputSignal;
            TimeOut = o.TimeOut;
            UseTimeOut = o.UseTimeOut;
        }


        protected override void OnCopyFromSerializer(object serObj)
        {
            base.OnCopyFromSerializer(serObj);
            SerializerScanLines s = (SerializerScanLines)serObj;
            // When the serializer holds infrastructure data, each value passes through its
            // matching BusinessObject.FromSer converter. Otherwise the stored values are taken as
            // they are. Either way the setters run.
            if (ContainsInfrastructureData)
            {
                Index = BusinessObject.FromSerInt(s.Index);
                InputSignal = BusinessObject.FromSerString(s.InputSignal);
                TimeOut = BusinessObject.FromSerDouble(s.TimeOut);
                UseTimeOut = BusinessObject.FromSerBool(s.UseTimeOut);
            }
            else
            {
                Index = s.Index;
                InputSignal = s.InputSignal;
                TimeOut = s.TimeOut;
                UseTimeOut = s.UseTimeOut;
            }
        }

        protected override void OnCopyToSerializer(object serObj)
        {
            base.OnCopyToSerializer(serObj);
            SerializerScanLines s = (SerializerScanLines)serObj;
            // Values are written as they are, with no converter, regardless of
            // ContainsInfrastructureData.
            s.Index = Index;
            s.InputSignal = InputSignal;
            s.TimeOut = TimeOut;
            s.UseTimeOut = UseTimeOut;
        }

        #endregion

        #region Private fields

        private int index;
        private string inputSignal;
        private double timeOut;
        private bool useTimeOut;
        #endregion
    }
}
