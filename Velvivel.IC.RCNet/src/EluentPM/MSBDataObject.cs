/*
 * Extends BaseDataObject with a single MsbDevice value and adds its properties to the shared
 * PropertyInfos map so the inherited attribute lookups can find them. A new object holds a freshly
 * constructed InstrumentMsbDevice, which GetDefaultModule and CopyFrom then replace.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using Agilent.RapidControl.Types;
using Velvivel.IC.RCNet.Attributes;
using Velvivel.IC.RCNet.Helper;
using DescriptionAttribute = System.ComponentModel.DescriptionAttribute;
using ExcludeAttribute = Velvivel.IC.RCNet.Attributes.ExcludeAttribute;

namespace Velvivel.IC.RCNet.EluentPM
{
    [System.Xml.Serialization.XmlRootAttribute("MSBDataObject")]
    [System.Xml.Serialization.XmlTypeAttribute("MSBDataObject")]
    [Description("MSB")]

    public class MSBDataObject : BaseDataObject
    {
        static MSBDataObject()
        {
            if (PropertyInfos == null)
            {
                PropertyInfos = new Dictionary<string, PropertyInfo>();
            }

            foreach (var pi in typeof(MSBDataObject).GetPublicInstProperties())
            {
                // Entries are added to whatever the shared map already holds, and Dictionary.Add
                // rejects a name that is already present.
                PropertyInfos.Add(pi.Name, pi);
            }
        }

        public MSBDataObject()
        {
            this.MsbDevice = new InstrumentMsbDevice();
        }

        [Name("Attribute_Name_Method_MsbDevice")]
        public InstrumentMsbDevice MsbDevice
        {
            get;
            set;
        }

        /// <summary>
        /// Gets default module
        /// </summary>
        /// <returns></returns>
        public static MSBDataObject GetDefaultModule()
        {
            MSBDataObject dataObject = new MSBDataObject
            {
                MsbDevice = GetDefault<InstrumentMsbDevice>("MsbDevice"),
            };
            return dataObject;
        }

        /// <summary>
        /// Copies MSBDataObject's values 
        /// </summary>
        /// <param name="dataObject"></param>
        public void CopyFrom(MSBDataObject dataObject)
        {
            // Only MsbDevice is assigned; the inherited Active and PartOfTimeProgram flags keep
            // their current values.
            this.MsbDevice = dataObject.MsbDevice;
        }
    }
}
