namespace Velvivel.IC.RCNet.Helper
{
    /// <summary>
    /// 各式各樣用來與Device溝通的Command class
    /// </summary>
    /// <remarks></remarks>
    public class CommandParam
    {
        /// <summary>
        /// 參數型別列舉
        /// </summary>
        /// <remarks></remarks>
        public enum ParamValueType
        {
            /// <summary>
            /// Integer is 1 while the others start at 102, so the numbers are not a contiguous
            /// range; do not derive a type by arithmetic or ordering on these values.
            /// </summary>
            Integer = 1,
            Float = 102,
            Enum = 103,
            String = 104,
            Object = 105
        }

        /// <summary>
        /// IDs of the parameters the status panels send with their direct commands; each is the
        /// property ID the driver's handler looks for (see VirgoDevicePropertySet).
        /// </summary>
        public static class ParamId
        {
            public const int OnOff = (int)Virgo.VirgoDevicePropertySet.DegasserOnOff;
            public const int MCSOnOff = (int)Virgo.VirgoDevicePropertySet.MCSOnOff;
            public const int ChangedState = (int)Virgo.VirgoDevicePropertySet.PeristalticPumpOnOff;
        }

        /// <summary>
        /// IDs of the remote box SetLines parameters (see VirgoDevicePropertySet).
        /// </summary>
        public static class CommandParamID
        {
            public const int Setlines_OutputSignal = (int)Virgo.VirgoDevicePropertySet.RemoteBoxOutputSignal;
            public const int RemoteBox_PulseLength = (int)Virgo.VirgoDevicePropertySet.RemoteBoxPulseLength;
        }

        public CommandParam()
        {
        }
        /// <summary>
        /// Value is stored as given and not checked against valueType; the caller keeps the two
        /// consistent.
        /// </summary>
        public CommandParam(int id, object value, ParamValueType valueType)
        {
            ID = id;
            Value = value;
            ValueType = valueType;
        }
        /// <summary>
        /// Command的參數key值
        /// </summary>
        /// <remarks></remarks>
        public int ID { get; set; }
        /// <summary>
        /// Command的參數值
        /// </summary>
        /// <remarks></remarks>
        public object Value { get; set; }
        /// <summary>
        /// Command的參數類型
        /// </summary>
        /// <remarks></remarks>
        public ParamValueType ValueType { get; set; }
    }
}
