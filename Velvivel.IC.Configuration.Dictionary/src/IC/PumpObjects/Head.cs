/*
 * Describes one pump head. It has twenty-one string values, from Mode through ServiceData, and a
 * nested UserService node, and XmlSerializer writes them in the Order sequence 1 to 22.
 * UserService holds nine more strings, also in a fixed order. Every value is kept as text, so
 * numbers, dates and flags need parsing by whoever reads them. Both classes use
 * ExpandableObjectConverter, so a property grid shows the head with its UserService as a nested,
 * expandable row.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.ComponentModel;

namespace Velvivel.IC.Configuration.Dictionary.IC.PumpObjects
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Head
    {
        /// <summary>
        /// Every string starts empty and UserService is created up front. A head read from XML that
        /// is missing elements therefore still has no null members, and a new head serializes all
        /// 22 elements.
        /// </summary>
        public Head()
        {
            this.Mode = string.Empty;
            this.State = string.Empty;
            this.Serial = string.Empty;
            this.Type = string.Empty;
            this.MaxPressure = string.Empty;
            this.CorrectionFactor = string.Empty;
            this.OperationTime = string.Empty;
            this.ArtNumber = string.Empty;
            this.FlowFactor = string.Empty;
            this.DelayC0 = string.Empty;
            this.DelayC1 = string.Empty;
            this.DelayC2 = string.Empty;
            this.DelayC3 = string.Empty;
            this.FlowKorrC0 = string.Empty;
            this.FlowKorrC1 = string.Empty;
            this.FlowKorrC2 = string.Empty;
            this.FlowKorrC3 = string.Empty;
            this.FlowMin = string.Empty;
            this.FlowMax = string.Empty;
            this.Version = string.Empty;
            this.ServiceData = string.Empty;
            // Creating this object makes Head.UserService.Material and similar chained access safe
            // to do right after construction.
            this.UserService = new UserService();
        }

        /// <summary>
        /// The Order here and below must stay unique and defined on every member, because
        /// XmlSerializer rejects a mix of members with and without an Order.
        /// </summary>
        [XmlElement("Mode",Order=1)]
        public string Mode { get; set; }

        [XmlElement("State", Order = 2)]
        public string State { get; set; }

        [XmlElement("Serial", Order = 3)]
        public string Serial { get; set; }

        [XmlElement("Type", Order = 4)]
        public string Type { get; set; }

        [XmlElement("MaxPressure", Order = 5)]
        public string MaxPressure { get; set; }

        [XmlElement("CorrectionFactor", Order = 6)]
        public string CorrectionFactor { get; set; }

        [XmlElement("OperationTime", Order = 7)]
        public string OperationTime { get; set; }

        [XmlElement("ArtNumber", Order = 8)]
        public string ArtNumber { get; set; }

        [XmlElement("FlowFactor",Order=9)]
        public string FlowFactor { get; set; }

        /// <summary>
        /// The four DelayC values take consecutive Orders 10 to 13, so they appear as a contiguous
        /// run of elements in the XML.
        /// </summary>
        [XmlElement("DelayC0",Order=10)]
        public string DelayC0 { get; set; }

        [XmlElement("DelayC1", Order = 11)]
        public string DelayC1 { get; set; }

        [XmlElement("DelayC2", Order = 12)]
        public string DelayC2 { get; set; }

        [XmlElement("DelayC3", Order = 13)]
        public string DelayC3 { get; set; }

        /// <summary>
        /// FlowKorrC0 to FlowKorrC3 follow the same pattern at Orders 14 to 17, directly after the
        /// DelayC run.
        /// </summary>
        [XmlElement("FlowKorrC0", Order = 14)]
        public string FlowKorrC0 { get; set; }

        [XmlElement("FlowKorrC1", Order = 15)]
        public string FlowKorrC1 { get; set; }

        [XmlElement("FlowKorrC2", Order = 16)]
        public string FlowKorrC2 { get; set; }

        [XmlElement("FlowKorrC3", Order = 17)]
        public string FlowKorrC3 { get; set; }

        [XmlElement("FlowMin", Order = 18)]
        public string FlowMin { get; set; }

        [XmlElement("FlowMax", Order = 19)]
        public string FlowMax { get; set; }

        [XmlElement("Version", Order = 20)]
        public string Version { get; set; }

        [XmlElement("ServiceData", Order = 21)]
        public string ServiceData { get; set; }

        /// <summary>
        /// UserService has the highest Order, so its element is always the last child inside a
        /// Head.
        /// </summary>
        [XmlElement("UserService", Order = 22)]
        public UserService UserService { get; set; }

        public override string ToString()
        {
            return string.Empty;
        }
    }

    /// <summary>
    /// Head/UserService
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class UserService
    {
        /// <summary>
        /// The nine values start as empty strings. An absent UserService child element, or one left
        /// empty, therefore reads back as empty text rather than null.
        /// </summary>
        public UserService()
        {
            this.Material = string.Empty;
            this.LastDate = string.Empty;
            this.LastOpTime = string.Empty;
            this.IntervallDays = string.Empty;
            this.IntervallOpTime = string.Empty;
            this.Date = string.Empty;
            this.OpTime = string.Empty;
            this.Beep = string.Empty;
            this.Action = string.Empty;
        }
        /// <summary>
        /// Material comes first and Action last (Orders 1 to 9). LastDate, Date and the interval
        /// values are plain strings with no date or number checks.
        /// </summary>
        [XmlElement("Material", Order = 1)]
        public string Material { get; set; }

        [XmlElement("LastDate", Order = 2)]
        public string LastDate { get; set; }

        [XmlElement("LastOpTime", Order = 3)]
        public string LastOpTime { get; set; }

        [XmlElement("IntervallDays", Order = 4)]
        public string IntervallDays { get; set; }

        [XmlElement("IntervallOpTime", Order = 5)]
        public string IntervallOpTime { get; set; }

        [XmlElement("Date", Order = 6)]
        public string Date { get; set; }

        [XmlElement("OpTime", Order = 7)]
        public string OpTime { get; set; }

        [XmlElement("Beep", Order = 8)]
        public string Beep { get; set; }

        [XmlElement("Action", Order = 9)]
        public string Action { get; set; }

        public override string ToString()
        {
            return string.Empty;
        }
    }
}
