using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
    [GeneratedCodeAttribute("TallalorCodeGen", "1.0.5847.25581")]
    [DesignerCategoryAttribute("code")]
    [Serializable]
    public class AsyncResultInfoType
    {
        private string resultTypeField;
        public string ResultType { get { return resultTypeField; } set { resultTypeField = value; } }

        private int dataChannelField;
        public int DataChannel { get { return dataChannelField; } set { dataChannelField = value; } }

        private bool isVirtualChannelField;
        public bool IsVirtualChannel { get { return isVirtualChannelField; } set { isVirtualChannelField = value; } }

        private bool queueResultField;
        public bool QueueResult { get { return queueResultField; } set { queueResultField = value; } }

        private bool publishResultField;
        public bool PublishResult { get { return publishResultField; } set { publishResultField = value; } }
    }
}
