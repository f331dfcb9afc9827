using System;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
    /// <summary>
    /// Basisklasse für Konfig-Bestandteile
    /// </summary>
    public abstract class ConfigPart : BusinessObjectWithUnits, IConfigPart
    {
        private readonly ConfigPart m_default;
        private readonly ConfigBaseType m_root;
        private readonly bool m_isInfrastructureData;




        /// <summary>
        /// Default für das Objekt
        /// </summary>
        [IncludeIntoReport(false)]
        [NoLimitCheck(true)]
        public ConfigPart Default
        {
            get
            {
                // Infrastructure parts are checked first, so they throw even when a default object
                // was passed to the constructor.
                if (ContainsInfrastructureData)
                {
                    throw new InvalidOperationException("Infrastructure has no default");
                }
                // Parts built with a null default, such as signal properties, throw here; callers
                // that may meet such parts should test ContainsDataWithoutDefault before reading
                // Default.
                if (m_default == null)
                {
                    throw new InvalidOperationException("This config has no default");
                }
                return m_default;
            }
        }


        /// <summary>
        /// Root-Objekt
        /// </summary>
        [IncludeIntoReport(false)]
        [NoLimitCheck(true)]
        public ConfigBaseType Root
        {
            get
            {
                // A null root means this object is the root itself; the cast throws if a part
                // without a root is not a ConfigBaseType.
                return m_root ?? (ConfigBaseType)this;
            }
        }



        /// <summary>
        /// Objekt enthält Infrastrukturdaten
        /// </summary>
        [IncludeIntoReport(false)]
        [NoLimitCheck(true)]
        protected bool ContainsInfrastructureData
        {
            get
            {
                return m_isInfrastructureData;
            }
        }




        /// <summary>
        /// Objekt hat keinen Default
        /// </summary>
        [IncludeIntoReport(false)]
        [NoLimitCheck(true)]
        protected bool ContainsDataWithoutDefault
        {
            get
            {
                // True whenever the constructor received a null default, regardless of the
                // infrastructure flag.
                return m_default == null;
            }
        }



        /// <summary>
        /// Implementation of the interface function <see cref="IConfigPart.Default"/>
        /// </summary>
        IConfigPart IConfigPart.Default
        {
            get
            {
                return Default;
            }
        }


        /// <summary>
        /// Implementation of the interface function <see cref="IConfigPart.Root"/>
        /// </summary>
        IConfiguration IConfigPart.Root
        {
            get
            {
                return Root;
            }
        }


        /// <summary>
        /// Implementation of the interface function <see cref="IBusinessObjectWithDefault.Default"/>
        /// </summary>
        DriverBaseBO.IBusinessObject IBusinessObjectWithDefault.Default
        {
            get
            {
                return Default;
            }
        }



        /// <summary>
        /// Create business object
        /// </summary>
        /// <param name="isInfrastructure"></param>
        /// <param name="root">Needed by the propertygrid for the list property units</param>
        /// <param name="defaultData"></param>
        protected ConfigPart(bool isInfrastructure, ConfigBaseType root, ConfigPart defaultData)
        {
            // All three values are fixed at construction and never change afterwards, so Default
            // and Root stay stable for the object's lifetime.
            m_isInfrastructureData = isInfrastructure;
            m_default = defaultData;
            m_root = root;
        }



        /// <summary>
        /// Wird von den abgeleiteten Objekten zur Initialisierung verwendet, wird nur
        /// via Initialize() aufgerufen
        /// </summary>
        protected virtual void OnInitialize()
        {
        }


        /// <summary>
        /// Wird von den abgeleiteten Objekten zur Initialisierung verwendet,
        /// initialisiert auch alle verschachtelten Konfig-Bestandteile
        /// </summary>
        protected void Initialize()
        {
            // The object initializes itself before its nested parts, so a nested part's
            // OnInitialize may rely on the parent already being set up.
            OnInitialize();

            // Only nested objects that are ConfigPart are recursed into; other business objects in
            // NestedObjects are skipped.
            foreach (Velvivel.IC.RCNet.TTEditor.DriverBaseBO.IBusinessObject nestedObject in NestedObjects)
            {
                ConfigPart configPart = nestedObject as ConfigPart;
                if (configPart != null)
                {
                    configPart.Initialize();
                }
            }
        }



        /// <summary>
        /// Gibt die Konfiguration zurück
        /// </summary>
        /// <returns>Gibt die oberste Konfigurationsklasse zurück</returns>
        protected override IConfiguration GetConfiguration()
        {
            // Unit lookups are always resolved against the top-level configuration, not against
            // this part.
            return Root;
        }


        /// <summary>
        /// Wird ausgelöst, wenn sich die Root-Capabilities verändert haben.
        /// </summary>
        protected virtual void OnCapabilityChange()
        {        
        }


        /// <summary>
        /// Methode für den Ableitungsbaukasten, somit können Objekte, in denen die Root-Capabilities verändert
        /// werden einen Notify auslösen ohne deren Capabilities zu kennen.
        /// </summary>
        protected void NotifyCapabilityChange()
        {
            // The notification runs depth-first, parent before children, and reaches every
            // ConfigPart in the nested tree.
            OnCapabilityChange();

            foreach (Velvivel.IC.RCNet.TTEditor.DriverBaseBO.IBusinessObject nested in NestedObjects)
            {
                if (nested is ConfigPart)
                {
                    ((ConfigPart)nested).NotifyCapabilityChange();
                }
            }
        }
    }
}
