/*
 * Holds settings for one pump: on/off, flow, start time, minimum and maximum pressure, and a
 * column maximum pressure where -1 marks no value. Defaults and ranges are constants that feed
 * both the constructor and the attributes. The static constructor adds the public instance
 * properties by name to the shared PropertyInfos lookup. GetDefaultModule and CopyFrom cover five
 * of the six settings and leave ColumnPMaxMPa alone. GradientPumpDataObject derives from this
 * type.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Reflection;
using Velvivel.IC.Method;
using Velvivel.IC.RCNet.Attributes;
using Velvivel.IC.RCNet.Helper;
using DefaultValueAttribute = Velvivel.IC.RCNet.Attributes.DefaultValueAttribute;

namespace Velvivel.IC.RCNet.Virgo.Method
{
    [Description("Pump")]
    [XmlRoot("PumpDataObject")]
    [XmlType("PumpDataObject")]
    public class PumpDataObject : BaseDataObject
    {
        #region Constants
        /// <summary>
        /// -1 means no column limit is set. ColumnPMaxMPa has no Limit attribute, so this sentinel
        /// is outside any declared range.
        /// </summary>
        private const double ColumnPMaxDefault = -1; //-1: no value
        /// <summary>
        /// Starts at 0 until the constructor writes -1 through the property.
        /// </summary>
        private double columnPMaxMPa;
        private const double PumpFlowDefault = 0.5; //[ml/min]
        private const double PumpFlowMax = 20; //[ml/min]
        private const double PumpFlowMin = 0.001; //[ml/min]
        private const double PumpPMaxDefault = 35; //[MPa]
        private const double PumpPMaxMax = 50; //[MPa]
        private const double PumpPMaxMin = 0; //[MPa]
        private const double PumpPMinDefault = 0; //[MPa]
        private const double PumpPMinMax = 50; //[MPa]
        private const double PumpPMinMin = 0; //[MPa]
        private const int PumpStartTimeMax = 99; //[s]
        private const int PumpStartTimeMin = 0; //[s]
        private const int PumpStartTimeDefault = 1;
        /// <summary>
        /// With zero tolerance, the setter's comparison skips only exact repeats.
        /// </summary>
        private const double TOLERANCE = 0.0;
        #endregion  Constants

        #region Constructors and Destructors

        static PumpDataObject()
        {
            if (PropertyInfos == null)
            {
                PropertyInfos = new Dictionary<string, PropertyInfo>();
            }
            foreach (var pi in typeof(PumpDataObject).GetPublicInstProperties())
            {
                PropertyInfos.Add(pi.Name, pi);
            }
        }

        /// <summary>
        /// Sets the pump on at 0.5 ml/min, a 1 s start time, 0 to 35 MPa and no column limit. These
        /// must agree with the DefaultValue attributes, which GetDefaultModule reads instead.
        /// </summary>
        public PumpDataObject()
        {
            this.PumpOn = true;
            this.PumpFlow = PumpFlowDefault;
            this.PumpStartTime = PumpStartTimeDefault;
            this.PumpPMinMPa = PumpPMinDefault;
            this.PumpPMaxMPa = PumpPMaxDefault;
            this.ColumnPMaxMPa = ColumnPMaxDefault;
        }
        #endregion Constructors and Destructors 
        #region Public Properties

        [Unit("Attribute_Unit_Column_PMax")]
        [Name("Attribute_Name_Method_Column_PMax")]
        [Description("")]
        [DefaultValue(ColumnPMaxDefault)]
        [Formatting(0.01, 2)]
        public double ColumnPMaxMPa
        {
            get
            {
                return this.columnPMaxMPa;
            }
            set
            {
                // Any difference stores the value, and an equal value ends in the same state. A
                // NaN value makes the difference NaN, which is never greater than 0, so NaN is
                // never stored and the old value stays.
                if (Math.Abs(this.columnPMaxMPa - value) > TOLERANCE)
                {
                    this.columnPMaxMPa = value;
                }
            }
        }

        /// <summary>
        /// The declared range is 0.001 to 20 ml/min, so 0 lies outside it.
        /// </summary>
        [Unit("Attribute_Unit_Pump_Flow")]
        [Name("Attribute_Name_Method_Pump_Flow")]
        [Description("Flow")]
        [DefaultValue(PumpFlowDefault)]
        [Limit(PumpFlowMin, PumpFlowMax)]
        [Formatting(0.001, 3)]
        public double PumpFlow { get; set; }

        [Name("Attribute_Name_Method_Pump_On")]
        [Description("On")]
        [DefaultValue(true)]
        public bool PumpOn { get; set; }

        /// <summary>
        /// Declared range is 0 to 50 MPa, default 35.
        /// </summary>
        [Unit("Attribute_Unit_Pump_PMax")]
        [Name("Attribute_Name_Method_Pump_PMax")]
        [Description("PMax")]
        [DefaultValue(PumpPMaxDefault)]
        [Limit(PumpPMaxMin, PumpPMaxMax)]
        [Formatting(0.01, 2)]
        public double PumpPMaxMPa { get; set; }

        /// <summary>
        /// Same 0 to 50 MPa range as PMax, default 0.
        /// </summary>
        [Unit("Attribute_Unit_Pump_PMin")]
        [Name("Attribute_Name_Method_Pump_PMin")]
        [Description("PMin")]
        [DefaultValue(PumpPMinDefault)]
        [Limit(PumpPMinMin, PumpPMinMax)]        
        [Formatting(0.01, 2)]
        public double PumpPMinMPa { get; set; }

        /// <summary>
        /// Whole seconds from 0 to 99, default 1.
        /// </summary>
        [Unit("Attribute_Unit_Pump_StartTime")]
        [Name("Attribute_Name_Method_Pump_StartTime")]
        [Description("Start Time")]
        [DefaultValue(PumpStartTimeDefault)]
        [Limit(PumpStartTimeMin, PumpStartTimeMax)]
        [Formatting(1)]
        public int PumpStartTime { get; set; }

        #endregion
        #region Public Methods
        /// <summary>
        /// ColumnPMaxMPa is not set here, so it keeps the constructor's -1.
        /// </summary>
        public static PumpDataObject GetDefaultModule()
        {
            return new PumpDataObject()
            {
                PumpOn = BaseDataObject.GetDefault<bool>("PumpOn"),
                PumpFlow = BaseDataObject.GetDefault<double>("PumpFlow"),
                PumpStartTime = BaseDataObject.GetDefault<int>("PumpStartTime"),
                PumpPMinMPa = BaseDataObject.GetDefault<double>("PumpPMinMPa"), 
                PumpPMaxMPa = BaseDataObject.GetDefault<double>("PumpPMaxMPa")
            };
        }

        /// <summary>
        /// ColumnPMaxMPa is not copied, so the target keeps its own value. A null argument throws
        /// NullReferenceException.
        /// </summary>
        public void CopyFrom(PumpDataObject dataObject)
        {
            this.PumpOn = dataObject.PumpOn;
            this.PumpFlow = dataObject.PumpFlow;
            this.PumpStartTime = dataObject.PumpStartTime;
            this.PumpPMinMPa = dataObject.PumpPMinMPa;
            this.PumpPMaxMPa = dataObject.PumpPMaxMPa;
        }
        #endregion Public Methods
    }
}
