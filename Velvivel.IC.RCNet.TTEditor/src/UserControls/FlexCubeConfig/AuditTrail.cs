/*
 * Wraps a caller-owned list of audit entries behind IAuditTrail and renders it as XML or as plain
 * text. The list is held by reference, so later changes to it show up in IsEmpty, Entries and
 * Format. Format serializes the whole list for the XML value and joins the entry texts with CRLF
 * for any other value.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Collections.Generic;
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeConfig
{

    public class AuditTrail : IAuditTrail
    {
        readonly List<AuditTrailEntryType> m_entries = null;

        bool IAuditTrail.IsEmpty
        {
            get
            {
                return this.m_entries.Count < 1;
            }
        }
        /// <summary>
        /// This is a lazy iterator, so changing the list while a caller is enumerating makes the
        /// List enumerator throw.
        /// </summary>
        IEnumerable<IAuditTrailEntry> IAuditTrail.Entries
        {
            get
            {
                foreach (var entry in this.m_entries)
                {
                    yield return entry;
                }
            }
        }

        public AuditTrail(List<AuditTrailEntryType> entries)
	    {
		    this.m_entries = entries;
	    }

        string IAuditTrail.Format(AuditTrailFormat format)
        {
            string result = string.Empty;
            if (format == AuditTrailFormat.XML)
            {
                System.Xml.Serialization.XmlSerializer ser = new System.Xml.Serialization.XmlSerializer(typeof(List<AuditTrailEntryType>));
                System.Xml.XmlWriterSettings ws = new System.Xml.XmlWriterSettings();
                ws.Encoding = System.Text.Encoding.UTF8;
                ws.CloseOutput = true;
                ws.OmitXmlDeclaration = true;
                System.IO.StringWriter output = new System.IO.StringWriter();
                System.Xml.XmlWriter xmlOut = System.Xml.XmlWriter.Create(output, ws);
                // Only Operation and AuditTrailText reach the XML, because the other entry
                // properties carry XmlIgnore.
                ser.Serialize(xmlOut, m_entries);

                result = output.ToString();
                xmlOut.Close();
            }
            else
            {
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < this.m_entries.Count; i++)
                {   
                    sb.Append(this.m_entries[i].AuditTrailText);
                    // The separator goes only between entries: texts "a" and "b" give "a\r\nb",
                    // one entry gives its text alone, and an empty list gives an empty string.
                    if (i < this.m_entries.Count - 1)
                        sb.Append("\r\n");
                }
                result = sb.ToString();
            }
            return result;
        }
    }
}
