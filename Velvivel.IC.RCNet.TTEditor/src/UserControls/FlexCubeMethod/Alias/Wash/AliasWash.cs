/*
 * Represents a syringe wash timetable entry that adds no settings of its own, so its constructors
 * and copying defer to TimeTableEntryBaseType. CreateSerializerObject returns an empty
 * SerializerAliasWash, so only the base entry fields are saved. GetParameter shows a fixed
 * resource text.
 */
using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;
using Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Alias;
using Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Alias.Wash;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.Wash
{
    /// <summary>
    /// BO for the syringe alias wash timetable entry
    /// </summary>
    public sealed class AliasWash : TimeTableEntryBaseType, ITTAliasWash
    {
        #region constructor / destructor

        /// <see cref="Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.Wash.AliasWash"/>
        /// <typeparam name="FlexCubeMethod">Parent</typeparam>
        public AliasWash(MethodBaseType root, DataType type)
            : base(root, type)
        {
        }

        /// <see cref="Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.Wash.AliasWash"/>
        /// <typeparam name="FlexCubeMethod">Parent</typeparam>
        public AliasWash(MethodBaseType root, TimeTableEntryBaseType lower, TimeTableEntryBaseType upper,
                            TimeTableEntryBaseType fullDefault, TimeTableEntryBaseType defaultData)
            : base(root, lower, upper, fullDefault, defaultData)
        {            
        }

        #endregion // constructor / destructor

        #region public methods

        /// <see cref="Velvivel.IC.RCNet.TTEditor.UserControls.Method.MethodPart.CreateSerializerObject"/>
        protected override object CreateSerializerObject()
        {
            // The serializer subclass declares no members, so it carries only what
            // SerializerTimeTableEntryBaseType holds.
            return new SerializerAliasWash();
        }

        /// <see cref="Velvivel.IC.RCNet.TTEditor.UserControls.Method.TimeTableEntryBaseType.GetParameter"/>
        protected override string GetParameter()
        {
            // The text is the same for every wash entry, because no entry values are passed to the
            // format call.
            return string.Format(FlexCubeMethodResources.String_TTAliasWash);
        }

        #endregion // public methods

        #region protected methods

        /// <see cref="Velvivel.IC.RCNet.TTEditor.UserControls.Method.MethodPart.OnCopyFrom"/>
        protected override void OnCopyFrom(IBusinessObject serObj)
        {
            // Only the base state is copied, because this entry has no fields. src is not cast
            // here, so any IBusinessObject that the base accepts is accepted.
            base.OnCopyFrom(serObj);
        }

        #endregion // protected methods
    }
    /// <summary>
    /// Serializer for the SyringeAliasWash BO
    /// </summary>
    [System.Serializable]
    public class SerializerAliasWash : SerializerTimeTableEntryBaseType
    {
    }
}
