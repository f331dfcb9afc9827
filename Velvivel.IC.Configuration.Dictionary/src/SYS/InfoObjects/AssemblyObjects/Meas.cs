/*
 * Holds twenty-two text fields for one Meas entry, written as child elements in Order from Type to
 * ADC2Calc. Assembly keeps four of them, each serialized as a separate Meas element.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Velvivel.IC.Configuration.Dictionary.SYS.InfoObjects.AssemblyObjects
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Meas
    {
        public Meas()
        {
            // Every field starts empty, so a new Meas writes all twenty-two child elements as
            // empty tags rather than producing a bare Meas element.
            Type = string.Empty;
            Lock = string.Empty;
            Spec = string.Empty;
            Date = string.Empty;
            Serial = string.Empty;
            IntExtSel = string.Empty;
            ReAdjust = string.Empty;
            Temp = string.Empty;
            TSensor = string.Empty;
            NTCBWert = string.Empty;
            NTCRef = string.Empty;
            Bez = string.Empty;
            DevUnitNo = string.Empty;
            DfSeries = string.Empty;
            DfSerial = string.Empty;
            DfOrderNo = string.Empty;
            DfUnitNo = string.Empty;
            DfType = string.Empty;
            ADC1Raw = string.Empty;
            ADC1Calc = string.Empty;
            ADC2Raw = string.Empty;
            ADC2Calc = string.Empty;
        }

        #region Members
        /// <summary>
        /// Order values only need to sort correctly. A field placed between two existing ones needs
        /// a value between theirs, and with consecutive numbers that means renumbering the later
        /// fields.
        /// </summary>
        [XmlElement("Type", Order = 1)]
        public string Type { get; set; }

        [XmlElement("Lock", Order = 2)]
        public string Lock { get; set; }

        [XmlElement("Spec", Order = 3)]
        public string Spec { get; set; }

        /// <summary>
        /// Date is plain text; no parsing or format check happens here, so whatever string the
        /// document holds is kept as is.
        /// </summary>
        [XmlElement("Date", Order = 4)]
        public string Date { get; set; }

        [XmlElement("Serial", Order = 5)]
        public string Serial { get; set; }

        [XmlElement("IntExtSel", Order = 6)]
        public string IntExtSel { get; set; }

        [XmlElement("ReAdjust", Order = 7)]
        public string ReAdjust { get; set; }

        [XmlElement("Temp", Order = 8)]
        public string Temp { get; set; }

        [XmlElement("TSensor", Order = 9)]
        public string TSensor { get; set; }

        [XmlElement("NTCBWert", Order = 10)]
        public string NTCBWert { get; set; }

        [XmlElement("NTCRef", Order = 11)]
        public string NTCRef { get; set; }

        [XmlElement("Bez", Order = 12)]
        public string Bez { get; set; }

        [XmlElement("DevUnitNo", Order = 13)]
        public string DevUnitNo { get; set; }

        [XmlElement("DfSeries", Order = 14)]
        public string DfSeries { get; set; }

        [XmlElement("DfSerial", Order = 15)]
        public string DfSerial { get; set; }

        [XmlElement("DfOrderNo", Order = 16)]
        public string DfOrderNo { get; set; }

        [XmlElement("DfUnitNo", Order = 17)]
        public string DfUnitNo { get; set; }

        [XmlElement("DfType", Order = 18)]
        public string DfType { get; set; }

        /// <summary>
        /// Raw and calculated ADC values are stored as independent strings; nothing in this class
        /// derives a Calc value from its Raw one.
        /// </summary>
        [XmlElement("ADC1Raw", Order = 19)]
        public string ADC1Raw { get; set; }

        [XmlElement("ADC1Calc", Order = 20)]
        public string ADC1Calc { get; set; }

        [XmlElement("ADC2Raw", Order = 21)]
        public string ADC2Raw { get; set; }

        [XmlElement("ADC2Calc", Order = 22)]
        public string ADC2Calc { get; set; }
        #endregion members
        /// <summary>
        /// An empty result keeps the collapsed property-grid row blank.
        /// </summary>
        public override string ToString()
        {
            return string.Empty;
        }
    }
}
