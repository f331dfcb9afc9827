/*
 * Holds one sensor's settings: a name and six numeric values, each tagged with attributes giving
 * its display name, description, default, allowed range and formatting. The static constructor
 * adds the class's public instance properties to the PropertyInfos dictionary on BaseDataObject.
 * GetDefaultModule fills a new instance through BaseDataObject.GetDefault, looked up by property
 * name. CopyFrom overwrites all seven values from another instance.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Velvivel.IC.RCNet.Attributes;
using Velvivel.IC.RCNet.Helper;
using System;
using System.Reflection;
using System.Xml.Serialization;

namespace Velvivel.IC.RCNet.EluentPM
{
    [XmlRoot("SensorDataObject")]
    [XmlType("SensorDataObject")]
    [Description("Sensor")]
    public class SensorDataObject : BaseDataObject
    {
        /// <summary>
        /// These constants feed both the attribute arguments and the instance constructor, so a
        /// default or limit changes in both places at once; attribute arguments must be
        /// compile-time constants, which is why they are const and not static readonly.
        /// </summary>
        private const string SensorNameDefault = "N/A";
        private const int RodLengthTypeDefault = 1;
        private const int RodLengthTypeMax = 2;
        private const int RodLengthTypeMin = 0;
        private const int ActionTypeDefault = 0;
        private const int ActionTypeMax = 2;
        private const int ActionTypeMin = 0;
        private const int ModeTypeDefault = 0;
        private const int ModeTypeMax = 4;
        private const int ModeTypeMin = 0;
        private const double DilutionFactorDefault = 20;
        private const double DilutionFactorMax = 50;
        private const double DilutionFactorMin = 1.25;
        private const int EluentVolumeDefault = 2000;
        private const int EluentVolumeMax = 10000;
        private const int EluentVolumeMin = 100;
        private const double WaitingTimeDefault = 10;
        private const double WaitingTimeMax = 1000;
        private const double WaitingTimeMin = 0;
        private const double TOLERANCE = 0;

        /// <summary>
        /// Runs once, before the type is first used. PropertyInfos lives on BaseDataObject, so any
        /// other class that writes to it fills the same dictionary.
        /// </summary>
        static SensorDataObject()
        {
            // Whichever class reaches this first creates the dictionary; later ones add to it.
            if (BaseDataObject.PropertyInfos == null)
            {
                BaseDataObject.PropertyInfos = new Dictionary<string, PropertyInfo>();
            }

            // Dictionary.Add throws on a duplicate key, so if a property name is already in the
            // dictionary, the type initializer fails and SensorDataObject cannot be used.
            foreach (PropertyInfo p in typeof(SensorDataObject).GetPublicInstProperties())
            {
                BaseDataObject.PropertyInfos.Add(p.Name, p);
            }
        }
        
        /// <summary>
        /// Gives the same values the DefaultValue attributes declare, because both read the same
        /// constants: for example, DilutionFactor starts at 20 and EluentVolume at 2000.
        /// </summary>
        public SensorDataObject()
        {
            this.SensorName = SensorNameDefault;
            this.RodLengthType = RodLengthTypeDefault;
            this.ModeType = ModeTypeDefault;
            this.ActionType = ActionTypeDefault;
            this.DilutionFactor = DilutionFactorDefault;
            this.EluentVolume = EluentVolumeDefault;
            this.WaitingTime = WaitingTimeDefault;
        }

        [Name("Attribute_Name_Method_Sensor_Name")]
        [Description("Sensor Name")]
        [Attributes.DefaultValue(SensorNameDefault)]
        [Formatting(1)]
        public string SensorName { get; set; }

        [Name("Attribute_Name_Method_Rod_Length")]
        [Description("Rod length")]
        [Attributes.DefaultValue(RodLengthTypeDefault)]
        [Limit(RodLengthTypeMin, RodLengthTypeMax)]
        [Formatting(1)]
        public int RodLengthType { get; set; }

        [Name("Attribute_Name_Method_Action")]
        [Description("Action")]
        [Attributes.DefaultValue(ActionTypeDefault)]
        [Limit(ActionTypeMin, ActionTypeMax)]
        [Formatting(1)]
        public int ActionType { get; set; }

        [Name("Attribute_Name_Method_Mode")]
        [Description("Mode")]
        [Attributes.DefaultValue(ModeTypeDefault)]
        [Limit(ModeTypeMin, ModeTypeMax)]
        [Formatting(1)]
        public int ModeType { get; set; }

        [Name("Attribute_Name_Method_Dilution_Factor")]
        [Description("Dilution factor")]
        [Attributes.DefaultValue(DilutionFactorDefault)]
        [Limit(DilutionFactorMin, DilutionFactorMax)]
        [Formatting(0.01, 2)]
        public double DilutionFactor { get; set; }

        [Unit("Attribute_Unit_Eluent_Volume")]
        [Name("Attribute_Name_Method_Eluent_Volume")]
        [Description("Eluent volume")]
        [Attributes.DefaultValue(EluentVolumeDefault)]
        [Limit(EluentVolumeMin, EluentVolumeMax)]
        [Formatting(1)]
        public int EluentVolume { get; set; }

        [Unit("Attribute_Unit_Waiting_Time")]
        [Name("Attribute_Name_Method_Waiting_Time")]
        [Description("Waiting time")]
        [Attributes.DefaultValue(WaitingTimeDefault)]
        [Limit(WaitingTimeMin, WaitingTimeMax)]
        [Formatting(0.1, 1)]
        public double WaitingTime { get; set; }

        /// <summary>
        /// The object initializer runs after the constructor, so the GetDefault results replace the
        /// constructor's constant defaults. The string keys must match the property names exactly,
        /// since they are not tied to them by the compiler.
        /// </summary>
        public static SensorDataObject GetDefaultModule()
        {
            return new SensorDataObject()
            {
                SensorName = BaseDataObject.GetDefault<string>("SensorName"),
                RodLengthType = BaseDataObject.GetDefault<int>("RodLengthType"),
                ModeType = BaseDataObject.GetDefault<int>("ModeType"),
                ActionType = BaseDataObject.GetDefault<int>("ActionType"),
                DilutionFactor = BaseDataObject.GetDefault<double>("DilutionFactor"),
                EluentVolume = BaseDataObject.GetDefault<int>("EluentVolume"),
                WaitingTime = BaseDataObject.GetDefault<double>("WaitingTime"),
            };
        }

        /// <summary>
        /// Assigns all seven properties one by one; a property added to the class must also be
        /// added here, or it will not be copied. A null argument throws NullReferenceException at
        /// the first read.
        /// </summary>
        public void CopyFrom(SensorDataObject dataObject)
        {
            this.SensorName = dataObject.SensorName;
            this.RodLengthType = dataObject.RodLengthType;
            this.ModeType = dataObject.ModeType;
            this.ActionType = dataObject.ActionType;
            this.DilutionFactor = dataObject.DilutionFactor;
            this.EluentVolume = dataObject.EluentVolume;
            this.WaitingTime = dataObject.WaitingTime;
        }
    }
}
