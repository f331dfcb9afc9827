/*
 * Holds one MSB device setting for a method. The static constructor adds this type's public
 * instance properties to the shared PropertyInfos lookup. The constructor gives MsbDevice a new
 * instance, GetDefaultModule replaces it with the declared default, and CopyFrom takes the other
 * object's device.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Reflection;
using Velvivel.IC.Method;
using Velvivel.IC.RCNet.Attributes;
using Velvivel.IC.RCNet.Helper;

namespace Velvivel.IC.RCNet.Virgo.Method
{
    [Description("MSB")]
    [XmlRoot("MSBDataObject")]
    [XmlType("MSBDataObject")]
    public class MSBDataObject : BaseDataObject
    {
        #region Constructors and Destructors

        static MSBDataObject()
        {
            if (PropertyInfos == null)
            {
                PropertyInfos = new Dictionary<string, PropertyInfo>();
            }
            foreach (var pi in typeof(MSBDataObject).GetPublicInstProperties())
            {
                PropertyInfos.Add(pi.Name, pi);
            }
        }

        /// <summary>
        /// Ensures MsbDevice is not null right after construction.
        /// </summary>
        public MSBDataObject()
        {
            this.MsbDevice = new InstrumentMsbDevice();
        }
        #endregion Constructors and Destructors 
        #region Public Properties
        
        [Name("Attribute_Name_Method_MsbDevice")]
        public InstrumentMsbDevice MsbDevice { get; set; }

        #endregion
        #region Public Methods
        /// <summary>
        /// The object initializer runs after the constructor, so the looked-up default replaces the
        /// device the constructor created.
        /// </summary>
        public static MSBDataObject GetDefaultModule()
        {
            return new MSBDataObject()
            {       
                MsbDevice = BaseDataObject.GetDefault<InstrumentMsbDevice>("MsbDevice")
            };
        }

        /// <summary>
        /// Only MsbDevice is assigned. A null argument throws NullReferenceException.
        /// </summary>
        public void CopyFrom(MSBDataObject dataObject)
        {
            this.MsbDevice = dataObject.MsbDevice;
        }
        #endregion Public Methods
    }

}
