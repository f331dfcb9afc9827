/*
 * Holds two pretreatment settings, each declaring a display name key, a default, a limit range and
 * a formatting value through attributes. A static table from property name to PropertyInfo lets
 * GetDefault read a property's declared default, which GetDefaultPretreat uses to build a fresh
 * object. Instances convert to and from XML strings. CopyFrom copies both values and also backs
 * the copy constructor.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;
using Velvivel.IC.RCNet.Attributes;
using Velvivel.IC.RCNet.Helper;

namespace Velvivel.IC.RCNet
{
    public class PretreatDataObject
    {
        /// <summary>
        /// Filled once by the static constructor and keyed by exact, case-sensitive property name.
        /// </summary>
        private static readonly Dictionary<string, PropertyInfo> propertyInfos; 

        static PretreatDataObject()
        {
            propertyInfos = new Dictionary<string, PropertyInfo>();

            foreach (PropertyInfo propertyInfo in typeof(PretreatDataObject).GetPublicInstProperties())
            {
                propertyInfos.Add(propertyInfo.Name,propertyInfo);
            }
        }

        public PretreatDataObject()
        {
            
        }

        public PretreatDataObject(PretreatDataObject pretreatDataObject)
        {
            CopyFrom(pretreatDataObject);
        }

        /// <summary>
        /// 稀釋倍數
        /// </summary>
        [Name("Attribute_Name_Pretreat_DiluationAmount")]
        [DefaultValue(1)]
        [Limit(1, 10)]
        [Formatting(1)]
        public int DiluationAmount
        { get; set; }

        /// <summary>
        /// 稀釋液
        /// </summary>
        [Name("Attribute_Name_Pretreat_Solvent")]
        [DefaultValue(1)]
        [Limit(1,10)]
        [Formatting(1)]
        public int Solvent
        { get; set; }

        /// <summary>
        /// Example: GetDefault&lt;int&gt;("DiluationAmount") finds the DefaultValue(1) attribute
        /// and returns 1. A name missing from propertyInfos, or a property without that attribute,
        /// returns default(T), here 0.
        /// </summary>
        public static T GetDefault<T>(string propertyName)
        {
            T result = default(T);
            PropertyInfo propertyInfo;
            DefaultValueAttribute defaultAttribute;
            if (propertyInfos.TryGetValue(propertyName, out propertyInfo) &&
                AttributeHelper.GetCustomAttribute<PropertyInfo, DefaultValueAttribute>(propertyInfo, out defaultAttribute))
            {
                result = (T)defaultAttribute.Default;
            }

            return result;
        }

        /// <summary>
        /// Every property set here needs a DefaultValue attribute, otherwise it silently gets
        /// default(T). A newly added property must be added both here and in CopyFrom.
        /// </summary>
        public static PretreatDataObject GetDefaultPretreat()
        {
            var result = new PretreatDataObject
            {
                DiluationAmount = GetDefault<int>("DiluationAmount"),
                Solvent = GetDefault<int>("Solvent")
            };
            return result;
        }


        /// <summary>
        /// Writes the object as one unindented line of XML and returns true. Serialization
        /// exceptions are not caught and propagate to the caller.
        /// </summary>
        public static bool GetXMLData(PretreatDataObject statusObj, out string xmlSettings)
        {
            XmlSerializer mySerializer = new XmlSerializer(typeof(PretreatDataObject));

            XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
            ns.Add("d", "RCNetSampleLCCommon:PretreatDataObject");
            ns.Add("x", "RCNetSampleLCCommon:PretreatDataObjectXML");

            StringWriter stringWriter = new StringWriter();
            XmlTextWriter xmlWriter = new XmlTextWriter(stringWriter);
            xmlWriter.Formatting = System.Xml.Formatting.None;
            mySerializer.Serialize(xmlWriter, statusObj);
            xmlSettings = stringWriter.ToString();
            xmlWriter.Close();
            stringWriter.Close();

            return true;
        }

        public static  bool SetXMLData(ref PretreatDataObject statusObj, string xmlSettings)
        {
            try
            {
                XmlSerializer mySerializer = new XmlSerializer(typeof(PretreatDataObject));

                StringReader stringReader = new StringReader(xmlSettings);

                // On any exception, including malformed XML or a null string, false is returned
                // and the caller's statusObj is left as it was.
                statusObj = (PretreatDataObject)mySerializer.Deserialize(stringReader);
                stringReader.Close();
            }
            catch (System.Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Throws NullReferenceException for a null argument. Each new property needs its own line
        /// here, since the copy constructor relies on this method too.
        /// </summary>
        public void CopyFrom(PretreatDataObject pretreatDataObject)
        {
            DiluationAmount = pretreatDataObject.DiluationAmount;
            Solvent = pretreatDataObject.Solvent;
        }

    }
}
