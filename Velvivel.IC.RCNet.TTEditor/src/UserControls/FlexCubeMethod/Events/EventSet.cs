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
    public class SerializerEventSet : SerializerTimeTableEntryBaseType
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

    public sealed class EventSet : TimeTableEntryBaseType, ITTEvent
    {
        private string name;

        public EventSet(MethodBaseType root, MethodPart.DataType type)
            : base(root, type)
        {
        }

        public EventSet(MethodBaseType root, TimeTableEntryBaseType lower, TimeTableEntryBaseType upper, TimeTableEntryBaseType fullDefault, TimeTableEntryBaseType defaultData)
            : base(root, lower, upper, fullDefault, defaultData)
        {
        }

        protected override object CreateSerializerObject()
        {
            return new SerializerEventSet();
        }

        protected override void OnCopyFrom(IBusinessObject src)
        {
            base.OnCopyFrom(src);
            EventSet o = (EventSet)src;
            Name = o.Name;
        }

        protected override void OnCopyFromSerializer(object serObj)
        {
            base.OnCopyFromSerializer(serObj);
            SerializerEventSet so = (SerializerEventSet)serObj;
            Name = so.Name;
            Name = ContainsInfrastructureData ? BusinessObject.FromSerString(so.Name) : so.Name;
        }

        protected override void OnCopyToSerializer(object serObj)
        {
            base.OnCopyToSerializer(serObj);
            SerializerEventSet so = (SerializerEventSet)serObj;
            so.Name = Name;
        }

        protected override string GetParameter()
        {
            return string.Format(FlexCubeMethodResources.String_TTEventSetWithParameters, TTEventsHelper.GetParameter(this));
        }

        #region ITTEvent Members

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
