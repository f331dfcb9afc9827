using System;
using System.CodeDom.Compiler;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod;
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;
using static Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.Helper;
using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.General
{
    [GeneratedCodeAttribute("TallalorCodeGen", "1.0.5847.25581")]
    [Serializable()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class SerializerEmptyField : SerializerTimeTableEntryBaseType
    {
    }

    /// <summary>
    /// For emty field
    /// </summary>
    public sealed class EmptyField : TimeTableEntryBaseType
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the EmptyField class.
        /// </summary>
        public EmptyField(MethodBaseType root, DataType type)
            : base(root, type)
        {
        }

        public EmptyField(MethodBaseType root, TimeTableEntryBaseType lower, TimeTableEntryBaseType upper, TimeTableEntryBaseType fullDefault, TimeTableEntryBaseType defaultData)
            : base(root, lower, upper, fullDefault, defaultData)
        {
        }
        #endregion Constructors

        #region Serialization methods
        /// <summary>
        /// Creates new Serialized instance
        /// </summary>
        /// <returns>Serialized instance</returns>
        protected override object CreateSerializerObject()
        {
            return new SerializerEmptyField();
        }

        protected override string GetParameter()
        {
            return string.Empty;
        }
        #endregion Serialization methods
    }
}
