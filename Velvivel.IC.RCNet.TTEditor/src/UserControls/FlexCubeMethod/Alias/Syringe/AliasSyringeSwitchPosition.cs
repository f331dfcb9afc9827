/*
 * Represents a time-table entry that switches the syringe to a port, stored as the int
 * StartPosition. GetParameter maps that number to TTAliasSyringePort and formats it into a
 * resource text. The copy overrides move the value to and from
 * SerializerAliasSyringeSwitchPosition, each after its base version.
 */
using System;
using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;
using Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable;
using Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Alias.Syringe;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.Syringe
{
    public sealed class AliasSyringeSwitchPosition : TimeTableEntryBaseType, ITTAliasSyringeSwitchPosition
    {
        public AliasSyringeSwitchPosition(MethodBaseType root, DataType type) : base(root, type)
        {
        }

        public AliasSyringeSwitchPosition(MethodBaseType root, TimeTableEntryBaseType lower,
            TimeTableEntryBaseType upper, TimeTableEntryBaseType fullDefault, TimeTableEntryBaseType defaultData) :
                base(root, lower, upper, fullDefault, defaultData)
        {
        }

        /// <summary>
        /// The syringePosition field backs StartPosition, and GetParameter reads it as the numeric
        /// value of a TTAliasSyringePort.
        /// </summary>
        private int syringePosition;
        public int StartPosition
        {
            get { return syringePosition; }
            set
            {
                if (syringePosition != value)
                {
                    syringePosition = value;
                    OnPropertyChanged("StartPosition");
                }
            }
        }

        protected override object CreateSerializerObject()
        {
            return new SerializerAliasSyringeSwitchPosition();
        }

        protected override string GetParameter()
        {
            // Parses the decimal text of the int: for example, 1 becomes "1" and then the port
            // member whose value is 1. A number with no matching member still parses and is then
            // shown as that number.
            TTAliasSyringePort sPOS = (TTAliasSyringePort)Enum.Parse(typeof(TTAliasSyringePort), StartPosition.ToString());
            return String.Format(FlexCubeMethodResources.String_TTAliasSyringeSwitchWithParameters, String.Format("{0}", sPOS));
        }

        /// <summary>
        /// The parameter is named serObj but receives the business object to clone, which must be
        /// an AliasSyringeSwitchPosition or the cast throws.
        /// </summary>
        protected override void OnCopyFrom(IBusinessObject serObj)
        {
            base.OnCopyFrom(serObj);

            AliasSyringeSwitchPosition position = (AliasSyringeSwitchPosition)serObj;
            StartPosition = position.StartPosition;
        }

        protected override void OnCopyFromSerializer(object serObj)
        {
            base.OnCopyFromSerializer(serObj);

            SerializerAliasSyringeSwitchPosition serPart = (SerializerAliasSyringeSwitchPosition)serObj;
            // With ContainsInfrastructureData set, the stored int goes through
            // BusinessObject.FromSerInt; otherwise it is taken as is.
            StartPosition = ContainsInfrastructureData ? BusinessObject.FromSerInt(serPart.StartPosition) : serPart.StartPosition;
        }

        protected override void OnCopyToSerializer(object serObj)
        {
            base.OnCopyToSerializer(serObj);

            SerializerAliasSyringeSwitchPosition syringeSwitchPosition = (SerializerAliasSyringeSwitchPosition)serObj;
            syringeSwitchPosition.StartPosition = StartPosition;
        }
    }

    [Serializable]
    public class SerializerAliasSyringeSwitchPosition : SerializerTimeTableEntryBaseType
    {
        public int StartPosition { get; set; }
    }
}
