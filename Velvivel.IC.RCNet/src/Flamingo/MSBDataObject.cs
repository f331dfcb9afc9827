/*
 * Wraps one InstrumentMsbDevice as a BaseDataObject module, the type MethodDataObject keeps in its
 * MSBDevices list. The static constructor records this type's public instance properties by name
 * in PropertyInfos, so GetDefault can find "MsbDevice" when GetDefaultModule builds a module.
 */
using Velvivel.IC.RCNet.Attributes;
using Velvivel.IC.RCNet.Helper;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Xml.Serialization;

namespace Velvivel.IC.RCNet.Flamingo
{
    /// <summary>
    /// Description of MSBDataObject.
    /// </summary>
    [Description("MSB")]
    [XmlRoot("MSBDataObject")]
    [XmlType("MSBDataObject")]
    public class MSBDataObject : BaseDataObject
    {
        #region Constructors (2)

        static MSBDataObject()
        {
            // PropertyInfos is created only while it is still null, so entries added earlier are
            // kept; Dictionary.Add throws if a property name is already present.
            if (PropertyInfos == null)
            {
                PropertyInfos = new Dictionary<string, PropertyInfo>();
            }

            foreach (PropertyInfo p in VelvivelDriverExtensions.GetPublicInstProperties(typeof(MSBDataObject)))
            {
                PropertyInfos.Add(p.Name, p);
            }
        }

        public MSBDataObject()
        {
            MsbDevice = new InstrumentMsbDevice();
        }

        #endregion Constructors

        #region Properties (1)

        [Name("Attribute_Name_Method_MsbDevice")]
        public InstrumentMsbDevice MsbDevice { get; set; }

        #endregion Properties

        #region Methods (2)

        public static MSBDataObject GetDefaultModule()
        {
            return (new MSBDataObject()
            {
                MsbDevice = GetDefault<InstrumentMsbDevice>("MsbDevice"),
            }
                    );
        }

        /// <summary>
        /// Assigns the source's MsbDevice to this object; a null dataObject throws.
        /// </summary>
        public void CopyFrom(MSBDataObject dataObject)
        {
            MsbDevice = dataObject.MsbDevice;
        }

        #endregion Methods
    }
}
