using System;
using System.Xml.Serialization;
using System.CodeDom.Compiler;
using System.Diagnostics;
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.MSM
{
    /// <remarks/>
    [GeneratedCodeAttribute("TallalorCodeGen", "1.0.5847.25581")]
    [Serializable()]
    [DebuggerStepThrough()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class SerializerMsmStep : SerializerTimeTableEntryBaseType {
        private int indexField;
        private double regenerationTimeField;
        private bool executionConditionField;

        /// <remarks/>
        public int Index {
            get {
                return this.indexField;
            }
            set {
                this.indexField = value;
            }
        }

        /// <remarks/>
        public double RegenerationTime {
            get {
                return this.regenerationTimeField;
            }
            set {
                this.regenerationTimeField = value;
            }
        }

        /// <remarks/>
        public bool ExecutionCondition {
            get {
                return this.executionConditionField;
            }
            set {
                this.executionConditionField = value;
            }
        }
    }
}
