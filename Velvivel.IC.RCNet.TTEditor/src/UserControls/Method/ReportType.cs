using System;
using System.Collections;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Xml;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("TallalorCodeGen", "1.0.5847.25581")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class SerializerReportType: ReportingEngine.SerializerSectionType
    {
        private string moduleDisplayNameField;

        private string moduleTypeField;

        private string schemaVersionField;

        private int schemaSIField;

        private bool schemaSIFieldSpecified;

        public string ModuleDisplayName
        {
            get
            {
                return this.moduleDisplayNameField;
            }
            set
            {
                this.moduleDisplayNameField = value;
            }
        }

        public string ModuleType
        {
            get
            {
                return this.moduleTypeField;
            }
            set
            {
                this.moduleTypeField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string schemaVersion
        {
            get
            {
                return this.schemaVersionField;
            }
            set
            {
                this.schemaVersionField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int schemaSI
        {
            get
            {
                return this.schemaSIField;
            }
            set
            {
                this.schemaSIField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool schemaSISpecified
        {
            get
            {
                return this.schemaSIFieldSpecified;
            }
            set
            {
                this.schemaSIFieldSpecified = value;
            }
        }

        public SerializerReportType() {
            this.schemaVersionField = "1.0.0.0";
        }       
    }

    public static class ReportSerializer 
        {
            public static XmlSerializer Create()
            {
                return new Content.ReportTypeSerializer();
            }

            private static class Content  
            {
                public class XmlSerializationWriterReportType : System.Xml.Serialization.XmlSerializationWriter 
                {
                    public void Write7_ReportType(object o) 
                    {
                        WriteStartDocument();
                        if (o == null) {
                            WriteEmptyTag(@"ReportType", @"");
                            return;
                        }
                        TopLevelElement();
                        Write6_ReportType(@"ReportType", @"", ((global::Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerReportType)o), false, false);
                    }
    
                    private void Write6_ReportType(string n, string ns, global::Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerReportType o, bool isNullable, bool needType) 
                    {
                        if ((object)o == null) {
                            if (isNullable) WriteNullTagLiteral(n, ns);
                            return;
                        }
                        if (!needType) {
                            System.Type t = o.GetType();
                            if (!(t == typeof(global::Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerReportType))) {
                                throw CreateUnknownTypeException(o);
                            } 
                        }
    
                        WriteStartElement(n, ns, o, false, null);
                        if (needType) WriteXsiType(null, @"");
                        WriteAttribute(@"schemaVersion", @"", ((string)o.@schemaVersion));
                        if (((bool)o.@schemaSISpecified)) {
                            WriteAttribute(@"schemaSI", @"", System.Xml.XmlConvert.ToString((int)o.@schemaSI));
                        }
                        WriteElementString(@"Name", @"", ((string)o.@Name));
                        WriteElementString(@"ID", @"", ((string)o.@ID));
                        System.Collections.Generic.List<ReportingEngine.SerializerSectionType> a1 = o.@Section;
                        if (a1 != null) {
                            for (int ia1 = 0; ia1 < ((System.Collections.ICollection)a1).Count; ia1++) {
                                Write5_SectionType(@"Section", @"", ((ReportingEngine.SerializerSectionType)a1[ia1]), false, false);
                            }
                        }
                        System.Collections.Generic.List<ReportingEngine.SerializerParameterType> a2 = o.@Parameter;
                        if (a2 != null) {
                            for (int ia2 = 0; ia2 < ((System.Collections.ICollection)a2).Count; ia2++) {
                                Write2_ParameterType(@"Parameter", @"", ((ReportingEngine.SerializerParameterType)a2[ia2]), false, false);
                            }
                        }
                        System.Collections.Generic.List<ReportingEngine.SerializerTableType> a3 = o.@Table;
                        if (a3 != null) {
                            for (int ia3 = 0; ia3 < ((System.Collections.ICollection)a3).Count; ia3++) {
                                Write4_TableType(@"Table", @"", ((ReportingEngine.SerializerTableType)a3[ia3]), false, false);
                            }
                        }
                        WriteElementString(@"ModuleDisplayName", @"", ((string)o.@ModuleDisplayName));
                        WriteElementString(@"ModuleType", @"", ((string)o.@ModuleType));
                        WriteEndElement(o);
                    }
    
                    private void Write4_TableType(string n, string ns, ReportingEngine.SerializerTableType o, bool isNullable, bool needType) 
                    {
                        if ((object)o == null) {
                            if (isNullable) WriteNullTagLiteral(n, ns);
                            return;
                        }
                        if (!needType) {
                            System.Type t = o.GetType();
                            if (!(t == typeof(ReportingEngine.SerializerTableType))) {
                                throw CreateUnknownTypeException(o);
                            } 
                        }
    
                        WriteStartElement(n, ns, o, false, null);
                        if (needType) WriteXsiType(@"TableType", @"");
                        WriteElementString(@"Name", @"", ((string)o.@Name));
                        WriteElementString(@"ID", @"", ((string)o.@ID));
                        System.Collections.Generic.List<ReportingEngine.SerializerRowType> a8 = o.@Row;
                        if (a8 != null) {
                            for (int ia8 = 0; ia8 < ((System.Collections.ICollection)a8).Count; ia8++) {
                                Write3_RowType(@"Row", @"", ((ReportingEngine.SerializerRowType)a8[ia8]), false, false);
                            }
                        }
                        WriteEndElement(o);
                    }
    
                    private void Write3_RowType(string n, string ns, ReportingEngine.SerializerRowType o, bool isNullable, bool needType) 
                    {
                        if ((object)o == null) {
                            if (isNullable) WriteNullTagLiteral(n, ns);
                            return;
                        }
                        if (!needType) {
                            System.Type t = o.GetType();
                            if (!(t == typeof(ReportingEngine.SerializerRowType))) {
                                throw CreateUnknownTypeException(o);
                            } 
                        }
    
                        WriteStartElement(n, ns, o, false, null);
                        if (needType) WriteXsiType(@"RowType", @"");
                        WriteElementStringRaw(@"RowIndex", @"", System.Xml.XmlConvert.ToString((int)o.@RowIndex));
                        System.Collections.Generic.List<ReportingEngine.SerializerParameterType> a10 = o.@Parameter;
                        if (a10 != null) {
                            for (int ia10 = 0; ia10 < ((System.Collections.ICollection)a10).Count; ia10++) {
                                Write2_ParameterType(@"Parameter", @"", ((ReportingEngine.SerializerParameterType)a10[ia10]), false, false);
                            }
                        }
                        WriteEndElement(o);
                    }
    
                    private void Write2_ParameterType(string n, string ns, ReportingEngine.SerializerParameterType o, bool isNullable, bool needType) 
                    {
                        if ((object)o == null) {
                            if (isNullable) WriteNullTagLiteral(n, ns);
                            return;
                        }
                        if (!needType) {
                            System.Type t = o.GetType();
                            if (!(t == typeof(ReportingEngine.ParameterType))) {
                                throw CreateUnknownTypeException(o);
                            } 
                        }
    
                        WriteStartElement(n, ns, o, false, null);
                        if (needType) WriteXsiType(@"ParameterType", @"");
                        WriteElementString(@"Name", @"", ((string)o.@Name));
                        WriteElementString(@"ID", @"", ((string)o.@ID));
                        WriteElementString(@"Unit", @"", ((string)o.@Unit));
                        WriteElementString(@"Value", @"", ((string)o.@Value));
                        WriteEndElement(o);
                    }
    
                    private void Write5_SectionType(string n, string ns, ReportingEngine.SerializerSectionType o, bool isNullable, bool needType) 
                    {
                        if ((object)o == null) {
                            if (isNullable) WriteNullTagLiteral(n, ns);
                            return;
                        }
                        if (!needType) {
                            System.Type t = o.GetType();
                            if (!(t == typeof(ReportingEngine.SectionType))) {
                                throw CreateUnknownTypeException(o);
                            } 
                        }
    
                        WriteStartElement(n, ns, o, false, null);
                        if (needType) WriteXsiType(@"SectionType", @"");
                        WriteElementString(@"Name", @"", ((string)o.@Name));
                        WriteElementString(@"ID", @"", ((string)o.@ID));
                        System.Collections.Generic.List<ReportingEngine.SerializerSectionType> a5 = o.@Section;
                        if (a5 != null) {
                            for (int ia5 = 0; ia5 < ((System.Collections.ICollection)a5).Count; ia5++) {
                                Write5_SectionType(@"Section", @"", ((ReportingEngine.SerializerSectionType)a5[ia5]), false, false);
                            }
                        }
                        System.Collections.Generic.List<ReportingEngine.SerializerParameterType> a6 = o.@Parameter;
                        if (a6 != null) {
                            for (int ia6 = 0; ia6 < ((System.Collections.ICollection)a6).Count; ia6++) {
                                Write2_ParameterType(@"Parameter", @"", ((ReportingEngine.SerializerParameterType)a6[ia6]), false, false);
                            }
                        }
                        System.Collections.Generic.List<ReportingEngine.SerializerTableType> a7 = o.@Table;
                        if (a7 != null) {
                            for (int ia7 = 0; ia7 < ((System.Collections.ICollection)a7).Count; ia7++) {
                                Write4_TableType(@"Table", @"", ((ReportingEngine.SerializerTableType)a7[ia7]), false, false);
                            }
                        }
                        WriteEndElement(o);
                    }
    
                    protected override void InitCallbacks() {
                    }
                }
    
                public class XmlSerializationReaderReportType : System.Xml.Serialization.XmlSerializationReader {
                    private string id18_Value;
                    private string id6_ID;
                    private string id8_Parameter;
                    private string id19_SectionType;
                    private string id11_ModuleType;
                    private string id15_RowIndex;
                    private string id3_schemaVersion;
                    private string id1_ReportType;
                    private string id10_ModuleDisplayName;
                    private string id7_Section;
                    private string id9_Table;
                    private string id12_TableType;
                    private string id17_Unit;
                    private string id2_Item;
                    private string id16_ParameterType;
                    private string id5_Name;
                    private string id13_Row;
                    private string id14_RowType;
                    private string id4_schemaSI;

                    public object Read7_ReportType() {
                        object o = null;
                        Reader.MoveToContent();
                        if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                            if (((object) Reader.LocalName == (object)id1_ReportType) && ((object) Reader.NamespaceURI == (object)id2_Item)) {
                                o = Read6_ReportType(false, true);
                            }
                            else {
                                throw CreateUnknownNodeException();
                            }
                        }
                        else {
                            UnknownNode(null, @":ReportType");
                        }
                        return (object)o;
                    }
    
                    private global::Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerReportType Read6_ReportType(bool isNullable, bool checkType) {
                        System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
                        bool isNull = false;
                        if (isNullable) isNull = ReadNull();
                        if (checkType) 
                        {
                        if (xsiType == null || ((object) ((System.Xml.XmlQualifiedName)xsiType).Name == id2_Item && (object) ((System.Xml.XmlQualifiedName)xsiType).Namespace == id2_Item))
                        {
                        }
                        else
                            throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
                        }

                        if (isNull) return null;
                        global::Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerReportType o = new global::Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerReportType();
                        if (o.@Section == null) {
                            o.@Section = new System.Collections.Generic.List<ReportingEngine.SerializerSectionType>();
                        }
                        System.Collections.Generic.List<ReportingEngine.SerializerSectionType> a_1_0 = o.@Section;
                        if (o.@Parameter == null) {
                            o.@Parameter = new System.Collections.Generic.List<ReportingEngine.SerializerParameterType>();
                        }
                        System.Collections.Generic.List<ReportingEngine.SerializerParameterType> a_2_0 = o.@Parameter;
                        if (o.@Table == null) {
                            o.@Table = new System.Collections.Generic.List<ReportingEngine.SerializerTableType>();
                        }
                        System.Collections.Generic.List<ReportingEngine.SerializerTableType> a_3_0 = o.@Table;
                        bool[] paramsRead = new bool[9];
                        while (Reader.MoveToNextAttribute()) {
                            if (!paramsRead[7] && ((object) Reader.LocalName == (object)id3_schemaVersion) && ((object) Reader.NamespaceURI == (object)id2_Item)) {
                                o.@schemaVersion = Reader.Value;
                                paramsRead[7] = true;
                            }
                            else if (!paramsRead[8] && ((object) Reader.LocalName == (object)id4_schemaSI) && ((object) Reader.NamespaceURI == (object)id2_Item)) {
                                {
                                    o.@schemaSI = System.Xml.XmlConvert.ToInt32(Reader.Value);
                                }
                                o.@schemaSISpecified = true;
                                paramsRead[8] = true;
                            }
                            else if (IsXmlnsAttribute(Reader.Name)) {
                            }
                            else {
                                UnknownNode((object)o, @":schemaVersion, :schemaSI");
                            }
                        }
                        Reader.MoveToElement();
                        if (Reader.IsEmptyElement) {
                            Reader.Skip();
                            return o;
                        }
                        Reader.ReadStartElement();
                        Reader.MoveToContent();
                        int whileIterations0 = 0;
                        int readerCount0 = ReaderCount;
                        while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                            if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                                if (!paramsRead[0] && ((object) Reader.LocalName == (object)id5_Name) && ((object) Reader.NamespaceURI == (object)id2_Item)) {
                                    o.@Name = Reader.ReadElementString();
                                    paramsRead[0] = true;
                                }
                                else if (!paramsRead[1] && ((object) Reader.LocalName == (object)id6_ID) && ((object) Reader.NamespaceURI == (object)id2_Item)) {
                                    o.@ID = Reader.ReadElementString();
                                    paramsRead[1] = true;
                                }
                                else if (((object) Reader.LocalName == (object)id7_Section) && ((object) Reader.NamespaceURI == (object)id2_Item)) {
                                    if ((object)(a_1_0) == null) Reader.Skip();
                                    else a_1_0.Add(Read5_SectionType(false, true));
                                }
                                else if (((object) Reader.LocalName == (object)id8_Parameter) && ((object) Reader.NamespaceURI == (object)id2_Item)) {
                                    if ((object)(a_2_0) == null) Reader.Skip();
                                    else a_2_0.Add(Read2_ParameterType(false, true));
                                }
                                else if (((object) Reader.LocalName == (object)id9_Table) && ((object) Reader.NamespaceURI == (object)id2_Item)) {
                                    if ((object)(a_3_0) == null) Reader.Skip();
                                    else a_3_0.Add(Read4_TableType(false, true));
                                }
                                else if (!paramsRead[5] && ((object) Reader.LocalName == (object)id10_ModuleDisplayName) && ((object) Reader.NamespaceURI == (object)id2_Item)) {
                                    o.@ModuleDisplayName = Reader.ReadElementString();
                                    paramsRead[5] = true;
                                }
                                else if (!paramsRead[6] && ((object) Reader.LocalName == (object)id11_ModuleType) && ((object) Reader.NamespaceURI == (object)id2_Item)) {
                                    o.@ModuleType = Reader.ReadElementString();
                                    paramsRead[6] = true;
                                }
                                else {
                                    UnknownNode((object)o, @":Name, :ID, :Section, :Parameter, :Table, :ModuleDisplayName, :ModuleType");
                                }
                            }
                            else {
                                UnknownNode((object)o, @":Name, :ID, :Section, :Parameter, :Table, :ModuleDisplayName, :ModuleType");
                            }
                            Reader.MoveToContent();
                            CheckReaderCount(ref whileIterations0, ref readerCount0);
                        }
                        ReadEndElement();
                        return o;
                    }
    
                    private ReportingEngine.SerializerTableType Read4_TableType(bool isNullable, bool checkType) {
                        System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
                        bool isNull = false;
                        if (isNullable) isNull = ReadNull();
                        if (checkType) 
                        {
                        if (xsiType == null || ((object) ((System.Xml.XmlQualifiedName)xsiType).Name == id12_TableType && (object) ((System.Xml.XmlQualifiedName)xsiType).Namespace == id2_Item))
                        {
                        }
                        else
                            throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
                        }

                        if (isNull) return null;
                        ReportingEngine.SerializerTableType o = new ReportingEngine.SerializerTableType();
                        if (o.@Row == null) {
                            o.@Row = new System.Collections.Generic.List<ReportingEngine.SerializerRowType>();
                        }
                        System.Collections.Generic.List<ReportingEngine.SerializerRowType> a_2_0 = o.@Row;
                        bool[] paramsRead = new bool[3];
                        while (Reader.MoveToNextAttribute()) {
                            if (IsXmlnsAttribute(Reader.Name)) {
                            }
                            else {
                                UnknownNode((object)o);
                            }
                        }
                        Reader.MoveToElement();
                        if (Reader.IsEmptyElement) {
                            Reader.Skip();
                            return o;
                        }
                        Reader.ReadStartElement();
                        Reader.MoveToContent();
                        int whileIterations1 = 0;
                        int readerCount1 = ReaderCount;
                        while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                            if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                                if (!paramsRead[0] && ((object) Reader.LocalName == (object)id5_Name) && ((object) Reader.NamespaceURI == (object)id2_Item)) {
                                    o.@Name = Reader.ReadElementString();
                                    paramsRead[0] = true;
                                }
                                else if (!paramsRead[1] && ((object) Reader.LocalName == (object)id6_ID) && ((object) Reader.NamespaceURI == (object)id2_Item)) {
                                    o.@ID = Reader.ReadElementString();
                                    paramsRead[1] = true;
                                }
                                else if (((object) Reader.LocalName == (object)id13_Row) && ((object) Reader.NamespaceURI == (object)id2_Item)) {
                                    if ((object)(a_2_0) == null) Reader.Skip();
                                    else a_2_0.Add(Read3_RowType(false, true));
                                }
                                else {
                                    UnknownNode((object)o, @":Name, :ID, :Row");
                                }
                            }
                            else {
                                UnknownNode((object)o, @":Name, :ID, :Row");
                            }
                            Reader.MoveToContent();
                            CheckReaderCount(ref whileIterations1, ref readerCount1);
                        }
                        ReadEndElement();
                        return o;
                    }
    
                    private ReportingEngine.SerializerRowType Read3_RowType(bool isNullable, bool checkType) {
                        System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
                        bool isNull = false;
                        if (isNullable) isNull = ReadNull();
                        if (checkType) 
                        {
                        if (xsiType == null || ((object) ((System.Xml.XmlQualifiedName)xsiType).Name == id14_RowType && (object) ((System.Xml.XmlQualifiedName)xsiType).Namespace == id2_Item))
                        {
                        }
                        else
                            throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
                        }

                        if (isNull) return null;
                        ReportingEngine.SerializerRowType o = new ReportingEngine.SerializerRowType();
                        if (o.@Parameter == null) {
                            o.@Parameter = new System.Collections.Generic.List<ReportingEngine.SerializerParameterType>();
                        }
                        System.Collections.Generic.List<ReportingEngine.SerializerParameterType> a_1_0 = o.@Parameter;
                        bool[] paramsRead = new bool[2];
                        while (Reader.MoveToNextAttribute()) {
                            if (IsXmlnsAttribute(Reader.Name)) {
                            }
                            else {
                                UnknownNode((object)o);
                            }
                        }
                        Reader.MoveToElement();
                        if (Reader.IsEmptyElement) {
                            Reader.Skip();
                            return o;
                        }
                        Reader.ReadStartElement();
                        Reader.MoveToContent();
                        int whileIterations2 = 0;
                        int readerCount2 = ReaderCount;
                        while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                            if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                                if (!paramsRead[0] && ((object) Reader.LocalName == (object)id15_RowIndex) && ((object) Reader.NamespaceURI == (object)id2_Item)) {
                                    {
                                        o.@RowIndex = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                                    }
                                    paramsRead[0] = true;
                                }
                                else if (((object) Reader.LocalName == (object)id8_Parameter) && ((object) Reader.NamespaceURI == (object)id2_Item)) {
                                    if ((object)(a_1_0) == null) Reader.Skip();
                                    else a_1_0.Add(Read2_ParameterType(false, true));
                                }
                                else {
                                    UnknownNode((object)o, @":RowIndex, :Parameter");
                                }
                            }
                            else {
                                UnknownNode((object)o, @":RowIndex, :Parameter");
                            }
                            Reader.MoveToContent();
                            CheckReaderCount(ref whileIterations2, ref readerCount2);
                        }
                        ReadEndElement();
                        return o;
                    }
    
                    private ReportingEngine.SerializerParameterType Read2_ParameterType(bool isNullable, bool checkType) {
                        System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
                        bool isNull = false;
                        if (isNullable) isNull = ReadNull();
                        if (checkType) 
                        {
                        if (xsiType == null || ((object) ((System.Xml.XmlQualifiedName)xsiType).Name == id16_ParameterType && (object) ((System.Xml.XmlQualifiedName)xsiType).Namespace == id2_Item))
                        {
                        }
                        else
                            throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
                        }

                        if (isNull) return null;
                        ReportingEngine.SerializerParameterType o = new ReportingEngine.SerializerParameterType();
                        bool[] paramsRead = new bool[4];
                        while (Reader.MoveToNextAttribute()) {
                            if (IsXmlnsAttribute(Reader.Name)) {
                            }
                            else {
                                UnknownNode((object)o);
                            }
                        }
                        Reader.MoveToElement();
                        if (Reader.IsEmptyElement) {
                            Reader.Skip();
                            return o;
                        }
                        Reader.ReadStartElement();
                        Reader.MoveToContent();
                        int whileIterations3 = 0;
                        int readerCount3 = ReaderCount;
                        while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                            if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                                if (!paramsRead[0] && ((object) Reader.LocalName == (object)id5_Name) && ((object) Reader.NamespaceURI == (object)id2_Item)) {
                                    o.@Name = Reader.ReadElementString();
                                    paramsRead[0] = true;
                                }
                                else if (!paramsRead[1] && ((object) Reader.LocalName == (object)id6_ID) && ((object) Reader.NamespaceURI == (object)id2_Item)) {
                                    o.@ID = Reader.ReadElementString();
                                    paramsRead[1] = true;
                                }
                                else if (!paramsRead[2] && ((object) Reader.LocalName == (object)id17_Unit) && ((object) Reader.NamespaceURI == (object)id2_Item)) {
                                    o.@Unit = Reader.ReadElementString();
                                    paramsRead[2] = true;
                                }
                                else if (!paramsRead[3] && ((object) Reader.LocalName == (object)id18_Value) && ((object) Reader.NamespaceURI == (object)id2_Item)) {
                                    o.@Value = Reader.ReadElementString();
                                    paramsRead[3] = true;
                                }
                                else {
                                    UnknownNode((object)o, @":Name, :ID, :Unit, :Value");
                                }
                            }
                            else {
                                UnknownNode((object)o, @":Name, :ID, :Unit, :Value");
                            }
                            Reader.MoveToContent();
                            CheckReaderCount(ref whileIterations3, ref readerCount3);
                        }
                        ReadEndElement();
                        return o;
                    }
    
                    private ReportingEngine.SerializerSectionType Read5_SectionType(bool isNullable, bool checkType) {
                        System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
                        bool isNull = false;
                        if (isNullable) isNull = ReadNull();
                        if (checkType) 
                        {
                        if (xsiType == null || ((object) ((System.Xml.XmlQualifiedName)xsiType).Name == id19_SectionType && (object) ((System.Xml.XmlQualifiedName)xsiType).Namespace == id2_Item))
                        {
                        }
                        else
                            throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
                        }

                        if (isNull) return null;
                        ReportingEngine.SerializerSectionType o = new ReportingEngine.SerializerSectionType();
                        if (o.@Section == null) {
                            o.@Section = new System.Collections.Generic.List<ReportingEngine.SerializerSectionType>();
                        }
                        System.Collections.Generic.List<ReportingEngine.SerializerSectionType> a_1_0 = o.@Section;
                        if (o.@Parameter == null) {
                            o.@Parameter = new System.Collections.Generic.List<ReportingEngine.SerializerParameterType>();
                        }
                        System.Collections.Generic.List<ReportingEngine.SerializerParameterType> a_2_0 = o.@Parameter;
                        if (o.@Table == null) {
                            o.@Table = new System.Collections.Generic.List<ReportingEngine.SerializerTableType>();
                        }
                        System.Collections.Generic.List<ReportingEngine.SerializerTableType> a_3_0 = o.@Table;
                        bool[] paramsRead = new bool[5];
                        while (Reader.MoveToNextAttribute()) {
                            if (IsXmlnsAttribute(Reader.Name)) {
                            }
                            else {
                                UnknownNode((object)o);
                            }
                        }
                        Reader.MoveToElement();
                        if (Reader.IsEmptyElement) {
                            Reader.Skip();
                            return o;
                        }
                        Reader.ReadStartElement();
                        Reader.MoveToContent();
                        int whileIterations4 = 0;
                        int readerCount4 = ReaderCount;
                        while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                            if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                                if (!paramsRead[0] && ((object) Reader.LocalName == (object)id5_Name) && ((object) Reader.NamespaceURI == (object)id2_Item)) {
                                    o.@Name = Reader.ReadElementString();
                                    paramsRead[0] = true;
                                }
                                else if (!paramsRead[1] && ((object) Reader.LocalName == (object)id6_ID) && ((object) Reader.NamespaceURI == (object)id2_Item)) {
                                    o.@ID = Reader.ReadElementString();
                                    paramsRead[1] = true;
                                }
                                else if (((object) Reader.LocalName == (object)id7_Section) && ((object) Reader.NamespaceURI == (object)id2_Item)) {
                                    if ((object)(a_1_0) == null) Reader.Skip();
                                    else a_1_0.Add(Read5_SectionType(false, true));
                                }
                                else if (((object) Reader.LocalName == (object)id8_Parameter) && ((object) Reader.NamespaceURI == (object)id2_Item)) {
                                    if ((object)(a_2_0) == null) Reader.Skip();
                                    else a_2_0.Add(Read2_ParameterType(false, true));
                                }
                                else if (((object) Reader.LocalName == (object)id9_Table) && ((object) Reader.NamespaceURI == (object)id2_Item)) {
                                    if ((object)(a_3_0) == null) Reader.Skip();
                                    else a_3_0.Add(Read4_TableType(false, true));
                                }
                                else {
                                    UnknownNode((object)o, @":Name, :ID, :Section, :Parameter, :Table");
                                }
                            }
                            else {
                                UnknownNode((object)o, @":Name, :ID, :Section, :Parameter, :Table");
                            }
                            Reader.MoveToContent();
                            CheckReaderCount(ref whileIterations4, ref readerCount4);
                        }
                        ReadEndElement();
                        return o;
                    }
    
                    protected override void InitCallbacks() {
                    }
    
                    protected override void InitIDs() {
                        id18_Value = Reader.NameTable.Add(@"Value");
                        id6_ID = Reader.NameTable.Add(@"ID");
                        id8_Parameter = Reader.NameTable.Add(@"Parameter");
                        id19_SectionType = Reader.NameTable.Add(@"SectionType");
                        id11_ModuleType = Reader.NameTable.Add(@"ModuleType");
                        id15_RowIndex = Reader.NameTable.Add(@"RowIndex");
                        id3_schemaVersion = Reader.NameTable.Add(@"schemaVersion");
                        id1_ReportType = Reader.NameTable.Add(@"ReportType");
                        id10_ModuleDisplayName = Reader.NameTable.Add(@"ModuleDisplayName");
                        id7_Section = Reader.NameTable.Add(@"Section");
                        id9_Table = Reader.NameTable.Add(@"Table");
                        id12_TableType = Reader.NameTable.Add(@"TableType");
                        id17_Unit = Reader.NameTable.Add(@"Unit");
                        id2_Item = Reader.NameTable.Add(@"");
                        id16_ParameterType = Reader.NameTable.Add(@"ParameterType");
                        id5_Name = Reader.NameTable.Add(@"Name");
                        id13_Row = Reader.NameTable.Add(@"Row");
                        id14_RowType = Reader.NameTable.Add(@"RowType");
                        id4_schemaSI = Reader.NameTable.Add(@"schemaSI");
                    }
                }
        
                public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
                    protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
                        return new XmlSerializationReaderReportType();
                    }
                    protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
                        return new XmlSerializationWriterReportType();
                    }
                }
    
                public sealed class ReportTypeSerializer : XmlSerializer1 {
                    public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
                        return xmlReader.IsStartElement(@"ReportType", @"");
                    }

                    protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
                        ((XmlSerializationWriterReportType)writer).Write7_ReportType(objectToSerialize);
                    }

                    protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
                        return ((XmlSerializationReaderReportType)reader).Read7_ReportType();
                    }
                }
    
                public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation {
                    private global::System.Collections.Hashtable readMethods = null;
                    private global::System.Collections.Hashtable writeMethods = null;
                    private global::System.Collections.Hashtable typedSerializers = null;

                    public override global::System.Xml.Serialization.XmlSerializationReader Reader { get { return new XmlSerializationReaderReportType(); } }
                    public override global::System.Xml.Serialization.XmlSerializationWriter Writer { get { return new XmlSerializationWriterReportType(); } }
                    public override global::System.Collections.Hashtable ReadMethods { get {
                        if (readMethods == null) {
                            global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                            _tmp[@"Agilent.DriverBase.DriverBaseBO.Serializer.ReportType:::False:"] = @"Read7_ReportType";
                            if (readMethods == null) readMethods = _tmp;
                        }
                        return readMethods;
                    } }

                    public override global::System.Collections.Hashtable WriteMethods { get {
                        if (writeMethods == null) {
                            global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                            _tmp[@"Agilent.DriverBase.DriverBaseBO.Serializer.ReportType:::False:"] = @"Write7_ReportType";
                            if (writeMethods == null) writeMethods = _tmp;
                        }
                        return writeMethods;
                    } }

                    public override global::System.Collections.Hashtable TypedSerializers { get {
                        if (typedSerializers == null) {
                            global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                            _tmp.Add(@"Agilent.DriverBase.DriverBaseBO.Serializer.ReportType:::False:", new ReportTypeSerializer());
                            if (typedSerializers == null) typedSerializers = _tmp;
                        }
                        return typedSerializers;
                    } }

                    public override global::System.Boolean CanSerialize(global::System.Type type) {
                        if (type == typeof(global::Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerReportType)) return true;
                        return false;
                    }

                    public override global::System.Xml.Serialization.XmlSerializer GetSerializer(global::System.Type type) {
                        if (type == typeof(global::Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerReportType)) return new ReportTypeSerializer();
                        return null;
                    }
                }
            }
        }
}
