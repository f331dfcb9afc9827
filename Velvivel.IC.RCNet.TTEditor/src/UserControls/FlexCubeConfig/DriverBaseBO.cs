/*
 * A root business object is turned into XML and read back from XML through an XmlSerializer and
 * reader and writer settings built from a schema set. These settings are made once for each
 * runtime subclass and shared, under a lock, by all its instances. When saving, the serializer
 * object is stamped with the schema version and SI through reflection. When loading, schema
 * validation can be forced, with a fallback to the ordinary read. Clones are tracked through weak
 * references, and Dispose disposes the live clones first and then the held BusinessObject.
 */
namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeConfig
{
    using DriverBaseBO;
    using Method;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Reflection;
    using System.Resources;
    using System.Text;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;

    ///<summary>
    /// Base class for the business object root.
    /// Only the root object inherits this base class.
    /// The primitive classes similar DriverBaseBO have to inherit directly from BusinessObject.
    ///</summary>
    public abstract class DriverBaseBO<TBORoot> : IContainerBase where TBORoot : IBusinessObject
    {
        #region protected abstract

        /// <summary>
        /// Called from the constructor through InitializeXmlHandling, and only for the first
        /// instance of each runtime type. Overrides therefore run before the derived constructor
        /// body and must not rely on state that body sets.
        /// </summary>
        protected abstract List<ResourceManager> GetXmlSchemaResources();
        protected abstract string GetXmlSchemaString();
        protected abstract XmlSerializer CreateXMLSerializer();
        #endregion

        #region protected

        protected IBusinessObject BusinessObject { get; set; }

        #endregion

        #region XmlUtil

        protected interface IXmlTypeSettings
        {
            XmlReaderSettings ReaderSettings { get; }
            XmlSerializer Serializer { get; }
        }

        /// <summary>
        /// Bundles everything needed to read and write one document type. The schema version and SI
        /// are taken from the schema set once, when the instance is constructed.
        /// </summary>
        class XmlTypeSettings : IXmlTypeSettings
        {
            public XmlTypeSettings(XmlSchemaSet schema, XmlSerializer serializer, bool validateXML)
            {
                m_XmlSchema = schema;
                m_XmlSchemaVersion = XmlUtil.GetSchemaVersion(m_XmlSchema);
                m_xmlSchemaSi = XmlUtil.GetSchemaSi(m_XmlSchema);
                // With CloseOutput set, disposing the writer in Serialize also closes the stream
                // the caller passed in. No XML declaration is written.
                WriterSettings = new XmlWriterSettings { Encoding = Encoding.UTF8, CloseOutput = true, OmitXmlDeclaration = true };
                ReaderSettings = new XmlReaderSettings { ValidationType = validateXML ? ValidationType.Schema : ValidationType.None, Schemas = m_XmlSchema };
                Serializer = serializer;
            }

            /// <summary>
            /// Reuses the schema set and serializer but builds new reader settings, so changing the
            /// copy's ValidationType leaves the shared cached settings alone.
            /// </summary>
            internal XmlTypeSettings(XmlTypeSettings xmlTypeSettings)
                : this(xmlTypeSettings.m_XmlSchema, xmlTypeSettings.Serializer, xmlTypeSettings.ReaderSettings.ValidationType == ValidationType.Schema)
            {
            }

            private const string SchemaPropertyName = "schemaVersion";
            private const string SCHEMA_SI_PROPERTY_NAME = "schemaSI";
            private const string SCHEMA_SI_SPECIFIED_PROPERTY_NAME = "schemaSISpecified";
            private PropertyInfo m_SchemaVersionPropertyInfo;
            private PropertyInfo m_schemaSiPropertyInfo;
            private PropertyInfo m_schemaSiSpecifiedPropertyInfo;
            private bool m_SchemaVersionPropertyInfoInitialized;

            private readonly XmlSchemaSet m_XmlSchema;
            private readonly string m_XmlSchemaVersion;
            private readonly int m_xmlSchemaSi;

            /// <summary>
            /// Writes the schema version, the SI and its "Specified" flag onto the serializer
            /// object, where each property exists; a property that is missing is skipped.
            /// </summary>
            public void SetSchemaVersion(object data)
            {
                // The property lookups are done only once, on the first object passed in, and are
                // reused afterwards; later objects are expected to have the same type.
                if (!m_SchemaVersionPropertyInfoInitialized)
                {
                    m_SchemaVersionPropertyInfo = data.GetType().GetProperty(SchemaPropertyName);
                    m_schemaSiPropertyInfo = data.GetType().GetProperty(SCHEMA_SI_PROPERTY_NAME);
                    m_schemaSiSpecifiedPropertyInfo = data.GetType().GetProperty(SCHEMA_SI_SPECIFIED_PROPERTY_NAME);
                    m_SchemaVersionPropertyInfoInitialized = true;
                }

                if (m_SchemaVersionPropertyInfo != null)
                {
                    m_SchemaVersionPropertyInfo.SetValue(data, m_XmlSchemaVersion, null);
                }

                if (m_schemaSiPropertyInfo != null)
                {
                    m_schemaSiPropertyInfo.SetValue(data, m_xmlSchemaSi, null);

                    // The flag is set to true only when the SI value itself was written.
                    if (m_schemaSiSpecifiedPropertyInfo != null)
                    {
                        m_schemaSiSpecifiedPropertyInfo.SetValue(data, true, null);
                    }
                }
            }

            public XmlReaderSettings ReaderSettings { get; }

            public XmlWriterSettings WriterSettings { get; }

            public XmlSerializer Serializer { get; }
        }

        private XmlTypeSettings m_xmlTypeSettings;

        /// <summary>
        /// A static field of a generic class exists once for each TBORoot. Within it, the key is
        /// the runtime subclass, so two subclasses sharing the same TBORoot still get separate
        /// settings.
        /// </summary>
        private static readonly Dictionary<Type, XmlTypeSettings> m_xmlTypeDict = new Dictionary<Type, XmlTypeSettings>();

        private static readonly Object m_dictLock = new Object();

        private void InitializeXmlHandling()
        {
            lock (m_dictLock)
            {
                if (!m_xmlTypeDict.TryGetValue(GetType(), out m_xmlTypeSettings))
                {
                    // The first instance of a type decides its settings, including the
                    // ValidateSchema result; later instances reuse that cached object.
                    m_xmlTypeSettings = new XmlTypeSettings(GetXmlSchema(), CreateXMLSerializer(), ValidateSchema());
                    m_xmlTypeDict[GetType()] = m_xmlTypeSettings;
                }
            }
        }

        protected virtual XmlSchemaSet GetXmlSchema()
        {
            return XmlUtil.GetSchemaSet(GetXmlSchemaResources(), GetXmlSchemaString());
        }

        /// <summary>
        /// Validation is off by default, so the normal reads skip schema checks unless a subclass
        /// overrides this.
        /// </summary>
        protected virtual bool ValidateSchema()
        {
            return false;
        }

        /// <summary>
        /// Unlike the string overload, errors here are not caught and reach the caller. The reader
        /// is disposed after use, but the stream is left open.
        /// </summary>
        protected object InternalDeserialize(Stream stream)
        {
            using (XmlReader xmlReader = XmlReader.Create(stream, m_xmlTypeSettings.ReaderSettings))
            {
                return m_xmlTypeSettings.Serializer.Deserialize(xmlReader);
            }
        }

        protected object InternalDeserialize(string XML)
        {
            return InternalDeserialize(XML, m_xmlTypeSettings);
        }

        protected static object InternalDeserialize(string xml, IXmlTypeSettings xmlTypeSettings)
        {
            try
            {
                // Null or empty text, and any exception while parsing or validating, all end with
                // null, so callers cannot tell bad input apart from no input.
                if (string.IsNullOrEmpty(xml))
                {
                    return null;
                }
                using (StringReader stringReader = new StringReader(xml))
                {
                    using (XmlReader xmlReader = XmlReader.Create(stringReader, xmlTypeSettings.ReaderSettings))
                    {
                        return xmlTypeSettings.Serializer.Deserialize(xmlReader);
                    }
                }
            }
            catch (Exception)
            {

            }
            return null;
        }

        protected void Deserialize(TBORoot boRoot, Stream stream)
        {
            boRoot.FromSerializer(InternalDeserialize(stream));
        }

        protected void Deserialize(TBORoot boRoot, string XML)
        {
            // Empty text leaves boRoot untouched. Text that fails to parse still reaches
            // FromSerializer, as null.
            if (!string.IsNullOrEmpty(XML))
            {
                boRoot.FromSerializer(InternalDeserialize(XML));
            }
        }

        protected void TryDeserializeAndSchemaValidate(TBORoot boRoot, string xml, out bool isValid)
        {
            isValid = false;
            object data;

            try
            {
                // Works on a copy of the settings with Schema validation turned on, so that only
                // this call validates. isValid becomes true only when this strict read produces an
                // object.
                data = InternalDeserialize(xml, new XmlTypeSettings(m_xmlTypeSettings) { ReaderSettings = { ValidationType = ValidationType.Schema } });
            }
            catch (Exception)
            {
                data = null;
            }

            if (data != null)
            {
                isValid = true;
                boRoot.FromSerializer(data);
            }
            else // try old validation
            {
            // Falls back to the normal settings, which by default do not validate; isValid stays
            // false even if this read succeeds.
            Deserialize(boRoot, xml);
            }
        }

        protected void Serialize(TBORoot boRoot, Stream stream)
        {
            object data = boRoot.ToSerializer();
            // The schema version and SI must be stamped after ToSerializer builds the object and
            // before it is written.
            m_xmlTypeSettings.SetSchemaVersion(data);

            using (XmlWriter xmlWriter = XmlWriter.Create(stream, m_xmlTypeSettings.WriterSettings))
            {
                m_xmlTypeSettings.Serializer.Serialize(xmlWriter, data);
            }
        }

        /// <summary>
        /// Produces the same output as the stream overload, but returns it as a string instead of
        /// writing it to a stream.
        /// </summary>
        protected string Serialize(TBORoot boRoot)
        {
            object data = boRoot.ToSerializer();
            m_xmlTypeSettings.SetSchemaVersion(data);

            using (StringWriter stringWriter = new StringWriter())
            {
                using (XmlWriter xmlWriter = XmlWriter.Create(stringWriter, m_xmlTypeSettings.WriterSettings))
                {
                    m_xmlTypeSettings.Serializer.Serialize(xmlWriter, data);
                    return stringWriter.ToString();
                }
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Sets up the shared XML settings that every Serialize and Deserialize method reads
        /// through m_xmlTypeSettings.
        /// </summary>
        protected DriverBaseBO()
        {
            InitializeXmlHandling();
        }

        #endregion

        #region Underlying Dispose pattern

        /// <summary>
        /// A list of WeakReferences of clones (IBusinessObject items) of this object. 
        /// This list contains all clones which has not been disposed yet.
        /// </summary>
        private List<WeakReference> WeakReferenceListOfClones { get; } = new List<WeakReference>();

        private bool m_disposed;

        /// <summary>
        /// The m_disposed flag makes repeated Dispose calls do nothing. OnDisposing runs only on
        /// the disposing path.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (m_disposed)
            {
                return;
            }
            if (disposing)
            {
                OnDisposing();
            }
            m_disposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The clones are disposed first, then the held BusinessObject, which is then set to null
        /// so it cannot be disposed a second time.
        /// </summary>
        protected virtual void OnDisposing()
        {
            DisposeAllClones();

            if (this.BusinessObject == null)
            {
                return;
            }

            BusinessObject.Dispose();
            BusinessObject = null;
        }

        /// <summary>
        /// An object should call this method within the OnCloneCreated, if it overrides OnCloneCreated
        /// and knows that a clone is created.
        /// Object with derived class, which contains references, has to call this method even if they
        /// don't override OnCloneCreated, as the resources on the referred objects are allocated in the same manner.
        /// </summary>
        /// <param name="clone">Object which is a clone of this object.</param>
        protected void RegisterClone(IBusinessObject clone)
        {
            // Entries whose clones have been collected are removed before each new one is added,
            // so the list grows only with live clones.
            RemovedNoLongerUsedClones();
            WeakReferenceListOfClones.Add(new WeakReference(clone));
        }

        private void RemovedNoLongerUsedClones()
        {
            // Walks backwards so that RemoveAt does not shift the indexes still to be visited.
            for (int i = WeakReferenceListOfClones.Count - 1; i >= 0; --i)
            {
                if (!WeakReferenceListOfClones[i].IsAlive)
                {
                    WeakReferenceListOfClones.RemoveAt(i);
                }
            }
        }
        private void DisposeAllClones()
        {
            for (int i = WeakReferenceListOfClones.Count - 1; i >= 0; --i)
            {
                // A live clone is disposed and its entry removed. If the target is null or not
                // IDisposable, an error is logged and the entry is left in the list.
                var disposable = WeakReferenceListOfClones[i].Target as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                    WeakReferenceListOfClones.RemoveAt(i);
                }
                else
                {
                    CustomLogger.AddErrorLog("Failed to dispose a clone", LoggingPriorities.Normal);
                }
            }
        }
        #endregion
    }
}
