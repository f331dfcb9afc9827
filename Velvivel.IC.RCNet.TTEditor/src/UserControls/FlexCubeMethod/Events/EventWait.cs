namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Events
{
    #region using

    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Xml.Serialization;
    using static Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.Helper;
    using Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Events;
    using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;
    using Method;

    #endregion

    #region using

    using System;

    #endregion

    [GeneratedCode("TallalorCodeGen", "1.0.5847.25581")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public class SerializerEventWait : SerializerTimeTableEntryBaseType
    {
        private string name;

        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }
    }

    public sealed class EventWait : TimeTableEntryBaseType, ITTEventWait
    {
        private string name;

        public EventWait(MethodBaseType root, MethodPart.DataType type)
            : base(root, type)
        {
        }

        public EventWait(MethodBaseType root, TimeTableEntryBaseType lower, TimeTableEntryBaseType upper, TimeTableEntryBaseType fullDefault, TimeTableEntryBaseType defaultData)
            : base(root, lower, upper, fullDefault, defaultData)
        {
        }

        protected override object CreateSerializerObject()
        {
            return new SerializerEventWait();
        }

        protected override void OnCopyFrom(IBusinessObject src)
        {
            base.OnCopyFrom(src);
            EventWait o = (EventWait)src;
            Name = o.Name;
        }

        protected override void OnCopyFromSerializer(object serObj)
        {
            base.OnCopyFromSerializer(serObj);
            SerializerEventWait so = (SerializerEventWait)serObj;

            if(ContainsInfrastructureData)
            {
                Name = BusinessObject.FromSerString(so.Name);
            }
            else
            {
                Name = so.Name;
            }
        }

        protected override void OnCopyToSerializer(object serObj)
        {
            base.OnCopyToSerializer(serObj);
            SerializerEventWait so = (SerializerEventWait)serObj;
            so.Name = Name;
        }

        protected override string GetParameter()
        {
            return string.Format(FlexCubeMethodResources.String_TTEventWaitWithParameters, TTEventsHelper.GetEventWaitParameters(this));
        }

        #region ITTEventWait Members

        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                if(name == value)
                    return;
                name = value;
                OnPropertyChanged("Name");
            }
        }

        #endregion
    }
}
