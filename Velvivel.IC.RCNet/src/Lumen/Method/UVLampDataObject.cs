/*
 * Holds the UV lamp's on/off state as a method sub-object. The static constructor adds its public
 * properties to the shared PropertyInfos dictionary, creating the dictionary if none exists, so
 * that GetDefaultModule can look up the UVLampOn default by name. The setter only notifies on real
 * changes, and IDataErrorInfo reports no errors.
 */
namespace Velvivel.IC.RCNet.Lumen.Method
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Reflection;
    using System.Xml.Serialization;
    using Attributes;
    using Helper;
    using DefaultValueAttribute = Velvivel.IC.RCNet.Attributes.DefaultValueAttribute;

    [XmlRoot("UVLampDataObject")]
    [XmlType("UVLampDataObject")]
    [Description("UV Lamp")]
    public class UVLampDataObject : BaseDataObject, IDataErrorInfo
    {
        private bool uvLampOn;

        #region Static constructor

        /// <summary>
        /// The indexer and Error are marked DriverResourceIgnore, so UVLampOn is the only entry
        /// this adds.
        /// </summary>
        static UVLampDataObject()
        {
            if (BaseDataObject.PropertyInfos == null) BaseDataObject.PropertyInfos = new Dictionary<string, PropertyInfo>();
            foreach (var property in typeof(UVLampDataObject).GetPublicInstProperties())
            {
                var attrs = property.GetCustomAttributes(typeof(DriverResourceIgnoreAttribute), true);
                if (attrs.Length == 0)
                    BaseDataObject.PropertyInfos.Add(property.Name, property);
            }
        }

        public UVLampDataObject()
        {
            UVLampOn = false;
        }
        #endregion

        #region UV Lamp

        [Name("Attribute_Name_Method_UVLamp_On")]
        [Description("On")]
        [DefaultValue(false)]
        public bool UVLampOn
        {
            get => this.uvLampOn;
            set
            {
                // Assigning the current state returns early, so nothing is logged and no
                // PropertyChanged is raised.
                if (value == this.uvLampOn)
                    return;

                Debug.LogFormat(1, $"old: {this.uvLampOn}, new: {value}");
                this.uvLampOn = value;
                RaisePropertyChanged("UVLampOn");
            }
        }

        #endregion
        #region Static methods

        public static UVLampDataObject GetDefaultModule()
        {
            return new UVLampDataObject
            {
                UVLampOn = GetDefault<bool>("UVLampOn"),
            };
        }

        /// <summary>
        /// Goes through the setter, so a copy that changes the state is logged and notified.
        /// </summary>
        public void CopyFrom(UVLampDataObject dataObject)
        {
            this.UVLampOn = dataObject.UVLampOn;
        }


        #endregion
        #region Validation

        /// <summary>
        /// A null result means no error for any column, so the lamp state is never flagged invalid.
        /// </summary>
        [DriverResourceIgnore]
        public string this[string columnName] => null;

        [DriverResourceIgnore]
        public string Error => null;

        #endregion
    }
}
