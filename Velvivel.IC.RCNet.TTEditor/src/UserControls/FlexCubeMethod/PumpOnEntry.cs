using System;
using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;
using System.Xml.Serialization;
using Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable;
using Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.TTPump;
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;
using System.ComponentModel;
using static Velvivel.IC.RCNet.TTEditor.UserControls.Method.MethodPart;
using System.CodeDom.Compiler;
using System.Diagnostics;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod
{
    [GeneratedCodeAttribute("TallalorCodeGen", "1.0.5847.25581")]
    [Serializable]
    [DesignerCategoryAttribute("code")]
    [DebuggerStepThrough]
    public class SerializerPumpForTime : SerializerTimeTableEntryBaseType
    {
        private int pumpOnTimeField;
        private double flowField;
        private bool flowFieldSpecified;
        private TTSolventChannelEnum solventChannelAField;
        private bool solventChannelAFieldSpecified;
        private TTSolventChannelEnum solventChannelBField;
        private bool solventChannelBFieldSpecified;
        public int PumpOnTime { get { return this.pumpOnTimeField; } set { this.pumpOnTimeField = value; } }
        public double Flow { get { return this.flowField; } set { this.flowField = value; } }
        [XmlIgnoreAttribute()]
        public bool FlowSpecified { get { return this.flowFieldSpecified; } set { this.flowFieldSpecified = value; } }
        public TTSolventChannelEnum SolventChannelA { get { return this.solventChannelAField; } set { this.solventChannelAField = value; } }
        [XmlIgnoreAttribute()]
        public bool SolventChannelASpecified { get { return this.solventChannelAFieldSpecified; } set { this.solventChannelAFieldSpecified = value; } }
        public TTSolventChannelEnum SolventChannelB { get { return this.solventChannelBField; } set { this.solventChannelBField = value; } }
        [XmlIgnoreAttribute()]
        public bool SolventChannelBSpecified { get { return this.solventChannelBFieldSpecified; } set { this.solventChannelBFieldSpecified = value; } }
    }
    public sealed class PumpForTime : TimeTableEntryBaseType, ITTPumpForTime, ITTPumpFor

    {

        #region Fields

        private int m_pumpOnTimeField;
        private double m_flowField;
        private bool m_flowFieldSpecified;
        private TTSolventChannelEnum m_solventChannelAField;
        private bool m_solventChannelAFieldSpecified;
        private TTSolventChannelEnum m_solventChannelBField;
        private bool m_solventChannelBFieldSpecified;
        #endregion

        #region Properties

        public int PumpOnTime
        {
            get
            {
                return this.m_pumpOnTimeField;
            }
            set
            {
                if (!this.m_pumpOnTimeField.Equals(value))
                {
                    this.m_pumpOnTimeField = value;
                    this.OnPropertyChanged("PumpOnTime");
                }
            }
        }


      
        private string m_pumpOnTime_Unit;
        [IncludeIntoReport(false)]
        [NoLimitCheck(true)]
        public string PumpOnTime_Unit
        {
            get { return m_pumpOnTime_Unit; }
            set
            {
                if (m_pumpOnTime_Unit != value)
                {
                    this.m_pumpOnTime_Unit = value;
                    OnPropertyChanged("PumpOnTime_Unit");
                }
            }
        }


        private string m_pumpOnTime_FormatString;
        [IncludeIntoReport(false)]
        [NoLimitCheck(true)]
        public string PumpOnTime_FormatString
        {
            get { return m_pumpOnTime_FormatString; }
            set
            {
                if (m_pumpOnTime_FormatString != value)
                {
                    this.m_pumpOnTime_FormatString = value;
                    OnPropertyChanged("PumpOnTime_FormatString");
                }
            }
        }

        private string m_pumpOnTime_InputMask;
        [IncludeIntoReport(false)]
        [NoLimitCheck(true)]
        public string PumpOnTime_InputMask
        {
            get { return m_pumpOnTime_InputMask; }
            set
            {
                if (m_pumpOnTime_InputMask != value)
                {
                    this.m_pumpOnTime_InputMask = value;
                    OnPropertyChanged("PumpOnTime_InputMask");
                }
            }
        }



        public double Flow
        {
            get
            {
                return this.m_flowField;
            }
            set
            {
                if (this.m_flowField != value)
                {
                    this.m_flowField = value;
                    this.OnPropertyChanged("Flow");
                }
            }
        }
        private string m_flow_Unit;
        [IncludeIntoReport(false)]
        [NoLimitCheck(true)]
        public string Flow_Unit
        {
            get { return m_flow_Unit; }
            set
            {
                if (m_flow_Unit != value)
                {
                    this.m_flow_Unit = value;
                    OnPropertyChanged("Flow_Unit");
                }
            }
        }

        private string m_flow_FormatString;
        [IncludeIntoReport(false)]
        [NoLimitCheck(true)]
        public string Flow_FormatString
        {
            get { return m_flow_FormatString; }
            set
            {
                if (m_flow_FormatString != value)
                {
                    this.m_flow_FormatString = value;
                    OnPropertyChanged("Flow_FormatString");
                }
            }
        }

        private string m_flow_InputMask;
        [IncludeIntoReport(false)]
        [NoLimitCheck(true)]
        public string Flow_InputMask
        {
            get { return m_flow_InputMask; }
            set
            {
                if (m_flow_InputMask != value)
                {
                    this.m_flow_InputMask = value;
                    OnPropertyChanged("Flow_InputMask");
                }
            }
        }




        public bool FlowSpecified
        {
            get
            {
                return this.m_flowFieldSpecified;
            }
            set
            {
                if (!this.m_flowFieldSpecified.Equals(value))
                {
                    this.m_flowFieldSpecified = value;
                    this.OnPropertyChanged("FlowSpecified");
                }
            }
        }

        public TTSolventChannelEnum SolventChannelA
        {
            get
            {
                return this.m_solventChannelAField;
            }
            set
            {
                if (!this.m_solventChannelAField.Equals(value))
                {
                    this.m_solventChannelAField = value;
                    this.OnPropertyChanged("SolventChannelA");
                }
            }
        }

        public bool SolventChannelASpecified
        {
            get
            {
                return this.m_solventChannelAFieldSpecified;
            }
            set
            {
                if (!this.m_solventChannelAFieldSpecified.Equals(value))
                {
                    this.m_solventChannelAFieldSpecified = value;
                    this.OnPropertyChanged("SolventChannelASpecified");
                }
            }
        }

        public TTSolventChannelEnum SolventChannelB
        {
            get
            {
                return this.m_solventChannelBField;
            }
            set
            {
                if (!this.m_solventChannelBField.Equals(value))
                {
                    this.m_solventChannelBField = value;
                    this.OnPropertyChanged("SolventChannelB");
                }
            }
        }

        public bool SolventChannelBSpecified
        {
            get
            {
                return this.m_solventChannelBFieldSpecified;
            }
            set
            {
                if (!this.m_solventChannelBFieldSpecified.Equals(value))
                {
                    this.m_solventChannelBFieldSpecified = value;
                    this.OnPropertyChanged("SolventChannelBSpecified");
                }
            }
        }



        #endregion


        #region Constructors

        public PumpForTime(MethodBaseType root, DataType type)
            : base(root, type)
        {

        }


        public PumpForTime(MethodBaseType root, TimeTableEntryBaseType lower, TimeTableEntryBaseType upper, TimeTableEntryBaseType fullDefault, TimeTableEntryBaseType defaultData)
            : base(root, lower, upper, fullDefault, defaultData)
        {

        }

        #endregion

        protected override object CreateSerializerObject()
        {
            return new SerializerPumpForTime();
        }

        protected override void OnCopyFrom(IBusinessObject src)
        {
            base.OnCopyFrom(src);
            PumpForTime that = (PumpForTime)src;


            this.PumpOnTime = that.PumpOnTime;

            this.Flow = that.Flow;
            this.FlowSpecified = that.FlowSpecified;

            this.SolventChannelA = that.SolventChannelA;
            this.SolventChannelASpecified = that.SolventChannelASpecified;
            this.SolventChannelB = that.SolventChannelB;
            this.SolventChannelBSpecified = that.SolventChannelBSpecified;
        }

        protected override void OnCopyFromSerializer(object serObj)
        {
            base.OnCopyFromSerializer(serObj);
            SerializerPumpForTime ser = (SerializerPumpForTime)serObj;

     
            this.PumpOnTime = ser.PumpOnTime;
            if (this.ContainsInfrastructureData)
            {
                if (ser.FlowSpecified)
                {
                    this.Flow = BusinessObject.FromSerDouble(ser.Flow);
                }
                if (ser.SolventChannelASpecified)
                {
                    this.SolventChannelA = Helper.MapEnum(ser.SolventChannelA);
                }
                if (ser.SolventChannelBSpecified)
                {
                    this.SolventChannelB = Helper.MapEnum(ser.SolventChannelB);
                }
            }
            else
            {
              
                this.FlowSpecified = ser.FlowSpecified;
                this.SolventChannelASpecified = ser.SolventChannelASpecified;
                this.SolventChannelBSpecified = ser.SolventChannelBSpecified;
                this.Flow = BusinessObject.FromSerDouble(ser.Flow, ser.FlowSpecified, ((PumpForTime)this.FullDefault).Flow, this.FlowSpecified);
                this.SolventChannelA = BusinessObject.FromSerEnum(Helper.MapEnum(ser.SolventChannelA), ser.SolventChannelASpecified, ((PumpForTime)this.FullDefault).SolventChannelA, this.SolventChannelASpecified); 
                this.SolventChannelB = BusinessObject.FromSerEnum(Helper.MapEnum(ser.SolventChannelB), ser.SolventChannelBSpecified, ((PumpForTime)this.FullDefault).SolventChannelB, this.SolventChannelBSpecified);

            }
        }

        protected override void OnCopyToSerializer(object serObj)
        {
            base.OnCopyToSerializer(serObj);
            SerializerPumpForTime ser = (SerializerPumpForTime)serObj;

         
            ser.PumpOnTime = this.PumpOnTime;

            ser.Flow = this.Flow;
            ser.FlowSpecified = this.FlowSpecified;

            ser.SolventChannelA = Helper.MapEnum(this.SolventChannelA);
            ser.SolventChannelASpecified = this.SolventChannelASpecified;

            ser.SolventChannelB = Helper.MapEnum(this.SolventChannelB);
            ser.SolventChannelBSpecified = this.SolventChannelBSpecified;
        }
        protected override String GetParameter()
        { 
            return String.Format(FlexCubeMethodResources.String_TTPumpOnWithParameters, this.PumpOnTime, this.PumpOnTime_Unit, Helper.TTPumpForHelper.GetParameter(this));
            
        }

    }
}
