/*
 * Converts a SerializerFlexCubeConfig object graph to and from a fixed XML layout rooted at a
 * FlexCubeConfig element, including its connection info, auxiliary connection info and list of
 * trace properties. Create hands out a sealed XmlSerializer subclass whose Serialize and
 * Deserialize overrides forward to a writer and a reader class. XmlSerializer1 creates both of
 * these per call. The writer walks the object depth-first and emits attributes before child
 * elements in a fixed order. The reader walks the XML node by node, matching names by reference
 * against strings atomized in the reader's name table, and enum values travel as fixed text
 * constants in both directions. XmlSerializerContract exposes the same reader, writer and
 * serializer through the XmlSerializerImplementation lookup tables.
 */
using System.Xml;
using System.Xml.Serialization;
using System;
using System.Collections;
using System.Globalization;

using System.Collections.Generic;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeConfig
{
  /// <summary>
  /// Public entry point; the nested Content class stays private, so callers only ever see a plain
  /// XmlSerializer.
  /// </summary>
  public static class FlexCubeConfigSerializer
  {
    /// <summary>
    /// Each call returns a new serializer instance, and the base XmlSerializer creates a fresh
    /// reader or writer for every Serialize or Deserialize call, so no parsing state is shared
    /// between calls.
    /// </summary>
    public static XmlSerializer Create()
    {
      return new Content.FlexCubeConfigSerializer();
    }

    #region XmlSerializer classes

    private static class Content
    {
      /// <summary>
      /// Writer half: each WriteN method that takes an object writes exactly one element for it and
      /// closes that element before returning.
      /// </summary>
      public class XmlSerializationWriterFlexCubeConfig : System.Xml.Serialization.XmlSerializationWriter
      {
        public void Write11_FlexCubeConfig(object o)
        {
          // The document start is written before the null check, so both branches produce a
          // well-formed document.
          WriteStartDocument();
          if (o == null)
          {
            // A null root still yields an empty FlexCubeConfig element rather than an empty
            // stream.
            WriteEmptyTag("FlexCubeConfig", "");
            return;
          }
          TopLevelElement();
          // isNullable and needType are both false: a null root cannot reach this call, and the
          // exact-type check inside rejects subclasses.
          Write10_FlexCubeConfig("FlexCubeConfig", "", ((SerializerFlexCubeConfig)o), false, false);
        }

        /// <summary>
        /// Writes one SerializerFlexCubeConfig element. The three attributes must be written before
        /// any child element, because the start tag stays open only until the first child is
        /// written. Children then follow in a fixed order: the four strings, the trace list,
        /// ConnectionInfo, the optional LANConfig, AuxilaryConnectionInfo and the two firmware
        /// strings. The reader accepts children in any order.
        /// </summary>
        void Write10_FlexCubeConfig(string n, string ns, SerializerFlexCubeConfig o, bool isNullable, bool needType)
        {
          // A null object writes nothing unless isNullable asks for an explicit nil element; every
          // call in this class passes false, so null members simply vanish from the output.
          if (o == null)
          {
            if (isNullable)
              WriteNullTagLiteral(n, ns);
            return;
          }
          // Without needType, only the exact class is accepted; an instance of a subclass throws
          // instead of being written partially.
          if (!needType && o.GetType() != typeof(SerializerFlexCubeConfig))
            throw CreateUnknownTypeException(o);
          WriteStartElement(n, ns, o, false, null);
          if (needType)
            WriteXsiType(null, "");
          // WriteAttribute omits the attribute when the string is null, so a null xsdName or
          // schemaVersion reads back as null.
          WriteAttribute("xsdName", "", ((System.String)o.xsdName));
          WriteAttribute("schemaVersion", "", ((System.String)o.schemaVersion));
          // schemaSI is an int and cannot be null; schemaSISpecified alone decides whether the
          // attribute appears, and the reader sets that flag only when the attribute is present.
          if (o.schemaSISpecified)
          {
            WriteAttribute("schemaSI", "", System.Xml.XmlConvert.ToString((System.Int32)o.schemaSI));
          }
          WriteElementString("DisplayName", "", ((System.String)o.DisplayName));
          WriteElementString("SerialNumber", "", ((System.String)o.SerialNumber));
          WriteElementString("ModuleType", "", ((System.String)o.ModuleType));
          WriteElementString("ModuleDisplayType", "", ((System.String)o.ModuleDisplayType));
          {
            // The list has no wrapper element: each entry becomes its own DiagTraceProperties
            // element directly under FlexCubeConfig. A list of two entries therefore produces two
            // sibling DiagTraceProperties elements, and a null or empty list produces none.
            List<UserControls.Method.SerializerDiagTraceProperty> traceProperties = (List<UserControls.Method.SerializerDiagTraceProperty>)((List<UserControls.Method.SerializerDiagTraceProperty>)o.DiagTraceProperties);
            if (traceProperties != null)
            {
              // Null entries are dropped silently, because Write2 returns early for null when
              // isNullable is false.
              for (int i = 0; i < ((ICollection)traceProperties).Count; i++)
              {
                Write2_DiagTraceProperty("DiagTraceProperties", "", ((UserControls.Method.SerializerDiagTraceProperty)traceProperties[i]), false, false);
              }
            }
          }
          // The member is declared as ConnectionInfoType, but Write6 also accepts an
          // AuxiliaryConnectionInfoType instance and tags it with xsi:type.
          Write6_ConnectionInfoType("ConnectionInfo", "", ((ConnectionInfoType)o.ConnectionInfo), false, false);
          // The element appears only when LANConfigSpecified is true; the value is converted
          // through Write7 to its text constant.
          if (o.LANConfigSpecified)
          {
            WriteElementString("LANConfig", "", Write7_LANConfigEnum(((LANConfigEnum)o.LANConfig)));
          }
          // The element name is spelled AuxilaryConnectionInfo; the reader matches the same
          // spelling through id13_AuxilaryConnectionInfo, so both sides must change together.
          Write5_AuxiliaryConnectionInfoType("AuxilaryConnectionInfo", "", ((AuxiliaryConnectionInfoType)o.AuxilaryConnectionInfo), false, false);

          WriteElementString("FirmwareRevision", "", ((System.String)o.FirmwareRevision));
          WriteElementString("FirmwareRevisionOfHostedModule", "", ((System.String)o.FirmwareRevisionOfHostedModule));

          WriteEndElement(o);
        }

        /// <summary>
        /// Writes an AuxiliaryConnectionInfoType element: the three connection fields plus
        /// UseAuxiliaryConnection. When Write6 calls it with needType true, an xsi:type attribute
        /// is added so that Read6 can route the element back to Read5.
        /// </summary>
        void Write5_AuxiliaryConnectionInfoType(string n, string ns, AuxiliaryConnectionInfoType o, bool isNullable, bool needType)
        {
          if (o == null)
          {
            if (isNullable)
              WriteNullTagLiteral(n, ns);
            return;
          }
          if (!needType && o.GetType() != typeof(AuxiliaryConnectionInfoType))
            throw CreateUnknownTypeException(o);
          WriteStartElement(n, ns, o, false, null);
          if (needType)
            WriteXsiType("AuxiliaryConnectionInfoType", "");
          // Write4 throws for any value outside the two named members, so an out-of-range
          // ConnectionType aborts the whole serialization.
          WriteElementString("ConnectionType", "", Write4_ConnectionTypeEnum(o.ConnectionType));
          WriteElementString("Hostname", "", ((System.String)o.Hostname));
          WriteElementString("IPAddress", "", ((System.String)o.IPAddress));
          // XmlConvert produces the lowercase text "true" or "false", which is written without
          // escaping.
          WriteElementStringRaw("UseAuxiliaryConnection", "", System.Xml.XmlConvert.ToString((bool)o.UseAuxiliaryConnection));
          WriteEndElement(o);
        }

        /// <summary>
        /// Maps each enum member to the exact text that Read4 expects. A value such as
        /// (ConnectionTypeEnum)7 falls to the default case and throws, with the number formatted
        /// invariantly as "7".
        /// </summary>
        string Write4_ConnectionTypeEnum(UserControls.Method.ConnectionTypeEnum v)
        {
          string s;
          switch (v)
          {
            case UserControls.Method.ConnectionTypeEnum.ConnectionType_IPAddress:
              s = "ConnectionType_IPAddress";
              break;
            case UserControls.Method.ConnectionTypeEnum.ConnectionType_Hostname:
              s = "ConnectionType_Hostname";
              break;
            default:
              throw CreateInvalidEnumValueException(((System.Int64)v).ToString(System.Globalization.CultureInfo.InvariantCulture), "Agilent.LCDrivers.LCBaseBO.Serializer.ConnectionTypeEnum");
          }
          return s;
        }

        /// <summary>
        /// The XML text differs in case from the member names: NoLan becomes "NoLAN" and IsCap
        /// becomes "IsCAP". Read7 compares case-sensitively against these same spellings.
        /// </summary>
        string Write7_LANConfigEnum(LANConfigEnum v)
        {
          string s;
          switch (v)
          {
            case LANConfigEnum.NoLan:
              s = "NoLAN";
              break;
            case LANConfigEnum.IsCap:
              s = "IsCAP";
              break;
            default:
              throw CreateInvalidEnumValueException(((System.Int64)v).ToString(System.Globalization.CultureInfo.InvariantCulture), "Agilent.LCDrivers.LCBaseBO.Serializer.LANConfigEnum");
          }
          return s;
        }

        /// <summary>
        /// Writes a member declared as ConnectionInfoType. With needType false, it checks the
        /// runtime type: the exact class is written inline, an AuxiliaryConnectionInfoType goes to
        /// Write5, and any other subclass throws.
        /// </summary>
        void Write6_ConnectionInfoType(string n, string ns, ConnectionInfoType o, bool isNullable, bool needType)
        {
          if (o == null)
          {
            if (isNullable)
              WriteNullTagLiteral(n, ns);
            return;
          }
          if (!needType)
          {
            System.Type t = o.GetType();
            if (t != typeof(ConnectionInfoType))
            {
              if (t == typeof(AuxiliaryConnectionInfoType))
              {
                // Passing needType true is what makes Write5 emit xsi:type and its extra
                // UseAuxiliaryConnection field.
                Write5_AuxiliaryConnectionInfoType(n, ns, (AuxiliaryConnectionInfoType)o, isNullable, true);
                return;
              }
              throw CreateUnknownTypeException(o);
            }
          }
          // Only the base fields are written here; the derived type's extra field is handled only
          // on the Write5 path.
          WriteStartElement(n, ns, o, false, null);
          if (needType)
            WriteXsiType("ConnectionInfoType", "");

          WriteElementString("ConnectionType", "", Write4_ConnectionTypeEnum(o.ConnectionType));
          WriteElementString("Hostname", "", ((System.String)o.Hostname));
          WriteElementString("IPAddress", "", ((System.String)o.IPAddress));
          WriteEndElement(o);
        }

        /// <summary>
        /// Writes one trace entry. The int and the two doubles go through XmlConvert, which formats
        /// invariantly, so 0.5 is written as "0.5" whatever the current culture.
        /// </summary>
        void Write2_DiagTraceProperty(string n, string ns, UserControls.Method.SerializerDiagTraceProperty o, bool isNullable, bool needType)
        {
          if (o == null)
          {
            if (isNullable)
              WriteNullTagLiteral(n, ns);
            return;
          }
          if (!needType && o.GetType() != typeof(UserControls.Method.SerializerDiagTraceProperty))
            throw CreateUnknownTypeException(o);
          WriteStartElement(n, ns, o, false, null);
          if (needType)
            WriteXsiType("DiagTraceProperty", "");
          WriteElementStringRaw("RawdataChannel", "", System.Xml.XmlConvert.ToString((int)o.RawdataChannel));
          WriteElementString("TraceName", "", ((System.String)o.TraceName));
          WriteElementStringRaw("YAxisMultiplier", "", System.Xml.XmlConvert.ToString((double)o.YAxisMultiplier));
          WriteElementStringRaw("SampleInterval", "", System.Xml.XmlConvert.ToString((double)o.SampleInterval));
          WriteEndElement(o);
        }

        /// <summary>
        /// Nothing is registered here; every type in this graph is handled by the explicit WriteN
        /// methods.
        /// </summary>
        protected override void InitCallbacks()
        {
        }
      }

      /// <summary>
      /// Reader half: each ReadN method that returns an object consumes exactly one element,
      /// including its end tag, and leaves the reader on whatever follows.
      /// </summary>
      public class XmlSerializationReaderFlexCubeConfig : System.Xml.Serialization.XmlSerializationReader
      {
        /// <summary>
        /// InitIDs fills these fields with strings atomized in the reader's NameTable. The reader
        /// returns those same string instances for LocalName and NamespaceURI, which is why the
        /// ReadN methods compare names by reference. The base class runs InitIDs during
        /// initialization, before any ReadN method is called.
        /// </summary>
        string id32_Hostname;
        string id3_xsdName;
        string id35_ConnectionInfoType;
        string id10_DiagTraceProperties;
        string id29_HeadID;
        string id26_GenericValveNumPositions;
        string id21_IsRightValvePodInstalled;
        string id24_ValveHeadRight;
        string id31_ConnectionType;
        string id38_TraceName;
        string id14_FirmwareRevision;
        string id12_LANConfig;
        string id4_schemaVersion;
        string id28_GenericValveMaxPressure;
        string id13_AuxilaryConnectionInfo;
        string id1_FlexCubeConfig;
        string id19_IsRightValveInstalled;
        string id34_UseAuxiliaryConnection;
        string id39_YAxisMultiplier;
        string id27_GenericValveNumPorts;
        string id23_ValveHeadLeft;
        string id2_Item;
        string id18_IsLeftValveInstalled;
        string id33_IPAddress;
        string id15_FirmwareRevisionOfHostedModule;
        string id9_ModuleDisplayType;
        string id11_ConnectionInfo;
        string id22_IsPressureSensorInstalled;
        string id6_DisplayName;
        string id30_AuxiliaryConnectionInfoType;
        string id40_SampleInterval;
        string id5_schemaSI;
        string id20_IsLeftValvePodInstalled;
        string id37_RawdataChannel;
        string id7_SerialNumber;
        string id16_IsPumpInstalled;
        string id8_ModuleType;
        string id25_FlexCubeValveInstalledType;
        string id17_Item;
        string id36_DiagTraceProperty;

        /// <summary>
        /// Entry point used by Deserialize. MoveToContent skips the declaration, whitespace and
        /// comments to reach the root. A root element with another name or namespace throws; input
        /// with no root element is passed to UnknownNode, and the method returns null.
        /// </summary>
        public object Read11_FlexCubeConfig()
        {
          object o = null;
          Reader.MoveToContent();
          if (Reader.NodeType == System.Xml.XmlNodeType.Element)
          {
            if ((Reader.LocalName != id1_FlexCubeConfig || Reader.NamespaceURI != id2_Item))
              throw CreateUnknownNodeException();
            // checkType true lets Read10 inspect any xsi:type attribute on the root.
            o = Read10_FlexCubeConfig(false, true);
          }
          else UnknownNode(null, @":FlexCubeConfig");
          return (object)o;
        }

        /// <summary>
        /// Reads one SerializerFlexCubeConfig element in three phases: attributes first, then the
        /// shortcut for a self-closing element, then child elements in any order until the matching
        /// end tag.
        /// </summary>
        SerializerFlexCubeConfig Read10_FlexCubeConfig(bool isNullable, bool checkType)
        {
          // When checkType is set, an xsi:type must match id2_Item in both name and namespace; any
          // other type name throws.
          System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
          bool isNull = false;
          // Only an isNullable call can turn a nil element into null, and the single caller passes
          // false.
          if (isNullable) isNull = ReadNull();

          if (checkType)
          {
            if (xsiType == null || ((System.Object)xsiType.Name == (System.Object)id2_Item && (System.Object)xsiType.Namespace == (System.Object)id2_Item))
            { }
            else
              throw CreateUnknownTypeException(xsiType);
          }

          if (isNull) return null;
          SerializerFlexCubeConfig o41 = new SerializerFlexCubeConfig();
          // The list is created up front, so the result always carries a list, which is empty when
          // the XML has no DiagTraceProperties elements.
          if (o41.DiagTraceProperties == null) o41.DiagTraceProperties = new System.Collections.Generic.List<UserControls.Method.SerializerDiagTraceProperty>();
          System.Collections.Generic.List<UserControls.Method.SerializerDiagTraceProperty> a42_DiagTraceProperties = ((System.Collections.Generic.List<UserControls.Method.SerializerDiagTraceProperty>)o41.DiagTraceProperties);
          // Each slot records that one member has already been read, so a repeated element or
          // attribute goes to UnknownNode instead of overwriting the value. Slots 0 to 3 and 8 to
          // 12 guard elements, and slots 5 to 7 guard attributes. The trace list has no slot
          // because it accepts any number of elements.
          bool[] paramsRead = new bool[22];
          while (Reader.MoveToNextAttribute())
          {
            if (!paramsRead[5] && ((object)Reader.LocalName == (object)id3_xsdName && (object)Reader.NamespaceURI == (object)id2_Item))
            {
              o41.xsdName = Reader.Value;
              paramsRead[5] = true;
            }
            else if (!paramsRead[6] && ((object)Reader.LocalName == (object)id4_schemaVersion && (object)Reader.NamespaceURI == (object)id2_Item))
            {
              o41.schemaVersion = Reader.Value;
              paramsRead[6] = true;
            }
            else if (!paramsRead[7] && ((object)Reader.LocalName == (object)id5_schemaSI && (object)Reader.NamespaceURI == (object)id2_Item))
            {
              // XmlConvert.ToInt32 throws on non-integer text such as schemaSI="1.5", which aborts
              // the whole read.
              o41.schemaSI = System.Xml.XmlConvert.ToInt32(Reader.Value);
              o41.schemaSISpecified = true;
              paramsRead[7] = true;
            }
            else if (!IsXmlnsAttribute(Reader.Name))
            {
              UnknownNode(o41, ":xsdName, :schemaVersion, :schemaSI");
            }
          }

          // Iterating attributes leaves the reader on the last attribute; MoveToElement returns it
          // to the element so that IsEmptyElement and ReadStartElement act on the element itself.
          Reader.MoveToElement();
          // A self-closing element has neither children nor an end tag, so Skip consumes it and
          // only the attribute values are kept.
          if (Reader.IsEmptyElement)
          {
            Reader.Skip();
            return o41;
          }

          Reader.ReadStartElement();
          Reader.MoveToContent();
          // These counters feed CheckReaderCount, which stops the loop from spinning if an
          // iteration fails to advance the reader.
          int whileIterations43 = 0;
          int readerCount44 = ReaderCount;
          // The loop ends at this element's end tag, or at None if the input ends early.
          while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
          {
            if (Reader.NodeType == System.Xml.XmlNodeType.Element)
            {
              if (!paramsRead[0] && ((object)Reader.LocalName == (object)id6_DisplayName && (object)Reader.NamespaceURI == (object)id2_Item))
              {
                // ReadElementString returns the text content and moves past the end tag; an
                // element that contains child elements throws.
                o41.DisplayName = Reader.ReadElementString();
                paramsRead[0] = true;
              }
              else if (!paramsRead[1] && ((object)Reader.LocalName == (object)id7_SerialNumber && (object)Reader.NamespaceURI == (object)id2_Item))
              {
                o41.SerialNumber = Reader.ReadElementString();
                paramsRead[1] = true;
              }
              else if (!paramsRead[2] && ((object)Reader.LocalName == (object)id8_ModuleType && (object)Reader.NamespaceURI == (object)id2_Item))
              {
                o41.ModuleType = Reader.ReadElementString();
                paramsRead[2] = true;
              }
              else if (!paramsRead[3] && ((object)Reader.LocalName == (object)id9_ModuleDisplayType && (object)Reader.NamespaceURI == (object)id2_Item))
              {
                o41.ModuleDisplayType = Reader.ReadElementString();
                paramsRead[3] = true;
              }
              else if (((object)Reader.LocalName == (object)id10_DiagTraceProperties && (object)Reader.NamespaceURI == (object)id2_Item))
              {
                if (a42_DiagTraceProperties == null)
                  Reader.Skip();
                else
                {
                  // Every DiagTraceProperties element is appended in document order, with no
                  // paramsRead guard.
                  a42_DiagTraceProperties.Add(Read2_DiagTraceProperty(false, true));
                }
              }
              else if (!paramsRead[8] && ((object)Reader.LocalName == (object)id11_ConnectionInfo && (object)Reader.NamespaceURI == (object)id2_Item))
              {
                o41.ConnectionInfo = Read6_ConnectionInfoType(false, true);
                paramsRead[8] = true;
              }
              else if (!paramsRead[9] && ((object)Reader.LocalName == (object)id12_LANConfig && (object)Reader.NamespaceURI == (object)id2_Item))
              {
                // The flag is set before the text is parsed; an unknown constant throws from Read7
                // and aborts the read.
                o41.LANConfigSpecified = true;
                o41.LANConfig = Read7_LANConfigEnum(Reader.ReadElementString());
                paramsRead[9] = true;
              }
              else if (!paramsRead[10] && ((object)Reader.LocalName == (object)id13_AuxilaryConnectionInfo && (object)Reader.NamespaceURI == (object)id2_Item))
              {
                o41.AuxilaryConnectionInfo = Read5_AuxiliaryConnectionInfoType(false, true);
                paramsRead[10] = true;
              }
              else if (!paramsRead[11] && ((object)Reader.LocalName == (object)id14_FirmwareRevision && (object)Reader.NamespaceURI == (object)id2_Item))
              {
                o41.FirmwareRevision = Reader.ReadElementString();
                paramsRead[11] = true;
              }
              else if (!paramsRead[12] && ((object)Reader.LocalName == (object)id15_FirmwareRevisionOfHostedModule && (object)Reader.NamespaceURI == (object)id2_Item))
              {
                o41.FirmwareRevisionOfHostedModule = Reader.ReadElementString();
                paramsRead[12] = true;
              }
              else
              {
                // Unmatched elements, including repeats of members already read, go to UnknownNode
                // together with this list of expected names.
                UnknownNode(o41, @":DisplayName, :SerialNumber, :ModuleType, :ModuleDisplayType, :DiagTraceProperties, :ConnectionInfo, :LANConfig, :AuxilaryConnectionInfo, :FirmwareRevision, :FirmwareRevisionOfHostedModule, :IsPumpInstalled, :IsSolventSelectionValveInstalled, :IsLeftValveInstalled, :IsRightValveInstalled, :IsLeftValvePodInstalled, :IsRightValvePodInstalled, :IsPressureSensorInstalled, :ValveHeadLeft, :ValveHeadRight");
              }
            }
            else
            {
              // Text and other non-element nodes between children also go to UnknownNode.
              UnknownNode(o41, @":DisplayName, :SerialNumber, :ModuleType, :ModuleDisplayType, :DiagTraceProperties, :ConnectionInfo, :LANConfig, :AuxilaryConnectionInfo, :FirmwareRevision, :FirmwareRevisionOfHostedModule, :IsPumpInstalled, :IsSolventSelectionValveInstalled, :IsLeftValveInstalled, :IsRightValveInstalled, :IsLeftValvePodInstalled, :IsRightValvePodInstalled, :IsPressureSensorInstalled, :ValveHeadLeft, :ValveHeadRight");
            }
            Reader.MoveToContent();
            CheckReaderCount(ref whileIterations43, ref readerCount44);
          }

          // Consumes this element's end tag so that the caller continues at the next node.
          ReadEndElement();
          return o41;
        }

        /// <summary>
        /// Reads an AuxiliaryConnectionInfoType element. It is called directly for
        /// AuxilaryConnectionInfo, and from Read6 when a ConnectionInfo element carries the derived
        /// xsi:type; the type has no attributes, so any non-xmlns attribute is reported as unknown.
        /// </summary>
        AuxiliaryConnectionInfoType Read5_AuxiliaryConnectionInfoType(bool isNullable, bool checkType)
        {
          System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
          bool isNull = false;
          if (isNullable) isNull = ReadNull();

          if (checkType)
          {
            if (xsiType == null || ((System.Object)xsiType.Name == (System.Object)id30_AuxiliaryConnectionInfoType && (System.Object)xsiType.Namespace == (System.Object)id2_Item))
            { }
            else
              throw CreateUnknownTypeException(xsiType);
          }

          if (isNull) return null;
          AuxiliaryConnectionInfoType o27 = new AuxiliaryConnectionInfoType();
          bool[] paramsRead = new bool[4];
          while (Reader.MoveToNextAttribute())
          {
            if (!IsXmlnsAttribute(Reader.Name))
            {
              UnknownNode((object)o27);
            }
          }

          Reader.MoveToElement();
          if (Reader.IsEmptyElement)
          {
            Reader.Skip();
            return o27;
          }
          Reader.ReadStartElement();
          Reader.MoveToContent();
          int whileIterations28 = 0;
          int readerCount29 = ReaderCount;
          while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
          {
            if (Reader.NodeType == System.Xml.XmlNodeType.Element)
            {
              if (!paramsRead[0] && ((object)Reader.LocalName == (object)id31_ConnectionType && (object)Reader.NamespaceURI == (object)id2_Item))
              {
                o27.ConnectionType = Read4_ConnectionTypeEnum(Reader.ReadElementString());
                paramsRead[0] = true;
              }
              else if (!paramsRead[1] && ((object)Reader.LocalName == (object)id32_Hostname && (object)Reader.NamespaceURI == (object)id2_Item))
              {
                o27.Hostname = Reader.ReadElementString();
                paramsRead[1] = true;
              }
              else if (!paramsRead[2] && ((object)Reader.LocalName == (object)id33_IPAddress && (object)Reader.NamespaceURI == (object)id2_Item))
              {
                o27.IPAddress = Reader.ReadElementString();
                paramsRead[2] = true;
              }
              else if (!paramsRead[3] && ((object)Reader.LocalName == (object)id34_UseAuxiliaryConnection && (object)Reader.NamespaceURI == (object)id2_Item))
              {
                // XmlConvert.ToBoolean accepts "true", "false", "1" and "0"; any other text
                // throws.
                o27.UseAuxiliaryConnection = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                paramsRead[3] = true;
              }
              else
              {
                UnknownNode((object)o27, @":ConnectionType, :Hostname, :IPAddress, :UseAuxiliaryConnection");
              }
            }
            else
            {
              UnknownNode((object)o27, @":ConnectionType, :Hostname, :IPAddress, :UseAuxiliaryConnection");
            }
            Reader.MoveToContent();
            CheckReaderCount(ref whileIterations28, ref readerCount29);
          }

          ReadEndElement();
          return o27;
        }

        /// <summary>
        /// Inverse of Write4. The comparison is exact and case-sensitive, and any other text,
        /// including an empty element, throws.
        /// </summary>
        UserControls.Method.ConnectionTypeEnum Read4_ConnectionTypeEnum(string s)
        {
          if (s == "ConnectionType_Hostname") return UserControls.Method.ConnectionTypeEnum.ConnectionType_Hostname;
          if (s == "ConnectionType_IPAddress") return UserControls.Method.ConnectionTypeEnum.ConnectionType_IPAddress;
          throw CreateUnknownConstantException(s, typeof(UserControls.Method.ConnectionTypeEnum));
        }

        /// <summary>
        /// Inverse of Write7: "NoLAN" and "IsCAP" map to NoLan and IsCap, while "nolan" or the
        /// member spelling "NoLan" throws.
        /// </summary>
        LANConfigEnum Read7_LANConfigEnum(string s)
        {
          if (s == "IsCAP") return LANConfigEnum.IsCap;
          if (s == "NoLAN") return LANConfigEnum.NoLan;
          throw CreateUnknownConstantException(s, typeof(LANConfigEnum));
        }

        /// <summary>
        /// Reads a ConnectionInfo element. When xsi:type names AuxiliaryConnectionInfoType, the
        /// read goes to Read5 with checkType false, because the type has already been examined
        /// here. This mirrors Write6, so an auxiliary object stored in ConnectionInfo keeps its
        /// runtime type through a round trip.
        /// </summary>
        ConnectionInfoType Read6_ConnectionInfoType(bool isNullable, bool checkType)
        {
          System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
          bool isNull = false;
          if (isNullable) isNull = ReadNull();

          if (checkType)
          {
            if (xsiType == null || ((System.Object)xsiType.Name == (System.Object)id35_ConnectionInfoType && (System.Object)xsiType.Namespace == (System.Object)id2_Item))
            { }
            else if ((System.Object)xsiType.Name == (System.Object)id30_AuxiliaryConnectionInfoType && (System.Object)xsiType.Namespace == (System.Object)id2_Item)
              return Read5_AuxiliaryConnectionInfoType(isNullable, false);
            else
              throw CreateUnknownTypeException(xsiType);
          }

          if (isNull) return null;
          ConnectionInfoType o20 = new ConnectionInfoType();
          // There are three slots, for ConnectionType, Hostname and IPAddress; a
          // UseAuxiliaryConnection child without the derived xsi:type is reported as unknown here.
          bool[] paramsRead = new bool[3];
          while (Reader.MoveToNextAttribute())
          {
            if (!IsXmlnsAttribute(Reader.Name))
            {
              UnknownNode((object)o20);
            }
          }

          Reader.MoveToElement();
          if (Reader.IsEmptyElement)
          {
            Reader.Skip();
            return o20;
          }
          Reader.ReadStartElement();
          Reader.MoveToContent();
          int whileIterations21 = 0;
          int readerCount22 = ReaderCount;
          while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
          {
            if (Reader.NodeType == System.Xml.XmlNodeType.Element)
            {
              if (!paramsRead[0] && ((object)Reader.LocalName == (object)id31_ConnectionType && (object)Reader.NamespaceURI == (object)id2_Item))
              {
                // By the time Read4 rejects unknown text and throws, ReadElementString has already
                // moved the reader past the element.
                o20.ConnectionType = Read4_ConnectionTypeEnum(Reader.ReadElementString());
                paramsRead[0] = true;
              }
              else if (!paramsRead[1] && ((object)Reader.LocalName == (object)id32_Hostname && (object)Reader.NamespaceURI == (object)id2_Item))
              {
                o20.Hostname = Reader.ReadElementString();
                paramsRead[1] = true;
              }
              else if (!paramsRead[2] && ((object)Reader.LocalName == (object)id33_IPAddress && (object)Reader.NamespaceURI == (object)id2_Item))
              {
                o20.IPAddress = Reader.ReadElementString();
                paramsRead[2] = true;
              }
              else
              {
                UnknownNode((object)o20, @":ConnectionType, :Hostname, :IPAddress");
              }
            }
            else
            {
              UnknownNode((object)o20, @":ConnectionType, :Hostname, :IPAddress");
            }
            Reader.MoveToContent();
            CheckReaderCount(ref whileIterations21, ref readerCount22);
          }

          ReadEndElement();
          return o20;
        }

        /// <summary>
        /// Reads one DiagTraceProperty element. The numeric fields go through XmlConvert, so they
        /// must use invariant formatting, for example "0.5" and not "0,5"; non-numeric text throws.
        /// </summary>
        UserControls.Method.SerializerDiagTraceProperty Read2_DiagTraceProperty(bool isNullable, bool checkType)
        {
          System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
          bool isNull = false;
          if (isNullable) isNull = ReadNull();

          if (checkType)
          {
            if (xsiType == null || ((System.Object)xsiType.Name == (System.Object)id36_DiagTraceProperty && (System.Object)xsiType.Namespace == (System.Object)id2_Item))
            { }
            else
              throw CreateUnknownTypeException(xsiType);
          }

          if (isNull) return null;
          UserControls.Method.SerializerDiagTraceProperty o5 = new UserControls.Method.SerializerDiagTraceProperty();
          bool[] paramsRead = new bool[4];
          while (Reader.MoveToNextAttribute())
          {
            if (!IsXmlnsAttribute(Reader.Name))
            {
              UnknownNode((object)o5);
            }
          }

          Reader.MoveToElement();
          if (Reader.IsEmptyElement)
          {
            Reader.Skip();
            return o5;
          }

          Reader.ReadStartElement();
          Reader.MoveToContent();
          int whileIterations6 = 0;
          int readerCount7 = ReaderCount;
          while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
          {
            if (Reader.NodeType == System.Xml.XmlNodeType.Element)
            {
              if (!paramsRead[0] && ((object)Reader.LocalName == (object)id37_RawdataChannel && (object)Reader.NamespaceURI == (object)id2_Item))
              {
                o5.RawdataChannel = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                paramsRead[0] = true;
              }
              else if (!paramsRead[1] && ((object)Reader.LocalName == (object)id38_TraceName && (object)Reader.NamespaceURI == (object)id2_Item))
              {
                o5.TraceName = Reader.ReadElementString();
                paramsRead[1] = true;
              }
              else if (!paramsRead[2] && ((object)Reader.LocalName == (object)id39_YAxisMultiplier && (object)Reader.NamespaceURI == (object)id2_Item))
              {
                o5.YAxisMultiplier = System.Xml.XmlConvert.ToDouble(Reader.ReadElementString());
                paramsRead[2] = true;
              }
              else if (!paramsRead[3] && ((object)Reader.LocalName == (object)id40_SampleInterval && (object)Reader.NamespaceURI == (object)id2_Item))
              {
                o5.SampleInterval = System.Xml.XmlConvert.ToDouble(Reader.ReadElementString());
                paramsRead[3] = true;
              }
              else
              {
                UnknownNode((object)o5, @":RawdataChannel, :TraceName, :YAxisMultiplier, :SampleInterval");
              }
            }
            else
            {
              UnknownNode((object)o5, @":RawdataChannel, :TraceName, :YAxisMultiplier, :SampleInterval");
            }
            Reader.MoveToContent();
            CheckReaderCount(ref whileIterations6, ref readerCount7);
          }

          ReadEndElement();
          return o5;
        }

        protected override void InitCallbacks()
        {
        }

        /// <summary>
        /// Atomizes every name that the reader compares against. A name used in a comparison but
        /// not added here would never match by reference, so a new element needs both a field and
        /// an entry here.
        /// </summary>
        protected override void InitIDs()
        {
          id32_Hostname = Reader.NameTable.Add(@"Hostname");
          id3_xsdName = Reader.NameTable.Add(@"xsdName");
          id35_ConnectionInfoType = Reader.NameTable.Add(@"ConnectionInfoType");
          id10_DiagTraceProperties = Reader.NameTable.Add(@"DiagTraceProperties");
          id29_HeadID = Reader.NameTable.Add(@"HeadID");
          id26_GenericValveNumPositions = Reader.NameTable.Add(@"GenericValveNumPositions");
          id21_IsRightValvePodInstalled = Reader.NameTable.Add(@"IsRightValvePodInstalled");
          id24_ValveHeadRight = Reader.NameTable.Add(@"ValveHeadRight");
          id31_ConnectionType = Reader.NameTable.Add(@"ConnectionType");
          id38_TraceName = Reader.NameTable.Add(@"TraceName");
          id14_FirmwareRevision = Reader.NameTable.Add(@"FirmwareRevision");
          id12_LANConfig = Reader.NameTable.Add(@"LANConfig");
          id4_schemaVersion = Reader.NameTable.Add(@"schemaVersion");
          id28_GenericValveMaxPressure = Reader.NameTable.Add(@"GenericValveMaxPressure");
          id13_AuxilaryConnectionInfo = Reader.NameTable.Add(@"AuxilaryConnectionInfo");
          id1_FlexCubeConfig = Reader.NameTable.Add(@"FlexCubeConfig");
          id19_IsRightValveInstalled = Reader.NameTable.Add(@"IsRightValveInstalled");
          id34_UseAuxiliaryConnection = Reader.NameTable.Add(@"UseAuxiliaryConnection");
          id39_YAxisMultiplier = Reader.NameTable.Add(@"YAxisMultiplier");
          id27_GenericValveNumPorts = Reader.NameTable.Add(@"GenericValveNumPorts");
          id23_ValveHeadLeft = Reader.NameTable.Add(@"ValveHeadLeft");
          // id2_Item is the namespace value that every element and attribute is checked against in
          // the ReadN methods.
          id2_Item = Reader.NameTable.Add(@"");
          id18_IsLeftValveInstalled = Reader.NameTable.Add(@"IsLeftValveInstalled");
          id33_IPAddress = Reader.NameTable.Add(@"IPAddress");
          id15_FirmwareRevisionOfHostedModule = Reader.NameTable.Add(@"FirmwareRevisionOfHostedModule");
          id9_ModuleDisplayType = Reader.NameTable.Add(@"ModuleDisplayType");
          id11_ConnectionInfo = Reader.NameTable.Add(@"ConnectionInfo");
          id22_IsPressureSensorInstalled = Reader.NameTable.Add(@"IsPressureSensorInstalled");
          id6_DisplayName = Reader.NameTable.Add(@"DisplayName");
          id30_AuxiliaryConnectionInfoType = Reader.NameTable.Add(@"AuxiliaryConnectionInfoType");
          id40_SampleInterval = Reader.NameTable.Add(@"SampleInterval");
          id5_schemaSI = Reader.NameTable.Add(@"schemaSI");
          id20_IsLeftValvePodInstalled = Reader.NameTable.Add(@"IsLeftValvePodInstalled");
          id37_RawdataChannel = Reader.NameTable.Add(@"RawdataChannel");
          id7_SerialNumber = Reader.NameTable.Add(@"SerialNumber");
          id16_IsPumpInstalled = Reader.NameTable.Add(@"IsPumpInstalled");
          id8_ModuleType = Reader.NameTable.Add(@"ModuleType");
          id25_FlexCubeValveInstalledType = Reader.NameTable.Add(@"FlexCubeValveInstalledType");
          id17_Item = Reader.NameTable.Add(@"IsSolventSelectionValveInstalled");
          id36_DiagTraceProperty = Reader.NameTable.Add(@"DiagTraceProperty");
        }
      }

      /// <summary>
      /// Supplies the concrete reader and writer; the base XmlSerializer creates one per
      /// Deserialize or Serialize call and passes it to the overrides in FlexCubeConfigSerializer.
      /// </summary>
      public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer
      {
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader()
        {
          return new Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeConfig.FlexCubeConfigSerializer.Content.XmlSerializationReaderFlexCubeConfig();
        }

        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter()
        {
          return new Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeConfig.FlexCubeConfigSerializer.Content.XmlSerializationWriterFlexCubeConfig();
        }
      }

      /// <summary>
      /// The serializer returned by Create. The casts in its Serialize and Deserialize overrides
      /// rely on XmlSerializer1 having created the matching writer and reader.
      /// </summary>
      public sealed class FlexCubeConfigSerializer : Content.XmlSerializer1
      {
        /// <summary>
        /// Only checks whether the reader, after moving to content, stands on a FlexCubeConfig
        /// start element; nothing beyond that tag is read.
        /// </summary>
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader)
        {
          return xmlReader.IsStartElement(@"FlexCubeConfig", @"");
        }

        /// <summary>
        /// A non-null object of another type fails with an invalid cast inside the writer; a null
        /// object produces the empty root element.
        /// </summary>
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer)
        {
          ((Content.XmlSerializationWriterFlexCubeConfig)writer).Write11_FlexCubeConfig(objectToSerialize);
        }

        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader)
        {
          return ((Content.XmlSerializationReaderFlexCubeConfig)reader).Read11_FlexCubeConfig();
        }
      }

      /// <summary>
      /// Exposes the same machinery through XmlSerializerImplementation. Each access to Reader or
      /// Writer returns a new instance, and the three tables map one type key to the entry method
      /// names and to a serializer instance.
      /// </summary>
      public class XmlSerializerContract : System.Xml.Serialization.XmlSerializerImplementation
      {
        public override System.Xml.Serialization.XmlSerializationReader Reader { get { return new Content.XmlSerializationReaderFlexCubeConfig(); } }

        public override System.Xml.Serialization.XmlSerializationWriter Writer { get { return new Content.XmlSerializationWriterFlexCubeConfig(); } }

        /// <summary>
        /// Built on the first access to ReadMethods and reused afterward.
        /// </summary>
        System.Collections.Hashtable readMethods = null;

        public override System.Collections.Hashtable ReadMethods
        {
          get
          {
            if (readMethods == null)
            {
              System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
              // The value names the reader method that reads the root element.
              _tmp[@"Agilent.LCDrivers.FlexCube.Serializer.FlexCubeConfig:::False:"] = @"Read11_FlexCubeConfig";
              if (readMethods == null) readMethods = _tmp;
            }
            return readMethods;
          }
        }

        System.Collections.Hashtable writeMethods = null;

        public override System.Collections.Hashtable WriteMethods
        {
          get
          {
            if (writeMethods == null)
            {
              System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
              // The value names the writer method that writes the root element.
              _tmp[@"Agilent.LCDrivers.FlexCube.Serializer.FlexCubeConfig:::False:"] = @"Write11_FlexCubeConfig";
              if (writeMethods == null) writeMethods = _tmp;
            }
            return writeMethods;
          }
        }

        System.Collections.Hashtable typedSerializers = null;

        public override System.Collections.Hashtable TypedSerializers
        {
          get
          {
            if (typedSerializers == null)
            {
              System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
              // Holds one FlexCubeConfigSerializer instance, which is shared by every caller of
              // this contract instance.
              _tmp.Add(@"Agilent.LCDrivers.FlexCube.Serializer.FlexCubeConfig:::False:", new Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeConfig.FlexCubeConfigSerializer.Content.FlexCubeConfigSerializer());
              if (typedSerializers == null) typedSerializers = _tmp;
            }
            return typedSerializers;
          }
        }

        /// <summary>
        /// Returns true only for the FlexCubeConfig type itself; GetSerializer below uses the same
        /// test and returns null for any other type.
        /// </summary>
        public override System.Boolean CanSerialize(System.Type type)
        {
          if (type == typeof(FlexCubeConfig)) return true;
          return false;
        }

        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type)
        {
          if (type == typeof(FlexCubeConfig)) return new Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeConfig.FlexCubeConfigSerializer.Content.FlexCubeConfigSerializer();
          return null;
        }
      }
    }
    #endregion
  }
}
