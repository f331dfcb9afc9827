using System;
using System.CodeDom.Compiler;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod;
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.General
{
    [GeneratedCodeAttribute("TallalorCodeGen", "1.0.5847.25581")]
    [Serializable()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class SerializerEmptyFieldType
    {
    }

    /// <summary>
    /// For ITTEmptyField
    /// </summary>
    public class EmptyFieldType : MethodPart
    {
        /// <summary>
        /// Data Structure, which hold this method. This method is auto-referenced.
        /// </summary>
        [IncludeIntoReport(false)]
        [NoLimitCheck(true)]
        public new FlexCubeMethod Root
        {
            get
            {
                return (FlexCubeMethod)base.Root;
            }
        }

        #region Constructors
        /// <summary>
        /// Do NOT call directly. Use Method.New();

        /// </summary>
        public EmptyFieldType(FlexCubeMethod root, DataType type)
            : base(root, type)
        {
            SetupUnits();
        }

        public EmptyFieldType(FlexCubeMethod root, MethodPart lower, MethodPart upper, MethodPart fullDefault, MethodPart defaultData)
            : base(root, lower, upper, fullDefault, defaultData)
        {
            SetupUnits();
        }
        #endregion


        #region Serialization
        protected override object CreateSerializerObject()
        {
            return new SerializerEmptyFieldType();
        }
        #endregion


    }
}
