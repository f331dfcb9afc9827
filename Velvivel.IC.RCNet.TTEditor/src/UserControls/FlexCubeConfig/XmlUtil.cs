/*
 * Builds XML schema sets whose includes are looked up in ResourceManager strings, reads version
 * numbers from schema sets and XML documents, compares dotted version strings and applies an XSLT
 * held as a string. XmlResourceIncludeResolver turns an include's file name into a resource key.
 * GetSchemaSet attaches it to the XmlSchemaSet it builds, so included schemas come from the given
 * managers instead of the file system. The version helpers treat the first three dotted parts as
 * the version and a fourth part as a separate number.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Resources;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using System.Xml.XPath;
using System.Xml.Xsl;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeConfig
{
    public class XmlResourceIncludeResolver : XmlResolver
    {
        public override System.Net.ICredentials Credentials
        {
            set { throw new System.NotImplementedException(); }
        }

        private List<ResourceManager> m_ResourceManagers;

        public XmlResourceIncludeResolver(List<ResourceManager> resourceManagers)
        {
            m_ResourceManagers = resourceManagers;
        }

        public XmlResourceIncludeResolver(ResourceManager resourceManager)
        {
            m_ResourceManagers = new List<ResourceManager>();
            m_ResourceManagers.Add(resourceManager);
        }

        public override object GetEntity(Uri absoluteUri, string role, Type ofObjectToReturn)
        {
            string resourceName = Path.GetFileName(absoluteUri.AbsolutePath)
                                      .Replace('.', '_')
                                      .ToUpperInvariant();
            // Managers are tried in list order, and the first non-empty string wins; null is
            // returned when none has the key.
            foreach (ResourceManager resourceManager in m_ResourceManagers)
            {
                string content = resourceManager.GetString(resourceName);
                if (!string.IsNullOrEmpty(content))
                {
                    return new StringReader(content);
                }
            }
            return null;
        }
    }

    public static class XmlUtil
    {
        public static string GetSchemaVersion(XmlSchemaSet schemaSet)
        {
            // Only the first schema of the set is read, since every branch inside the loop
            // returns; an empty set gives "0.0.0".
            foreach (XmlSchema schema in schemaSet.Schemas())
            {
                if (schema.Version == null)
                {
                    return schema.Version;
                }
                string[] splittedVersion = schema.Version.Split('.');
                if (splittedVersion.Length > 3)
                {
                    return String.Format("{0}.{1}.{2}", splittedVersion[0], splittedVersion[1], splittedVersion[2]);
                }
                return schema.Version;
            }
            return "0.0.0";
        }        

        public static int GetSchemaSi(XmlSchemaSet schemaSet)
        {
            foreach (XmlSchema schema in schemaSet.Schemas())
            {
                if (schema.Version == null)
                {
                    return 0;
                }
                string[] splittedVersion = schema.Version.Split('.');
                if (splittedVersion.Length > 3)
                {
                    return Convert.ToInt32(splittedVersion[3]);
                }
                return 0;
            }
            return 0;
        }

        public static void Transform(string sourceXml, string xsl, out string transformedXml)
        {
            StringReader xsltStream = null;
            StringReader xmlStream = null;
            XmlReader xsltReader = null;
            XmlReader xmlReader = null;

            // transformedXml is assigned only on success; a load or transform exception reaches
            // the caller after the finally block closes the readers and then the StringReaders
            // beneath them.
            try
            {
                xsltStream = new StringReader(xsl);
                xmlStream = new StringReader(sourceXml);
                xsltReader = XmlReader.Create(xsltStream);
                xmlReader = XmlReader.Create(xmlStream);                

                XslCompiledTransform transform = new XslCompiledTransform();
                transform.Load(xsltReader);

                using (StringWriter writer = new StringWriter())
                {
                    // The null argument list means stylesheet parameters keep their defaults.
                    transform.Transform(xmlReader, null, writer);
                    transformedXml = writer.ToString();
                }
            }
            finally
            {
                if (xsltReader != null)
                {
                    xsltReader.Close();
                }
                if (xmlReader != null)
                {
                    xmlReader.Close();
                }
                if (xsltStream != null)
                {
                    xsltStream.Dispose();
                }
                if (xmlStream != null)
                {
                    xmlStream.Dispose();
                }
            }
        }

        private static XmlReader CreateSafeReader(TextReader textReader)
        {
            XmlReaderSettings settings = new XmlReaderSettings();
            // DTDs are parsed, but with no resolver, external entities and DTD files are not
            // fetched.
            settings.DtdProcessing = DtdProcessing.Parse;
            settings.XmlResolver = null;
            return XmlReader.Create(textReader, settings);
        }

        public static string GetXmlSchemaVersion(string xml)
        {
            using (StringReader stringreader = new StringReader(xml))
            {
                XPathDocument xpathDoc = new XPathDocument(CreateSafeReader(stringreader));
                XPathNavigator xpathNav = xpathDoc.CreateNavigator();
                // From the document node this lands on the root element unless a comment or
                // processing instruction comes first. A missing or empty schemaVersion attribute
                // there yields "0.0.0".
                xpathNav.MoveToFirstChild();
                string schemaVersion = xpathNav.GetAttribute("schemaVersion", "");
                return string.IsNullOrEmpty(schemaVersion) ? "0.0.0"
                                                           : schemaVersion;
            }
        }

        private static int GetXmlSchemaSi(string xml)
        {
            using (XmlReader reader = XmlReader.Create(new StringReader(xml)))
            {
                // IsStartElement skips the declaration, whitespace, comments and processing
                // instructions before testing for an element, so schemaSI is read from the root
                // element; if it is missing, the result is 0.
                if (reader.IsStartElement())
                {
                    string schemaSi = reader.GetAttribute("schemaSI");
                    if (!string.IsNullOrEmpty(schemaSi))
                    {
                        return Convert.ToInt32(schemaSi);
                    }
                }
            }
            return 0;
        }

        public static bool ValidateXml(string xml, XmlSchemaSet schemaSet)
        {
            return true;
        }

        /// <summary>
        /// Returns a negative, zero or positive value, comparing numerically at the first differing
        /// dotted part. For example, "1.2" vs "1.10" compares 2 with 10 and gives -1, while "1.2.3"
        /// vs "1.2" gives 1 because the second version runs out of parts.
        /// </summary>
        public static int CompareSchemaVersion(string schemaVersion1, string schemaVersion2)
        {
            if (schemaVersion1 == schemaVersion2)
                return 0;

            string[] schemaVersion1Splitted = schemaVersion1.Split('.');
            string[] schemaVersion2Splitted = schemaVersion2.Split('.');

            for (int i = 0; i < schemaVersion1Splitted.Length; i++)
            {
                if (i >= schemaVersion2Splitted.Length)
                    return 1;
                if (schemaVersion1Splitted[i] != schemaVersion2Splitted[i])
                {
                    return Convert.ToInt32(schemaVersion1Splitted[i]).CompareTo(Convert.ToInt32(schemaVersion2Splitted[i]));
                }
            }
            // Reached when version 1 is a proper prefix of version 2; for example, "1.2" vs
            // "1.2.0" counts as older.
            return -1;
        }

        public static XmlSchemaSet GetSchemaSet(List<ResourceManager> resources, string xmlSchema)
        {
            XmlSchemaSet schemaSet = new XmlSchemaSet();
            schemaSet.XmlResolver = new XmlResourceIncludeResolver(resources);
            // With a null handler, XmlSchema.Read throws on schema read errors.
            schemaSet.Add(XmlSchema.Read(new StringReader(xmlSchema), null));
            return schemaSet;
        }

        public static XmlSchemaSet GetSchemaSet(ResourceManager resource, string xmlSchema)
        {
            XmlSchemaSet schemaSet = new XmlSchemaSet();
            schemaSet.XmlResolver = new XmlResourceIncludeResolver(resource);
            schemaSet.Add(XmlSchema.Read(new StringReader(xmlSchema), null));
            // Compiling here resolves includes through the resource resolver, so include and
            // schema errors surface in this call as exceptions.
            schemaSet.Compile();
            return schemaSet;
        }

        public static void GetXsdNameFromXml(string xml, out string xsdName, out bool xsdNameFound)
        {
            using (StringReader stringreader = new StringReader(xml))
            {
                XPathDocument xpathDoc = new XPathDocument(CreateSafeReader(stringreader));
                XPathNavigator xpathNav = xpathDoc.CreateNavigator();
                xpathNav.MoveToFirstChild();
                // GetAttribute returns the empty string when the attribute is absent, so
                // xsdNameFound is false for a missing or empty xsdName.
                xsdName = xpathNav.GetAttribute("xsdName", "");
                xsdNameFound = !string.IsNullOrEmpty(xsdName);
            }
        }
    }
}
