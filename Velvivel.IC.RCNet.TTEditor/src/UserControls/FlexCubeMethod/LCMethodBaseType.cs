using System;
using System.Collections.Generic;
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeConfig;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod;
using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;
using static Velvivel.IC.RCNet.TTEditor.UserControls.Method.MethodPart;
using System.Collections;
using System.Xml.Serialization;
using System.CodeDom.Compiler;
using System.ComponentModel;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod
{
    [GeneratedCodeAttribute("TallalorCodeGen", "1.0.5847.25581")]
    [Serializable]
    [DesignerCategoryAttribute("code")]
    public class SerializerLCMethodBaseType : SerializerMethodBaseType
    {
        private int mainField;
        private bool mainFieldSpecified;
        private string moduleOptionsField;
        public int Main 
        {
            get { return this.mainField; }
            set { this.mainField = value; }
        }
        [XmlIgnoreAttribute()]
        public bool MainSpecified
        {
            get { return this.mainFieldSpecified; }
            set { this.mainFieldSpecified = value; }
        }
        [XmlAttribute]
        public string ModuleOptions 
        {
            get { return this.moduleOptionsField; }
            set { this.moduleOptionsField = value; }
        }
    }
    public abstract class LCMethodBaseType : MethodBaseType, ILCMethod
    {
        #region Properties
        [IncludeIntoReport(false)]
        [NoLimitCheck(true)]
        public new LCMethodBaseType FullDefault
        {
            get { return (LCMethodBaseType)base.FullDefault; }
        }
        [IncludeIntoReport(false)]
        [NoLimitCheck(true)]
        public new LCConfigBaseType Configuration
        {
            get { return (LCConfigBaseType)base.Configuration; }
        }
        ILCConfiguration ILCMethod.Configuration { get { return this.Configuration; } }
        #endregion

        #region Constructors

        protected LCMethodBaseType(IServiceProvider serviceProvider, IMethodContainerBase container, IConfiguration configuration, DataType type)
            : base(serviceProvider, container, configuration, type)
        {
        }

        protected LCMethodBaseType(IServiceProvider serviceProvider, IMethodContainerBase container, IConfiguration configuration, LCMethodBaseType lower, LCMethodBaseType upper, LCMethodBaseType fullDefault, LCMethodBaseType defaultData)
            : base(serviceProvider, container, configuration, lower, upper, fullDefault, defaultData)
        {
        }

        #endregion


        #region overrides

        protected override ResolutionEnum OnIsConsistentWithConfig(IList<BOValidationError> inconsistencies)
        {
            return base.OnIsConsistentWithConfig(inconsistencies);
        }

        protected override void OnCopyFromSerializer(object serObject)
        {
            SerializerLCMethodBaseType ser = (SerializerLCMethodBaseType)serObject;

            

            base.OnCopyFromSerializer(ser);
        }
        
        protected override void OnCopyToSerializer(object serObj)
        {
            base.OnCopyToSerializer(serObj);
            SerializerLCMethodBaseType lcser = (SerializerLCMethodBaseType)serObj;
            lcser.ModuleOptions = string.Empty;
        }
        #endregion
    }

    public abstract class LCTimetable : MethodBaseTypeTimetable, ILCTimetable
    {
       #region Properties

       [IncludeIntoReport(false)]
       [NoLimitCheck(true)]
       public new LCMethodBaseType Root
       {
           get { return (LCMethodBaseType)base.Root; }
       }
       [IncludeIntoReport(false)]
       [NoLimitCheck(true)]
       public new LCTimetable LowerLimit
       {
           get { return (LCTimetable)base.LowerLimit; }
       }
       [IncludeIntoReport(false)]
       [NoLimitCheck(true)]
       public new LCTimetable UpperLimit
       {
           get { return (LCTimetable)base.UpperLimit; }
       }
       [IncludeIntoReport(false)]
       [NoLimitCheck(true)]
       public new LCTimetable Default
       {
           get { return (LCTimetable)base.Default; }
       }
       [IncludeIntoReport(false)]
       [NoLimitCheck(true)]
       public new LCTimetable FullDefault
       {
           get { return (LCTimetable)base.FullDefault; }
       }
       #endregion

       #region Constructors


       protected LCTimetable(LCMethodBaseType root, DataType type)
            : base(root, type)
        {
        }
        protected LCTimetable(LCMethodBaseType root, LCTimetable lower, LCTimetable upper, LCTimetable fullDefault, LCTimetable defaultData)
            : base(root, lower, upper, fullDefault, defaultData)
        {
        }
        #endregion
    }
    public static class ValveHelper
    {
        public static SwitchPositionEnum MapEnum(SwitchPositionEnum src)
        {
            switch (src)
            {
                case SwitchPositionEnum.UseCurrentPos: return SwitchPositionEnum.UseCurrentPos;
                case SwitchPositionEnum.IncreasePos: return SwitchPositionEnum.IncreasePos;
                case SwitchPositionEnum.DecreasePos: return SwitchPositionEnum.DecreasePos;
                case SwitchPositionEnum.PositionValueSpecified: return SwitchPositionEnum.PositionValueSpecified;
                default: throw new Exception("invalid SwitchPositionEnum");
            }
        }
        public static SwitchPositionAfterRunEnum MapEnum(SwitchPositionAfterRunEnum src)
        {
            switch (src)
            {
                case SwitchPositionAfterRunEnum.DoNotSwitch: return SwitchPositionAfterRunEnum.DoNotSwitch;
                case SwitchPositionAfterRunEnum.RestoreHomePos: return SwitchPositionAfterRunEnum.RestoreHomePos;
                case SwitchPositionAfterRunEnum.IncreasePos: return SwitchPositionAfterRunEnum.IncreasePos;
                case SwitchPositionAfterRunEnum.DecreasePos: return SwitchPositionAfterRunEnum.DecreasePos;
                case SwitchPositionAfterRunEnum.PositionValueSpecified: return SwitchPositionAfterRunEnum.PositionValueSpecified;
                default: throw new Exception("Invalid SwitchPositionAfterRunEnum");
            }
        }
    }
}
