/*
 * Holds the VIS lamp's on/off state as a method sub-object, in the same way as the UV lamp. The
 * static constructor registers its public properties in the shared PropertyInfos dictionary,
 * creating that dictionary when it is missing, so VISLampOn's default can be found by name in
 * GetDefaultModule. Changes are logged and notified, and validation never reports an error.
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

    [XmlRoot("VISLampDataObject")]
    [XmlType("VISLampDataObject")]
    [Description("VIS Lamp")]
    public class VISLampDataObject : BaseDataObject, IDataErrorInfo
    {
        private bool visLampOn;

        #region Static constructor

        /// <summary>
        /// Leaves out the indexer and Error, which carry DriverResourceIgnore, so only VISLampOn is
        /// registered.
        /// </summary>
        static VISLampDataObject()
        {
            if (BaseDataObject.PropertyInfos == null) BaseDataObject.PropertyInfos = new Dictionary<string, PropertyInfo>();
            foreach (var property in typeof(VISLampDataObject).GetPublicInstProperties())
            {
                var attrs = property.GetCustomAttributes(typeof(DriverResourceIgnoreAttribute), true);
                if (attrs.Length == 0)
                    BaseDataObject.PropertyInfos.Add(property.Name, property);
            }
        }

        public VISLampDataObject()
        {
            VISLampOn = false;
        }

        #endregion

        #region VIS Lamp

        [Name("Attribute_Name_Method_VISLamp_On")]
        [Description("On")]
        [DefaultValue(false)]
        public bool VISLampOn
        {
            get => this.visLampOn;
            set
            {
                // An unchanged value returns early, skipping both the log entry and the
                // PropertyChanged event.
                if (value == this.visLampOn)
                    return;

                Debug.LogFormat(1, $"old: {this.visLampOn}, new: {value}");
                this.visLampOn = value;
                RaisePropertyChanged("VISLampOn");
            }
        }

        #endregion
        #region Static methods

        /// <summary>
        /// Reads the default from the VISLampOn attribute by name instead of relying on the
        /// constructor's false.
        /// </summary>
        public static VISLampDataObject GetDefaultModule()
        {
            return new VISLampDataObject
            {
                VISLampOn = GetDefault<bool>("VISLampOn"),
            };
        }

        public void CopyFrom(VISLampDataObject dataObject)
        {
            this.VISLampOn = dataObject.VISLampOn;
        }


        #endregion
        #region Validation

        /// <summary>
        /// Returns null for every column, which IDataErrorInfo consumers treat as valid.
        /// </summary>
        [DriverResourceIgnore]
        public string this[string columnName] => null;

        [DriverResourceIgnore]
        public string Error => null;

        #endregion
    }
}
