/*
 * Holds one recorded edit: the identifiers before and after, the operation, the old and new
 * objects, units, format strings and row indexes, plus a display text. Only Operation and
 * AuditTrailText are public properties without XmlIgnore, so XML serialization of an entry writes
 * just those two, while the rest lives only in memory. Fields start empty, with row indexes at -1.
 * The constructors fill everything except the text, which must be set through AuditTrailText
 * afterwards.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeConfig
{
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    public class AuditTrailEntryType : IAuditTrailEntry
    {
        private string m_ID = String.Empty;
        private string m_oldID = String.Empty;
        private OperationEnum m_operation;
        private object m_OldObject;
        private object m_NewObject;
        private string m_OldUnit = String.Empty;
        private string m_NewUnit = String.Empty;
        private string m_OldFormatstring = String.Empty;
        private string m_NewFormatstring = String.Empty;
        /// <summary>
        /// A value of -1 marks a row index that was never given; the constructors overwrite it with
        /// whatever the caller passes.
        /// </summary>
        private int m_OldRowIndex = -1;
        private int m_NewRowIndex = -1;
        private string m_AuditTrailText = String.Empty;


        /// <summary>
        /// Each setter writes only when the value differs; since the check has no other effect, the
        /// outcome matches a plain assignment.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public String ID
        {
            get
            {
                return this.m_ID;
            }
            set
            {
                if (value != this.m_ID)
                {
                    this.m_ID = value;
                }
            }
        }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public String OldID
        {
            get
            {
                return this.m_oldID;
            }
            set
            {
                if (value != this.m_oldID)
                {
                    this.m_oldID = value;
                }
            }
        }

        /// <summary>
        /// XmlSerializer does not ignore this property, so it writes it as the enum member's name;
        /// a default-built entry holds the enum's zero value.
        /// </summary>
        public OperationEnum Operation
        {
            get
            {
                return this.m_operation;
            }
            set
            {
                if (value != this.m_operation)
                {
                    this.m_operation = value;
                }
            }
        }

        /// <summary>
        /// The != here compares object references, so an equal but distinct object still replaces
        /// the stored one.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public object OldObject
        {
            get
            {
                return this.m_OldObject;
            }
            set
            {
                if (value != this.m_OldObject)
                {
                    this.m_OldObject = value;
                }
            }
        }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public object NewObject
        {
            get
            {
                return this.m_NewObject;
            }
            set
            {
                if (value != this.m_NewObject)
                {
                    this.m_NewObject = value;
                }
            }
        }
        /// <summary>
        /// Units and format strings are ignored in XML as well, so a deserialized entry carries
        /// empty strings for them.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public String OldUnit
        {
            get
            {
                return this.m_OldUnit;
            }
            set
            {
                if (value != this.m_OldUnit)
                {
                    this.m_OldUnit = value;
                }
            }
        }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public String NewUnit
        {
            get
            {
                return this.m_NewUnit;
            }
            set
            {
                if (value != this.m_NewUnit)
                {
                    this.m_NewUnit = value;
                }
            }
        }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public String OldFormatString
        {
            get
            {
                return this.m_OldFormatstring;
            }
            set
            {
                if (value != this.m_OldFormatstring)
                {
                    this.m_OldFormatstring = value;
                }
            }
        }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public String NewFormatString
        {
            get
            {
                return this.m_NewFormatstring;
            }
            set
            {
                if (value != this.m_NewFormatstring)
                {
                    this.m_NewFormatstring = value;
                }
            }
        }
        /// <summary>
        /// This property is ignored in XML, so a deserialized entry keeps the -1 default for both
        /// row indexes.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public int OldRowIndex
        {
            get
            {
                return this.m_OldRowIndex;
            }
            set
            {
                if (value != this.m_OldRowIndex)
                {
                    this.m_OldRowIndex = value;
                }
            }
        }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public int NewRowIndex
        {
            get
            {
                return this.m_NewRowIndex;
            }
            set
            {
                if (value != this.m_NewRowIndex)
                {
                    this.m_NewRowIndex = value;
                }
            }
        }

        /// <summary>
        /// This is the only text used by the plain-text output of AuditTrail.Format, and one of the
        /// two properties written to XML.
        /// </summary>
        public string AuditTrailText
        {
            get
            {
                return this.m_AuditTrailText;
            }
            set
            {
                if (value != this.m_AuditTrailText)
                {
                    this.m_AuditTrailText = value;
                }
            }
        }

        /// <summary>
        /// XmlSerializer needs a public parameterless constructor to rebuild entries; this one
        /// leaves every field at its default.
        /// </summary>
        public AuditTrailEntryType()
        {
        }
        /// <summary>
        /// Shorthand for entries whose identifier did not change: id is passed as both the new and
        /// the old ID.
        /// </summary>
        public AuditTrailEntryType(string id, OperationEnum operation, object oldobject, object newobject,
               string oldUnit, string newUnit, string oldFormatstring, string newFormatstring,
               int oldrowindex, int newrowindex)
            :
            this(id, id, operation, oldobject, newobject, oldUnit, newUnit, oldFormatstring, newFormatstring, oldrowindex, newrowindex)
        {
        }
        /// <summary>
        /// Assigns the arguments straight to the fields, bypassing the setters; null strings are
        /// stored as given and replace the empty defaults.
        /// </summary>
        public AuditTrailEntryType(string id, string oldId, OperationEnum operation, object oldobject, object newobject,
               string oldUnit, string newUnit, string oldFormatstring, string newFormatstring,
               int oldrowindex, int newrowindex)
        {
            this.m_ID = id;
            this.m_oldID = oldId;
            this.m_operation = operation;
            this.m_OldObject = oldobject;
            this.m_NewObject = newobject;
            this.m_OldRowIndex = oldrowindex;
            this.m_NewRowIndex = newrowindex;
            this.m_NewUnit = newUnit;
            this.m_OldUnit = oldUnit;
            this.m_NewFormatstring = newFormatstring;
            this.m_OldFormatstring = oldFormatstring;
        }
    }
}
