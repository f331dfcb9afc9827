/*
 * Turns XML elements into method-step objects: current, charge, pressure, absorbance and spectrum
 * measurements, reset and wait events, a plain wait, a gradient start, and line set and line scan
 * steps. Each reader is entered with the shared Reader of the XmlSerializationReader base on the
 * element's start tag and leaves it just past that element, so a caller can go straight on to the
 * next sibling. The flow is always the same: an optional xsi:type check and xsi:nil handling, then
 * the ObjectID attribute, then a loop that matches child elements by name and namespace and hands
 * anything else to UnknownNode. A per-call paramsRead array lets each attribute or child be taken
 * at most once, in any order. CheckReaderCount stops the child loop if the reader stops advancing.
 */
using System;
using System.Xml.Serialization;
using System.Xml;

using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.Pump;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.AmperometricDetector;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.Gradient;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Lumen.AbsorbanceDetector;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.RemoteBox;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Events;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.General;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod
{
	public static partial class FlexCubeMethodSerializer
	{
		private static partial class Content
		{
			public partial class XmlSerializationReaderFlexCubeMethod: System.Xml.Serialization.XmlSerializationReader {
		/// <summary>
		/// Reads one element into a SerializerMeasureCurrent, filling ObjectID, Parallel, Index
		/// (matched by id_DetectorIndex) and Time. When isNullable is true, an xsi:nil element
		/// yields null. When checkType is true, an xsi:type naming some other type throws instead
		/// of being read as this one.
		/// </summary>
		private Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.AmperometricDetector.SerializerMeasureCurrent Read150_MeasureCurrent(bool isNullable, bool checkType) {
			// The xsi:type is only looked up when checkType is set. With checkType off, xsiType
			// stays null and the later check is skipped, so any xsi:type on the element is
			// ignored.
			System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
			bool isNull = false;
			if (isNullable) isNull = ReadNull();
			// The check passes if xsi:type is absent or if both its name and namespace match.
			// Anything else throws CreateUnknownTypeException. It runs before the null return, so
			// a nil element carrying a wrong xsi:type still throws.
			if (checkType) { if (xsiType == null || (xsiType.Name == id_MeasureCurrent && xsiType.Namespace == id2_Item)) { ; } else throw CreateUnknownTypeException(xsiType);}
			 // ReadNull has already consumed a nil element, so returning here leaves the reader
			 // past it, just as a normal read would.
			 if (isNull) return null; 
			// The object is created before any content is read, so properties missing from the XML
			// keep whatever defaults the class gives them.
			Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.AmperometricDetector.SerializerMeasureCurrent ob = new Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.AmperometricDetector.SerializerMeasureCurrent();
			// Slot 1 marks the ObjectID attribute, and slots 0, 2 and 3 mark the Parallel, Index
			// and Time children. Once a slot is set, a repeated name falls through to UnknownNode
			// instead of overwriting the first value.
			System.Boolean[] paramsRead = new System.Boolean[4];
			// Walks every attribute on the start tag. ObjectID is stored as raw text without
			// conversion.
			while (Reader.MoveToNextAttribute()) {
				if (!paramsRead[1] && (Reader.LocalName == id57_ObjectID && Reader.NamespaceURI == id2_Item)) {
					ob.ObjectID = Reader.Value;
					paramsRead[1] = true;
				}
				else if (!IsXmlnsAttribute(Reader.Name)) {
					// Namespace declarations are passed over silently. Any other attribute is
					// reported through UnknownNode, with the expected name given for diagnostics,
					// and is otherwise ignored.
					UnknownNode((object)ob, @":ObjectID");
				}
			}
			// Moves back from the attribute list to the element node, which IsEmptyElement and
			// ReadStartElement both need as their position.
			Reader.MoveToElement();
			// For a self-closing tag, Skip steps past it and the object is returned with only its
			// attribute values set.
			if (Reader.IsEmptyElement) {
				Reader.Skip();
				return ob;
			}
			// Consumes the start tag so the loop begins at the first child node.
			Reader.ReadStartElement();
			// These two counters feed CheckReaderCount, which compares the reader's position
			// across passes to catch a loop that no longer moves forward.
			int whileIterations7 = 0;
			int readerCount7 = ReaderCount;
			// Ends at this element's own end tag, or at end of input if the document is cut short.
			// Children may appear in any order.
			while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
				if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
					if (!paramsRead[0] && (Reader.LocalName == id58_Parallel && Reader.NamespaceURI == id2_Item)) {
						// XmlConvert.ToBoolean accepts true, false, 1 or 0, so element text 1 sets
						// Parallel to true. Any other text throws FormatException out of this
						// method.
						ob.Parallel = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
						paramsRead[0] = true;
					}
					else if (!paramsRead[2] && (Reader.LocalName == id_DetectorIndex && Reader.NamespaceURI == id2_Item)) {
						// Parses the child's content as an xs:int and moves past its end tag.
						// Non-numeric text throws.
						ob.Index = Reader.ReadElementContentAsInt();
						paramsRead[2] = true;
					}
					else if (!paramsRead[3] && (Reader.LocalName == id58_Time && Reader.NamespaceURI == id2_Item)) {
						// The parse is culture-invariant: text 12.5 gives 12.5 on any machine
						// locale, while 12,5 throws FormatException.
						ob.Time = System.Xml.XmlConvert.ToDouble(Reader.ReadElementString());
						paramsRead[3] = true;
					}
					else {
						// A child whose name is not matched, or whose slot is already set, goes to
						// UnknownNode, which skips it. The string only names expected children for
						// the report.
						UnknownNode((object)ob, @":Parallel, :Index"); 
					}
				}
				else {
					// Text, comments and other non-element nodes between the children take the
					// same path, so the loop still advances past them.
					UnknownNode((object)ob, @":Parallel, :Index");
				}
				// Runs once per pass, so a stalled reader ends in an exception rather than an
				// endless loop.
				CheckReaderCount(ref whileIterations7, ref readerCount7);
			}
			// Consumes the end tag, leaving the reader on whatever follows this element for the
			// caller.
			ReadEndElement();
			return ob;
		}

		/// <summary>
		/// Reads a SerializerMeasureCharge with the same layout as the current reader above: an
		/// ObjectID attribute and Parallel, Index (matched by id_DetectorIndex) and Time children.
		/// Only the xsi:type name checked, id_MeasureCharge, differs.
		/// </summary>
		private Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.AmperometricDetector.SerializerMeasureCharge Read150_MeasureCharge(bool isNullable, bool checkType) {
			System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
			bool isNull = false;
			if (isNullable) isNull = ReadNull();
			if (checkType) { if (xsiType == null || (xsiType.Name == id_MeasureCharge && xsiType.Namespace == id2_Item)) { ; } else throw CreateUnknownTypeException(xsiType);}
			 // As before, null is returned only for an xsi:nil element when isNullable was true
			 // and any type check has passed.
			 if (isNull) return null; 
			Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.AmperometricDetector.SerializerMeasureCharge ob = new Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.AmperometricDetector.SerializerMeasureCharge();
			System.Boolean[] paramsRead = new System.Boolean[4];
			while (Reader.MoveToNextAttribute()) {
				if (!paramsRead[1] && (Reader.LocalName == id57_ObjectID && Reader.NamespaceURI == id2_Item)) {
					ob.ObjectID = Reader.Value;
					paramsRead[1] = true;
				}
				else if (!IsXmlnsAttribute(Reader.Name)) {
					UnknownNode((object)ob, @":ObjectID");
				}
			}
			Reader.MoveToElement();
			// An empty element yields a SerializerMeasureCharge with Parallel, Index and Time left
			// at their defaults.
			if (Reader.IsEmptyElement) {
				Reader.Skip();
				return ob;
			}
			Reader.ReadStartElement();
			int whileIterations13 = 0;
			int readerCount13 = ReaderCount;
			while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
				if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
					if (!paramsRead[0] && (Reader.LocalName == id58_Parallel && Reader.NamespaceURI == id2_Item)) {
						ob.Parallel = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
						paramsRead[0] = true;
					}
					else if (!paramsRead[2] && (Reader.LocalName == id_DetectorIndex && Reader.NamespaceURI == id2_Item)) {
						// A value beyond the Int32 range, such as 3000000000, throws rather than
						// wrapping.
						ob.Index = Reader.ReadElementContentAsInt();
						paramsRead[2] = true;
					}
					else if (!paramsRead[3] && (Reader.LocalName == id58_Time && Reader.NamespaceURI == id2_Item)) {
						// Time is taken from the child named by id58_Time, which every reader here
						// shares.
						ob.Time = System.Xml.XmlConvert.ToDouble(Reader.ReadElementString());
						paramsRead[3] = true;
					}
					else {
						UnknownNode((object)ob, @":Parallel, :Index"); 
					}
				}
				else {
					UnknownNode((object)ob, @":Parallel, :Index");
				}
				CheckReaderCount(ref whileIterations13, ref readerCount13);
			}
			ReadEndElement();
			return ob;
		}

		/// <summary>
		/// Reads a SerializerMeasurePressure from the pump namespace. It differs from the detector
		/// readers only in taking Index from the child named by id_PumpIndex.
		/// </summary>
		private Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.Pump.SerializerMeasurePressure Read150_MeasurePressure(bool isNullable, bool checkType) {
			System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
			bool isNull = false;
			if (isNullable) isNull = ReadNull();
			// With checkType set, an element whose xsi:type names id_MeasureCurrent fails here,
			// even though its children would match.
			if (checkType) { if (xsiType == null || (xsiType.Name == id_MeasurePressure && xsiType.Namespace == id2_Item)) { ; } else throw CreateUnknownTypeException(xsiType);}
			 if (isNull) return null; 
			Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.Pump.SerializerMeasurePressure ob = new Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.Pump.SerializerMeasurePressure();
			System.Boolean[] paramsRead = new System.Boolean[4];
			while (Reader.MoveToNextAttribute()) {
				if (!paramsRead[1] && (Reader.LocalName == id57_ObjectID && Reader.NamespaceURI == id2_Item)) {
					ob.ObjectID = Reader.Value;
					paramsRead[1] = true;
				}
				else if (!IsXmlnsAttribute(Reader.Name)) {
					UnknownNode((object)ob, @":ObjectID");
				}
			}
			Reader.MoveToElement();
			if (Reader.IsEmptyElement) {
				Reader.Skip();
				return ob;
			}
			Reader.ReadStartElement();
			int whileIterations19 = 0;
			int readerCount19 = ReaderCount;
			while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
				if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
					if (!paramsRead[0] && (Reader.LocalName == id58_Parallel && Reader.NamespaceURI == id2_Item)) {
						ob.Parallel = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
						paramsRead[0] = true;
					}
					else if (!paramsRead[2] && (Reader.LocalName == id_PumpIndex && Reader.NamespaceURI == id2_Item)) {
						ob.Index = Reader.ReadElementContentAsInt();
						paramsRead[2] = true;
					}
					else if (!paramsRead[3] && (Reader.LocalName == id58_Time && Reader.NamespaceURI == id2_Item)) {
						ob.Time = System.Xml.XmlConvert.ToDouble(Reader.ReadElementString());
						paramsRead[3] = true;
					}
					else {
						UnknownNode((object)ob, @":Parallel, :Index"); 
					}
				}
				else {
					UnknownNode((object)ob, @":Parallel, :Index");
				}
				CheckReaderCount(ref whileIterations19, ref readerCount19);
			}
			ReadEndElement();
			return ob;
		}

		/// <summary>
		/// Reads a SerializerMeasureAbsorbance. In place of an index, its third child is Channel,
		/// matched by id_Channel. Parallel, Time and the ObjectID attribute are handled as in the
		/// other readers.
		/// </summary>
		private Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Lumen.AbsorbanceDetector.SerializerMeasureAbsorbance Read150_MeasureAbsorbance(bool isNullable, bool checkType) {
			System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
			bool isNull = false;
			if (isNullable) isNull = ReadNull();
			if (checkType) { if (xsiType == null || (xsiType.Name == id_MeasureAbsorbance && xsiType.Namespace == id2_Item)) { ; } else throw CreateUnknownTypeException(xsiType);}
			 if (isNull) return null; 
			Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Lumen.AbsorbanceDetector.SerializerMeasureAbsorbance ob = new Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Lumen.AbsorbanceDetector.SerializerMeasureAbsorbance();
			System.Boolean[] paramsRead = new System.Boolean[4];
			while (Reader.MoveToNextAttribute()) {
				if (!paramsRead[1] && (Reader.LocalName == id57_ObjectID && Reader.NamespaceURI == id2_Item)) {
					ob.ObjectID = Reader.Value;
					paramsRead[1] = true;
				}
				else if (!IsXmlnsAttribute(Reader.Name)) {
					UnknownNode((object)ob, @":ObjectID");
				}
			}
			Reader.MoveToElement();
			// An empty element returns with Channel, Parallel and Time at their defaults.
			if (Reader.IsEmptyElement) {
				Reader.Skip();
				return ob;
			}
			Reader.ReadStartElement();
			int whileIterations25 = 0;
			int readerCount25 = ReaderCount;
			while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
				if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
					if (!paramsRead[0] && (Reader.LocalName == id58_Parallel && Reader.NamespaceURI == id2_Item)) {
						ob.Parallel = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
						paramsRead[0] = true;
					}
					else if (!paramsRead[2] && (Reader.LocalName == id_Channel && Reader.NamespaceURI == id2_Item)) {
						// Channel is parsed as an xs:int. For example, text 2 sets Channel to 2,
						// and text 2.0 throws.
						ob.Channel = Reader.ReadElementContentAsInt();
						paramsRead[2] = true;
					}
					else if (!paramsRead[3] && (Reader.LocalName == id58_Time && Reader.NamespaceURI == id2_Item)) {
						ob.Time = System.Xml.XmlConvert.ToDouble(Reader.ReadElementString());
						paramsRead[3] = true;
					}
					else {
						UnknownNode((object)ob, @":Parallel, :Channel"); 
					}
				}
				else {
					UnknownNode((object)ob, @":Parallel, :Channel");
				}
				CheckReaderCount(ref whileIterations25, ref readerCount25);
			}
			ReadEndElement();
			return ob;
		}

		/// <summary>
		/// Reads a SerializerMeasureSpectrum. Besides ObjectID, only the Parallel and Time children
		/// are matched; any other child, including one named by id_Channel, goes to UnknownNode.
		/// </summary>
		private Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Lumen.AbsorbanceDetector.SerializerMeasureSpectrum Read150_MeasureSpectrum(bool isNullable, bool checkType) {
			System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
			bool isNull = false;
			if (isNullable) isNull = ReadNull();
			if (checkType) { if (xsiType == null || (xsiType.Name == id_MeasureSpectrum && xsiType.Namespace == id2_Item)) { ; } else throw CreateUnknownTypeException(xsiType);}
			 if (isNull) return null; 
			Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Lumen.AbsorbanceDetector.SerializerMeasureSpectrum ob = new Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Lumen.AbsorbanceDetector.SerializerMeasureSpectrum();
			System.Boolean[] paramsRead = new System.Boolean[4];
			while (Reader.MoveToNextAttribute()) {
				if (!paramsRead[1] && (Reader.LocalName == id57_ObjectID && Reader.NamespaceURI == id2_Item)) {
					ob.ObjectID = Reader.Value;
					paramsRead[1] = true;
				}
				else if (!IsXmlnsAttribute(Reader.Name)) {
					UnknownNode((object)ob, @":ObjectID");
				}
			}
			Reader.MoveToElement();
			if (Reader.IsEmptyElement) {
				Reader.Skip();
				return ob;
			}
			Reader.ReadStartElement();
			int whileIterations31 = 0;
			int readerCount31 = ReaderCount;
			// The same loop shape: each pass either fills one property or skips one node, then is
			// checked for progress.
			while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
				if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
					if (!paramsRead[0] && (Reader.LocalName == id58_Parallel && Reader.NamespaceURI == id2_Item)) {
						ob.Parallel = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
						paramsRead[0] = true;
					}
					else if (!paramsRead[3] && (Reader.LocalName == id58_Time && Reader.NamespaceURI == id2_Item)) {
						// Time is tracked in slot 3 here, as in the four-slot readers above.
						ob.Time = System.Xml.XmlConvert.ToDouble(Reader.ReadElementString());
						paramsRead[3] = true;
					}
					else {
						UnknownNode((object)ob, @":Parallel, :Channel"); 
					}
				}
				else {
					UnknownNode((object)ob, @":Parallel, :Channel");
				}
				CheckReaderCount(ref whileIterations31, ref readerCount31);
			}
			ReadEndElement();
			return ob;
		}

		/// <summary>
		/// Reads a SerializerEventReset, whose only own field is Name, matched by
		/// id_EventReset_Name and kept as a string.
		/// </summary>
		private Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Events.SerializerEventReset Read150_EventReset(bool isNullable, bool checkType) {
			System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
			bool isNull = false;
			if (isNullable) isNull = ReadNull();
			// Matches on id_EventReset. An EventWait xsi:type is rejected here even though the two
			// layouts are alike.
			if (checkType) { if (xsiType == null || (xsiType.Name == id_EventReset && xsiType.Namespace == id2_Item)) { ; } else throw CreateUnknownTypeException(xsiType);}
			 if (isNull) return null; 
			Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Events.SerializerEventReset ob = new Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Events.SerializerEventReset();
			System.Boolean[] paramsRead = new System.Boolean[4];
			while (Reader.MoveToNextAttribute()) {
				if (!paramsRead[1] && (Reader.LocalName == id57_ObjectID && Reader.NamespaceURI == id2_Item)) {
					ob.ObjectID = Reader.Value;
					paramsRead[1] = true;
				}
				else if (!IsXmlnsAttribute(Reader.Name)) {
					UnknownNode((object)ob, @":ObjectID");
				}
			}
			Reader.MoveToElement();
			if (Reader.IsEmptyElement) {
				Reader.Skip();
				return ob;
			}
			Reader.ReadStartElement();
			int whileIterations37 = 0;
			int readerCount37 = ReaderCount;
			while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
				if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
					if (!paramsRead[0] && (Reader.LocalName == id58_Parallel && Reader.NamespaceURI == id2_Item)) {
						ob.Parallel = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
						paramsRead[0] = true;
					}
					else if (!paramsRead[2] && (Reader.LocalName == id_EventReset_Name && Reader.NamespaceURI == id2_Item)) {
						// No conversion is applied to Name. An element holding nested elements
						// makes ReadElementString throw XmlException.
						ob.Name = Reader.ReadElementString();
						paramsRead[2] = true;
					}
					else if (!paramsRead[3] && (Reader.LocalName == id58_Time && Reader.NamespaceURI == id2_Item)) {
						ob.Time = System.Xml.XmlConvert.ToDouble(Reader.ReadElementString());
						paramsRead[3] = true;
					}
					else {
						UnknownNode((object)ob, @":Parallel, :Name"); 
					}
				}
				else {
					UnknownNode((object)ob, @":Parallel, :Name");
				}
				CheckReaderCount(ref whileIterations37, ref readerCount37);
			}
			ReadEndElement();
			return ob;
		}

		/// <summary>
		/// Reads a SerializerEventWait the same way the reset reader does. The two differ only in
		/// the type name checked and the name field, id_EventWait_Name.
		/// </summary>
		private Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Events.SerializerEventWait Read150_EventWait(bool isNullable, bool checkType) {
			System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
			bool isNull = false;
			if (isNullable) isNull = ReadNull();
			if (checkType) { if (xsiType == null || (xsiType.Name == id_EventWait && xsiType.Namespace == id2_Item)) { ; } else throw CreateUnknownTypeException(xsiType);}
			 if (isNull) return null; 
			Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Events.SerializerEventWait ob = new Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Events.SerializerEventWait();
			System.Boolean[] paramsRead = new System.Boolean[4];
			while (Reader.MoveToNextAttribute()) {
				if (!paramsRead[1] && (Reader.LocalName == id57_ObjectID && Reader.NamespaceURI == id2_Item)) {
					ob.ObjectID = Reader.Value;
					paramsRead[1] = true;
				}
				else if (!IsXmlnsAttribute(Reader.Name)) {
					UnknownNode((object)ob, @":ObjectID");
				}
			}
			Reader.MoveToElement();
			if (Reader.IsEmptyElement) {
				Reader.Skip();
				return ob;
			}
			Reader.ReadStartElement();
			int whileIterations43 = 0;
			int readerCount43 = ReaderCount;
			while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
				if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
					if (!paramsRead[0] && (Reader.LocalName == id58_Parallel && Reader.NamespaceURI == id2_Item)) {
						ob.Parallel = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
						paramsRead[0] = true;
					}
					else if (!paramsRead[2] && (Reader.LocalName == id_EventWait_Name && Reader.NamespaceURI == id2_Item)) {
						// Name is stored as plain element text. A second Name child is skipped
						// because slot 2 is already set.
						ob.Name = Reader.ReadElementString();
						paramsRead[2] = true;
					}
					else if (!paramsRead[3] && (Reader.LocalName == id58_Time && Reader.NamespaceURI == id2_Item)) {
						ob.Time = System.Xml.XmlConvert.ToDouble(Reader.ReadElementString());
						paramsRead[3] = true;
					}
					else {
						UnknownNode((object)ob, @":Parallel, :Name"); 
					}
				}
				else {
					UnknownNode((object)ob, @":Parallel, :Name");
				}
				CheckReaderCount(ref whileIterations43, ref readerCount43);
			}
			ReadEndElement();
			return ob;
		}

		/// <summary>
		/// Reads a SerializerWait, whose own field is WaitTime, a double, kept separate from the
		/// shared Time child.
		/// </summary>
		private Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.General.SerializerWait Read150_Wait(bool isNullable, bool checkType) {
			System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
			bool isNull = false;
			if (isNullable) isNull = ReadNull();
			if (checkType) { if (xsiType == null || (xsiType.Name == id_Wait && xsiType.Namespace == id2_Item)) { ; } else throw CreateUnknownTypeException(xsiType);}
			 if (isNull) return null; 
			Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.General.SerializerWait ob = new Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.General.SerializerWait();
			System.Boolean[] paramsRead = new System.Boolean[4];
			while (Reader.MoveToNextAttribute()) {
				if (!paramsRead[1] && (Reader.LocalName == id57_ObjectID && Reader.NamespaceURI == id2_Item)) {
					ob.ObjectID = Reader.Value;
					paramsRead[1] = true;
				}
				else if (!IsXmlnsAttribute(Reader.Name)) {
					UnknownNode((object)ob, @":ObjectID");
				}
			}
			Reader.MoveToElement();
			if (Reader.IsEmptyElement) {
				Reader.Skip();
				return ob;
			}
			Reader.ReadStartElement();
			int whileIterations49 = 0;
			int readerCount49 = ReaderCount;
			while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
				if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
					if (!paramsRead[0] && (Reader.LocalName == id58_Parallel && Reader.NamespaceURI == id2_Item)) {
						ob.Parallel = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
						paramsRead[0] = true;
					}
					else if (!paramsRead[2] && (Reader.LocalName == id_Wait_WaitTime && Reader.NamespaceURI == id2_Item)) {
						// ReadElementContentAsDouble parses xs:double invariantly and moves past
						// the end tag. For example, text 2.5 sets WaitTime to 2.5.
						ob.WaitTime = Reader.ReadElementContentAsDouble();
						paramsRead[2] = true;
					}
					else if (!paramsRead[3] && (Reader.LocalName == id58_Time && Reader.NamespaceURI == id2_Item)) {
						// Time and WaitTime are filled independently; neither value is derived
						// from the other here.
						ob.Time = System.Xml.XmlConvert.ToDouble(Reader.ReadElementString());
						paramsRead[3] = true;
					}
					else {
						UnknownNode((object)ob, @":Parallel, :WaitTime"); 
					}
				}
				else {
					UnknownNode((object)ob, @":Parallel, :WaitTime");
				}
				CheckReaderCount(ref whileIterations49, ref readerCount49);
			}
			ReadEndElement();
			return ob;
		}

		/// <summary>
		/// Reads a SerializerStartGradient, which has no children beyond Parallel and Time.
		/// </summary>
		private Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.Gradient.SerializerStartGradient Read150_StartGradient(bool isNullable, bool checkType) {
			System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
			bool isNull = false;
			if (isNullable) isNull = ReadNull();
			if (checkType) { if (xsiType == null || (xsiType.Name == id_StartGradient && xsiType.Namespace == id2_Item)) { ; } else throw CreateUnknownTypeException(xsiType);}
			 if (isNull) return null; 
			Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.Gradient.SerializerStartGradient ob = new Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.Gradient.SerializerStartGradient();
			// Only three slots: 0 for Parallel, 1 for ObjectID and 2 for Time, so Time sits in
			// slot 2 here rather than slot 3.
			System.Boolean[] paramsRead = new System.Boolean[3];
			while (Reader.MoveToNextAttribute()) {
				if (!paramsRead[1] && (Reader.LocalName == id57_ObjectID && Reader.NamespaceURI == id2_Item)) {
					ob.ObjectID = Reader.Value;
					paramsRead[1] = true;
				}
				else if (!IsXmlnsAttribute(Reader.Name)) {
					UnknownNode((object)ob, @":ObjectID");
				}
			}
			Reader.MoveToElement();
			if (Reader.IsEmptyElement) {
				Reader.Skip();
				return ob;
			}
			Reader.ReadStartElement();
			int whileIterations55 = 0;
			int readerCount55 = ReaderCount;
			while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
				if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
					if (!paramsRead[0] && (Reader.LocalName == id58_Parallel && Reader.NamespaceURI == id2_Item)) {
						ob.Parallel = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
						paramsRead[0] = true;
					}
					else if (!paramsRead[2] && (Reader.LocalName == id58_Time && Reader.NamespaceURI == id2_Item)) {
						// Time is marked in slot 2 to match this reader's shorter array.
						ob.Time = System.Xml.XmlConvert.ToDouble(Reader.ReadElementString());
						paramsRead[2] = true;
					}
					else {
						UnknownNode((object)ob, @":Parallel"); 
					}
				}
				else {
					UnknownNode((object)ob, @":Parallel");
				}
				CheckReaderCount(ref whileIterations55, ref readerCount55);
			}
			ReadEndElement();
			return ob;
		}

		/// <summary>
		/// Reads a SerializerSetLines with four children besides ObjectID: Index, OutputSignal,
		/// PulseLength and Time, in any order.
		/// </summary>
		private Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.RemoteBox.SerializerSetLines Read150_SetLines(bool isNullable, bool checkType) {
			System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
			bool isNull = false;
			if (isNullable) isNull = ReadNull();
			if (checkType) { if (xsiType == null || (xsiType.Name == id_SetLines && xsiType.Namespace == id2_Item)) { ; } else throw CreateUnknownTypeException(xsiType);}
			 if (isNull) return null; 
			Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.RemoteBox.SerializerSetLines ob = new Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.RemoteBox.SerializerSetLines();
			// Six slots: 0 Parallel, 1 ObjectID, 2 Index, 3 OutputSignal, 4 PulseLength, 5 Time.
			System.Boolean[] paramsRead = new System.Boolean[6];
			while (Reader.MoveToNextAttribute()) {
				if (!paramsRead[1] && (Reader.LocalName == id57_ObjectID && Reader.NamespaceURI == id2_Item)) {
					ob.ObjectID = Reader.Value;
					paramsRead[1] = true;
				}
				else if (!IsXmlnsAttribute(Reader.Name)) {
					UnknownNode((object)ob, @":ObjectID");
				}
			}
			Reader.MoveToElement();
			if (Reader.IsEmptyElement) {
				Reader.Skip();
				return ob;
			}
			Reader.ReadStartElement();
			int whileIterations61 = 0;
			int readerCount61 = ReaderCount;
			while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
				if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
					if (!paramsRead[0] && (Reader.LocalName == id58_Parallel && Reader.NamespaceURI == id2_Item)) {
						ob.Parallel = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
						paramsRead[0] = true;
					}
					else if (!paramsRead[2] && (Reader.LocalName == id_SetLinesIndex && Reader.NamespaceURI == id2_Item)) {
						// XmlConvert.ToInt32 trims surrounding whitespace and allows a sign, so
						// text " 7 " gives 7, and text 7.5 throws FormatException.
						ob.Index = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
						paramsRead[2] = true;
					}
					else if (!paramsRead[3] && (Reader.LocalName == id_SetLinesOutputSignal && Reader.NamespaceURI == id2_Item)) {
						// OutputSignal is kept as the raw element text, with no validation here.
						ob.OutputSignal = Reader.ReadElementString();
						paramsRead[3] = true;
					}
					else if (!paramsRead[4] && (Reader.LocalName == id_SetLinesPulseLength && Reader.NamespaceURI == id2_Item)) {
						// PulseLength uses the same integer parse as Index. Values outside the
						// Int32 range throw.
						ob.PulseLength = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
						paramsRead[4] = true;
					}
					else if (!paramsRead[5] && (Reader.LocalName == id58_Time && Reader.NamespaceURI == id2_Item)) {
						// Time is last in this reader's array, at slot 5.
						ob.Time = System.Xml.XmlConvert.ToDouble(Reader.ReadElementString());
						paramsRead[5] = true;
					}
					else {
						UnknownNode((object)ob, @":Parallel, :Index, :OutputSignal, :PulseLength"); 
					}
				}
				else {
					UnknownNode((object)ob, @":Parallel, :Index, :OutputSignal, :PulseLength");
				}
				CheckReaderCount(ref whileIterations61, ref readerCount61);
			}
			ReadEndElement();
			return ob;
		}

		/// <summary>
		/// Reads a SerializerScanLines with five children besides ObjectID: Index, InputSignal,
		/// TimeOut, UseTimeOut and Time.
		/// </summary>
		private Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.RemoteBox.SerializerScanLines Read150_ScanLines(bool isNullable, bool checkType) {
			System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
			bool isNull = false;
			if (isNullable) isNull = ReadNull();
			if (checkType) { if (xsiType == null || (xsiType.Name == id_ScanLines && xsiType.Namespace == id2_Item)) { ; } else throw CreateUnknownTypeException(xsiType);}
			 if (isNull) return null; 
			Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.RemoteBox.SerializerScanLines ob = new Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.RemoteBox.SerializerScanLines();
			// Seven slots: 0 Parallel, 1 ObjectID, 2 Index, 3 InputSignal, 4 TimeOut, 5
			// UseTimeOut, 6 Time.
			System.Boolean[] paramsRead = new System.Boolean[7];
			while (Reader.MoveToNextAttribute()) {
				if (!paramsRead[1] && (Reader.LocalName == id57_ObjectID && Reader.NamespaceURI == id2_Item)) {
					ob.ObjectID = Reader.Value;
					paramsRead[1] = true;
				}
				else if (!IsXmlnsAttribute(Reader.Name)) {
					UnknownNode((object)ob, @":ObjectID");
				}
			}
			Reader.MoveToElement();
			if (Reader.IsEmptyElement) {
				Reader.Skip();
				return ob;
			}
			Reader.ReadStartElement();
			int whileIterations67 = 0;
			int readerCount67 = ReaderCount;
			while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
				if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
					if (!paramsRead[0] && (Reader.LocalName == id58_Parallel && Reader.NamespaceURI == id2_Item)) {
						ob.Parallel = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
						paramsRead[0] = true;
					}
					else if (!paramsRead[2] && (Reader.LocalName == id_ScanLinesIndex && Reader.NamespaceURI == id2_Item)) {
						ob.Index = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
						paramsRead[2] = true;
					}
					else if (!paramsRead[3] && (Reader.LocalName == id_ScanLinesInputSignal && Reader.NamespaceURI == id2_Item)) {
						// InputSignal is stored as raw element text.
						ob.InputSignal = Reader.ReadElementString();
						paramsRead[3] = true;
					}
					else if (!paramsRead[4] && (Reader.LocalName == id_ScanLinesTimeOut && Reader.NamespaceURI == id2_Item)) {
						// TimeOut is parsed culture-invariantly as a double. For example, text 30
						// gives 30.0.
						ob.TimeOut = System.Xml.XmlConvert.ToDouble(Reader.ReadElementString());
						paramsRead[4] = true;
					}
					else if (!paramsRead[5] && (Reader.LocalName == id_ScanLinesUseTimeOut && Reader.NamespaceURI == id2_Item)) {
						// UseTimeOut is read on its own. The reader sets TimeOut whether or not
						// this flag is present or true.
						ob.UseTimeOut = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
						paramsRead[5] = true;
					}
					else if (!paramsRead[6] && (Reader.LocalName == id58_Time && Reader.NamespaceURI == id2_Item)) {
						ob.Time = System.Xml.XmlConvert.ToDouble(Reader.ReadElementString());
						paramsRead[6] = true;
					}
					else {
						UnknownNode((object)ob, @":Parallel, :Index, :InputSignal, :TimeOut"); 
					}
				}
				else {
					UnknownNode((object)ob, @":Parallel, :Index, :InputSignal, :TimeOut");
				}
				// The progress check guards this longer loop just as it does the shorter ones.
				CheckReaderCount(ref whileIterations67, ref readerCount67);
			}
			// After the end tag, the reader sits on the node after this element, ready for the
			// caller's next read.
			ReadEndElement();
			return ob;
		}
	}
	}
	}
}
