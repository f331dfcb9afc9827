/*
 * Turns timetable XML into serializer objects, as part of a reader derived from
 * XmlSerializationReader. Read12_MethodBaseTypeTimetable reads the container element and passes
 * each TimetableEntry child to Read2_TimeTableEntryBaseType. That method uses the entry's xsi:type
 * to pick a per-step reader such as Read150_Injector or Read150_AliasFill. Every per-step reader
 * shown follows the same sequence: check xsi:type and nil, create the object, take ObjectID from
 * an attribute, read each known child element at most once under a paramsRead flag, then consume
 * the end tag. All of them share the base class Reader. Each must be entered on its element's
 * start tag and leaves the reader past that element. The id* fields supply the local names and
 * namespace compared against.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Xml;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod
{
    /// <summary>
    /// Serializer helper.
    /// Helper class that encapsulates and reduces redundancy of Microsoft's serializator with some customization.
    /// </summary>
    public static partial class FlexCubeMethodSerializer
    {
         static partial class Content{
		public partial class XmlSerializationReaderFlexCubeMethod : System.Xml.Serialization.XmlSerializationReader {

			/// <summary>
			/// Reads the timetable container and returns it with its TimetableEntry list filled in
			/// document order. The reader must sit on the container's start tag, because GetXsiType
			/// and ReadNull inspect that element's attributes.
			/// </summary>
			Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerMethodBaseTypeTimetable Read12_MethodBaseTypeTimetable(bool isNullable, bool checkType) {
				// The xsi:type attribute is looked up only when checkType is set. GetXsiType
				// yields null when the attribute is absent, and the test below accepts null as the
				// declared type.
				System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
				bool isNull = false;
				// The nil test runs before the type test, but its result is acted on only after
				// the type test. So an element marked nil that also carries an unexpected xsi:type
				// still throws instead of returning null.
				if (isNullable) isNull = ReadNull();
				if (checkType) {
				// Accepts either no xsi:type or one whose name and namespace both equal id2_Item.
				// Any other qualified name raises the unknown-type exception.
				if (xsiType == null || (xsiType.Name == id2_Item && xsiType.Namespace == id2_Item)) {
				}
				else
					throw CreateUnknownTypeException(xsiType);
				}
				if (isNull) return null;
				Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerMethodBaseTypeTimetable o = new Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerMethodBaseTypeTimetable();
				// Reuses a list the constructor may already have created, so parsed entries are
				// appended to the object's own list rather than to a detached copy.
				System.Collections.Generic.List<Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerTimeTableEntryBaseType> a1_TimetableEntry = o.TimetableEntry;
				  // When the constructor leaves TimetableEntry null, a new list is created and
				  // assigned before parsing. The returned object therefore has a list even when
				  // the XML holds no entries.
				  if (o.TimetableEntry == null) {
					a1_TimetableEntry = new System.Collections.Generic.List<Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerTimeTableEntryBaseType>();
					o.TimetableEntry = a1_TimetableEntry;
				  }
				  bool[] paramsRead = new bool[1];
				// Walks every attribute of the container. Namespace declarations are ignored, and
				// any other attribute is reported through UnknownNode, because the container maps
				// no attributes to members.
				while (Reader.MoveToNextAttribute()) {
					if (!IsXmlnsAttribute(Reader.Name)) {
						UnknownNode((object)o);
					}
				}
				// Returns from the last attribute to the element node. IsEmptyElement and
				// ReadStartElement only give the right answer when positioned on the element
				// itself.
				Reader.MoveToElement();
				// A self-closing container such as an empty Timetable tag has no content to read.
				// It is skipped, and the object comes back with an empty, non-null list.
				if (Reader.IsEmptyElement) {
					Reader.Skip();
					return o;
				}
				// ReadStartElement moves inside the container. MoveToContent then skips
				// whitespace, comments and processing instructions, so the loop starts on the
				// first child element or on the end tag.
				Reader.ReadStartElement();
				Reader.MoveToContent();
				// These two counters feed CheckReaderCount, which compares ReaderCount across
				// iterations to detect a loop that is no longer advancing the reader.
				int whileIterations0 = 0;
				int readerCount0 = ReaderCount;
				// The loop stops at the container's end tag or at end of input (NodeType None), so
				// a truncated document ends the loop instead of spinning.
				while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
					if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
					// Only TimetableEntry elements in the id2_Item namespace become entries. Each
					// is read with isNullable false and checkType true, so its xsi:type decides
					// the concrete class. For example, three entries with three different step
					// types yield a list of three objects of those types, in document order.
					if (Reader.LocalName == id50_TimetableEntry && Reader.NamespaceURI == id2_Item) {
						if (a1_TimetableEntry == null) Reader.Skip();
						else a1_TimetableEntry.Add(Read2_TimeTableEntryBaseType(false, true));
					}
					else {
						// Any other element is handed to UnknownNode. The string names the one
						// child this reader expects and is used only for reporting.
						UnknownNode((object)o, @":TimetableEntry");
					}
					}
					else {
					// Non-element nodes that MoveToContent did not skip, such as text, are also
					// passed to UnknownNode.
					UnknownNode((object)o, @":TimetableEntry");
					}
					// Skips ignorable nodes after each child, so the loop condition and the
					// element test see the next meaningful node.
					Reader.MoveToContent();
					CheckReaderCount(ref whileIterations0, ref readerCount0);
				}
				// Consumes the container's end tag, leaving the reader on whatever follows the
				// timetable.
				ReadEndElement();
				return o;
			}

			/// <summary>
			/// Entry point for one timetable step. The base type is abstract, so this method never
			/// builds an object itself: it either hands off to a concrete reader chosen by
			/// xsi:type, returns null for a nil element, or throws.
			/// </summary>
			Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerTimeTableEntryBaseType Read2_TimeTableEntryBaseType(bool isNullable, bool checkType)
			{
				System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
				bool isNull = false;
				if (isNullable) isNull = ReadNull();
				if (checkType)
				{
					// Branches are tested top to bottom and the first match returns. A matching
					// branch calls the concrete reader with checkType false, since the type has
					// already been matched, and passes isNullable through. No xsi:type, or one
					// naming the base type, falls through to the code after this chain. An
					// xsi:type matching none of the branches raises the unknown-type exception.
					// For example, an entry whose xsi:type equals id55_PumpForVolume in namespace
					// id2_Item is read by Read7_PumpForVolume.
					if (xsiType == null || (xsiType.Name == id51_TimeTableEntryBaseType && xsiType.Namespace == id2_Item)) { }
					else
						if (xsiType.Name == id_Injector && xsiType.Namespace == id2_Item)
							return Read150_Injector(isNullable, false);
						else
							if (xsiType.Name == id_Move && xsiType.Namespace == id2_Item)
								return Read150_Move(isNullable, false);
							else
								if (xsiType.Name == id_EventSet && xsiType.Namespace == id2_Item)
									return Read150_EventSet(isNullable, false);
								else
									if (xsiType.Name == id_StartGradient && xsiType.Namespace == id2_Item)
										return Read150_StartGradient(isNullable, false);
									else
										if (xsiType.Name == id_MeasureConductivity && xsiType.Namespace == id2_Item)
											return Read150_MeasureConductivity(isNullable, false);
										else
											if (xsiType.Name == id_MeasureCurrent && xsiType.Namespace == id2_Item)
												return Read150_MeasureCurrent(isNullable, false);
											else
												if (xsiType.Name == id_MeasureCharge && xsiType.Namespace == id2_Item)
													return Read150_MeasureCharge(isNullable, false);
												else
													if (xsiType.Name == id_MeasurePressure && xsiType.Namespace == id2_Item)
														return Read150_MeasurePressure(isNullable, false);
													else
														if (xsiType.Name == id_MeasureAbsorbance && xsiType.Namespace == id2_Item)
															return Read150_MeasureAbsorbance(isNullable, false);
														else
															if (xsiType.Name == id_MeasureSpectrum && xsiType.Namespace == id2_Item)
																return Read150_MeasureSpectrum(isNullable, false);
															else
																if (xsiType.Name == id_EventReset && xsiType.Namespace == id2_Item)
																	return Read150_EventReset(isNullable, false);
																else
																	if (xsiType.Name == id_EventWait && xsiType.Namespace == id2_Item)
																		return Read150_EventWait(isNullable, false);
																	else
																		if (xsiType.Name == id_Wait && xsiType.Namespace == id2_Item)
																			return Read150_Wait(isNullable, false);
																		else
																			if (xsiType.Name == id_SetLines && xsiType.Namespace == id2_Item)
																				return Read150_SetLines(isNullable, false);
																			else
																				if (xsiType.Name == id_ScanLines && xsiType.Namespace == id2_Item)
																					return Read150_ScanLines(isNullable, false);
																				else
																					if (xsiType.Name == id_PeristalticMsm && xsiType.Namespace == id2_Item)
																						return Read150_PeristalticMsm(isNullable, false);
																					else
																						if (xsiType.Name == id_PeristalticPump && xsiType.Namespace == id2_Item)
																							return Read150_PeristalticPump(isNullable, false);
																						else
																							if (xsiType.Name == id_Stirrer && xsiType.Namespace == id2_Item)
																								return Read150_Stirrer(isNullable, false);
																							else
																								if (xsiType.Name == id_MsmStep && xsiType.Namespace == id2_Item)
																									return Read150_MsmStep(isNullable, false);
																								else
																									if (xsiType.Name == id54_PumpForTime && xsiType.Namespace == id2_Item)
																										return Read8_PumpForTime(isNullable, false);
																									else
																										if (xsiType.Name == id55_PumpForVolume && xsiType.Namespace == id2_Item)
																											return Read7_PumpForVolume(isNullable, false);
																										else
																											if (xsiType.Name == id_Dose && xsiType.Namespace == id2_Item)
																												return Read150_Dose(isNullable, false);
																											else
																												if (xsiType.Name == id_Aspirate && xsiType.Namespace == id2_Item)
																													return Read150_Aspirate(isNullable, false);
																												else
																													if (xsiType.Name == id_Fill && xsiType.Namespace == id2_Item)
																														return Read150_Fill(isNullable, false);
																													else
																														if (xsiType.Name == id_Eject && xsiType.Namespace == id2_Item)
																															return Read150_Eject(isNullable, false);
																														else
																															if (xsiType.Name == id_ChangePort && xsiType.Namespace == id2_Item)
																																return Read150_ChangePort(isNullable, false);
																															else
																																if (xsiType.Name == id_Empty && xsiType.Namespace == id2_Item)
																																	return Read150_Empty(isNullable, false);
																																else
																																	if (xsiType.Name == id_Prepare && xsiType.Namespace == id2_Item)
																																		return Read150_Prepare(isNullable, false);
																																	else
																																		if (xsiType.Name == id_DoseInGradient && xsiType.Namespace == id2_Item)
																																			return Read150_DoseInGradient(isNullable, false);
																																		else
																																			if (xsiType.Name == id_AliasMove && xsiType.Namespace == id2_Item)
																																				return Read150_AliasMove(isNullable, false);
																																			else
																																				if (xsiType.Name == id_AliasInjector && xsiType.Namespace == id2_Item)
																																					return Read150_AliasInjectorSwitchPosition(isNullable, false);
																																				else
																																					if (xsiType.Name == id_AliasSyringe && xsiType.Namespace == id2_Item)
																																						return Read150_AliasSyringeSwitchPosition(isNullable, false);
																																					else
																																						if (xsiType.Name == id_AliasFullLoopInjection && xsiType.Namespace == id2_Item)
																																							return Read150_AliasFullLoopInjection(isNullable, false);
																																						else
																																							if (xsiType.Name == id_AliasPartialLoopInjection && xsiType.Namespace == id2_Item)
																																								return Read150_AliasPartialLoopInjection(isNullable, false);
																																							else
																																								if (xsiType.Name == id_AliasPickupLoopInjection && xsiType.Namespace == id2_Item)
																																									return Read150_AliasPickupLoopInjection(isNullable, false);
																																								else
																																									if (xsiType.Name == id_Alias_Fill && xsiType.Namespace == id2_Item)
																																										return Read150_AliasFill(isNullable, false);
																																									else
																																										if (xsiType.Name == id_Alias_Wash && xsiType.Namespace == id2_Item)
																																											return Read150_AliasWash(isNullable, false);
																																										else
																																											if (xsiType.Name == id_Alias_Eject && xsiType.Namespace == id2_Item)
																																												return Read150_AliasEject(isNullable, false);
																																											else
																																												if (xsiType.Name == id_Alias_Aspirate && xsiType.Namespace == id2_Item)
																																													return Read150_AliasAspirate(isNullable, false);
																																												else
																																													if (xsiType.Name == id_Alias_Dispense && xsiType.Namespace == id2_Item)
																																														return Read150_AliasDispense(isNullable, false);
																																													else
																																														if (xsiType.Name == id_AliasPickupLoopInjection && xsiType.Namespace == id2_Item)
																																															return Read150_AliasPickupLoopInjection(isNullable, false);
																																														else
																																															throw CreateUnknownTypeException(xsiType);
				}
				// Reached only when the element has no usable concrete type. With isNullable
				// false, as Read12_MethodBaseTypeTimetable passes, isNull stays false here.
				if (isNull) return null;

				// A TimetableEntry without an xsi:type naming a concrete step ends here. The
				// abstract base cannot be instantiated, so deserialization fails instead of
				// producing an empty entry.
				throw CreateAbstractTypeException(@"TimeTableEntryBaseType", @"");
			}

			/// <summary>
			/// Reads an Injector step. ObjectID comes from an attribute; Parallel, StartPosition,
			/// Index and Time come from child elements in any order. Members whose elements are
			/// absent keep whatever the constructor set.
			/// </summary>
			Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.Injector.SerializerInjector Read150_Injector(bool isNullable, bool checkType)
			{
				// Standard type check. When called from the dispatcher, checkType is false and
				// this is skipped. A direct call with checkType set accepts only no xsi:type or
				// the Injector name in id2_Item.
				System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
				bool isNull = false;
				if (isNullable) isNull = ReadNull();
				if (checkType)
				{
					if (xsiType == null || (xsiType.Name == id_Injector && xsiType.Namespace == id2_Item)) { }
					else
						throw CreateUnknownTypeException(xsiType);
				}
				if (isNull) return null;
				Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.Injector.SerializerInjector o = new Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.Injector.SerializerInjector();
				// Flag slots are 0 Parallel, 1 the ObjectID attribute, 2 StartPosition, 3 Index
				// and 4 Time. Once a slot is set, a repeat of that name fails its test and goes to
				// UnknownNode, so the first occurrence wins.
				bool[] paramsRead = new bool[5];
				while (Reader.MoveToNextAttribute())
				{
					if (!paramsRead[1] && Reader.LocalName == id57_ObjectID && Reader.NamespaceURI == id2_Item)
					{
						// ObjectID is taken as the raw attribute string with no conversion. If the
						// attribute is missing, the member is never assigned.
						o.ObjectID = Reader.Value;
						paramsRead[1] = true;
					}
					else if (!IsXmlnsAttribute(Reader.Name))
					{
						// Any attribute other than ObjectID or a namespace declaration is
						// reported, together with the expected attribute name.
						UnknownNode((object)o, @":ObjectID");
					}
				}
				// Moving back to the element is required before testing IsEmptyElement, because
				// the attribute loop leaves the reader on an attribute.
				Reader.MoveToElement();
				// A self-closing Injector element yields an object carrying only ObjectID, with
				// every element-backed member at its default.
				if (Reader.IsEmptyElement)
				{
					Reader.Skip();
					return o;
				}
				// Unlike the container reader, no MoveToContent call follows. Whitespace or text
				// between children reaches the loop and is handled by the non-element branch.
				Reader.ReadStartElement();
				int whileIterations0 = 0;
				int readerCount0 = ReaderCount;
				while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
				{
					if (Reader.NodeType == System.Xml.XmlNodeType.Element)
					{
						if (!paramsRead[0] && Reader.LocalName == id58_Parallel && Reader.NamespaceURI == id2_Item)
						{
							// XmlConvert.ToBoolean accepts only "true", "false", "1" or "0",
							// case-sensitive after trimming whitespace. Other text such as "True"
							// throws FormatException. ReadElementString also advances past the
							// element.
							o.Parallel = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
							paramsRead[0] = true;
						}
						else if (!paramsRead[2] && Reader.LocalName == id_InjectorStartPosition && Reader.NamespaceURI == id2_Item)
						{
							// ReadElementContentAsInt parses the text as an xs:int and moves past
							// the end tag. Non-integer text, such as "2.5", throws.
							o.StartPosition = Reader.ReadElementContentAsInt();
							paramsRead[2] = true;
						}
						else if (!paramsRead[3] && Reader.LocalName == id_InjectorIndex && Reader.NamespaceURI == id2_Item)
						{
							o.Index = Reader.ReadElementContentAsInt();
							paramsRead[3] = true;
						}
						else if (!paramsRead[4] && Reader.LocalName == id58_Time && Reader.NamespaceURI == id2_Item)
						{
							o.Time = System.Xml.XmlConvert.ToDouble(Reader.ReadElementString());
							paramsRead[4] = true;
						}
						else
						{
							// Unmatched or repeated child elements land here. The string lists
							// expected names only for the UnknownNode report and has no effect on
							// matching.
							UnknownNode((object)o, @":Parallel, :Index, :StartPosition");
						}
					}
					else
					{
						// Non-element children such as text are reported in the same way.
						UnknownNode((object)o, @":Parallel, :Index, :StartPosition");
					}
					// UnknownNode and the element reads both advance the reader. CheckReaderCount
					// fails the read if an iteration leaves ReaderCount unchanged, instead of
					// looping forever.
					CheckReaderCount(ref whileIterations0, ref readerCount0);
				}
				// Consumes the Injector end tag so the caller's loop resumes at the next sibling.
				ReadEndElement();
				return o;
			}

			/// <summary>
			/// Reads a Move step. ObjectID comes from an attribute and six further members from
			/// child elements, following the same pattern as the Injector reader.
			/// </summary>
			Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Flamingo.Move.SerializerMove Read150_Move(bool isNullable, bool checkType)
			{
				System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
				bool isNull = false;
				if (isNullable) isNull = ReadNull();
				if (checkType)
				{
					if (xsiType == null || (xsiType.Name == id_Move && xsiType.Namespace == id2_Item)) { }
					else
						throw CreateUnknownTypeException(xsiType);
				}
				if (isNull) return null;
				Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Flamingo.Move.SerializerMove o = new Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Flamingo.Move.SerializerMove();
				// Flag slots are 0 Parallel, 1 ObjectID, 2 Vial, 3 ExternalPosition, 4
				// PositionType, 5 LiftPosition, 6 Depth and 7 Time. For example, a Vial element
				// with 3 followed by another Vial element with 5 leaves Vial at 3; the second
				// element goes to UnknownNode.
				bool[] paramsRead = new bool[8];
				while (Reader.MoveToNextAttribute())
				{
					if (!paramsRead[1] && Reader.LocalName == id57_ObjectID && Reader.NamespaceURI == id2_Item)
					{
						o.ObjectID = Reader.Value;
						paramsRead[1] = true;
					}
					else if (!IsXmlnsAttribute(Reader.Name))
					{
						UnknownNode((object)o, @":ObjectID");
					}
				}
				Reader.MoveToElement();
				if (Reader.IsEmptyElement)
				{
					Reader.Skip();
					return o;
				}
				Reader.ReadStartElement();
				int whileIterations0 = 0;
				int readerCount0 = ReaderCount;
				while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
				{
					// Every test is tried against every child, so the children may appear in any
					// order.
					if (Reader.NodeType == System.Xml.XmlNodeType.Element)
					{
						if (!paramsRead[0] && Reader.LocalName == id58_Parallel && Reader.NamespaceURI == id2_Item)
						{
							o.Parallel = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
							paramsRead[0] = true;
						}
						else if (!paramsRead[2] && Reader.LocalName == id_MoveVial && Reader.NamespaceURI == id2_Item)
						{
							// Vial, ExternalPosition, PositionType, LiftPosition and Depth are all
							// read as whole numbers, so decimal text in any of them throws.
							o.Vial = Reader.ReadElementContentAsInt();
							paramsRead[2] = true;
						}
						else if (!paramsRead[3] && Reader.LocalName == id_MoveExternalPosition && Reader.NamespaceURI == id2_Item)
						{
							o.ExternalPosition = Reader.ReadElementContentAsInt();
							paramsRead[3] = true;
						}
						else if (!paramsRead[4] && Reader.LocalName == id_MovePositionType && Reader.NamespaceURI == id2_Item)
						{
							o.PositionType = Reader.ReadElementContentAsInt();
							paramsRead[4] = true;
						}
						else if (!paramsRead[5] && Reader.LocalName == id_MoveLiftPosition && Reader.NamespaceURI == id2_Item)
						{
							o.LiftPosition = Reader.ReadElementContentAsInt();
							paramsRead[5] = true;
						}
						else if (!paramsRead[6] && Reader.LocalName == id_MoveDepth && Reader.NamespaceURI == id2_Item)
						{
							o.Depth = Reader.ReadElementContentAsInt();
							paramsRead[6] = true;
						}
						else if (!paramsRead[7] && Reader.LocalName == id58_Time && Reader.NamespaceURI == id2_Item)
						{
							// Time is the only floating-point member of this step.
							o.Time = System.Xml.XmlConvert.ToDouble(Reader.ReadElementString());
							paramsRead[7] = true;
						}
						else
						{
							UnknownNode((object)o, @":Parallel, :Vial, :ExternalPosition, :PositionType, :LiftPosition, :Depth");
						}
					}
					else
					{
						UnknownNode((object)o, @":Parallel, :Vial, :ExternalPosition, :PositionType, :LiftPosition, :Depth");
					}
					CheckReaderCount(ref whileIterations0, ref readerCount0);
				}
				// Consumes the Move end tag, leaving the reader on the next sibling.
				ReadEndElement();
				return o;
			}

			/// <summary>
			/// Reads an alias Move step. Besides ObjectID and Parallel it addresses a position
			/// through PositionType, RackPosition, Row, Column, NeedlePosition and Depth, with Time
			/// last.
			/// </summary>
			Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.AliasMove.SerializerAliasMove Read150_AliasMove(bool isNullable, bool checkType)
            {
                System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
                bool isNull = false;
                if (isNullable) isNull = ReadNull();
                if (checkType)
                {
                    if (xsiType == null || (xsiType.Name == id_Move && xsiType.Namespace == id2_Item)) { }
                	else
                		throw CreateUnknownTypeException(xsiType);
                }
                if (isNull) return null;
                Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.AliasMove.SerializerAliasMove o = new Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.AliasMove.SerializerAliasMove();
                // Flag slots are 0 Parallel, 1 ObjectID, 2 PositionType, 3 RackPosition, 4 Row, 5
                // Column, 6 NeedlePosition, 7 Depth and 8 Time.
                bool[] paramsRead = new bool[9];
                while (Reader.MoveToNextAttribute())
                {
                    if (!paramsRead[1] && Reader.LocalName == id57_ObjectID && Reader.NamespaceURI == id2_Item)
                    {
                        o.ObjectID = Reader.Value;
                        paramsRead[1] = true;
                    }
                    else if (!IsXmlnsAttribute(Reader.Name))
                    {
                        UnknownNode((object)o, @":ObjectID");
                    }
                }
                Reader.MoveToElement();
                if (Reader.IsEmptyElement)
                {
                    Reader.Skip();
                    return o;
                }
                Reader.ReadStartElement();
                int whileIterations0 = 0;
                int readerCount0 = ReaderCount;
                while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
                {
                    if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                    {
                        if (!paramsRead[0] && Reader.LocalName == id58_Parallel && Reader.NamespaceURI == id2_Item)
                        {
                            o.Parallel = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                            paramsRead[0] = true;
                        }
                        else if (!paramsRead[2] && Reader.LocalName == id_AliasMovePositionType && Reader.NamespaceURI == id2_Item)
                        {
                            o.PositionType = Reader.ReadElementContentAsInt();
                            paramsRead[2] = true;
                        }
                        else if (!paramsRead[3] && Reader.LocalName == id_AliasMoveRackPosition && Reader.NamespaceURI == id2_Item)
                        {
                            o.RackPosition = Reader.ReadElementContentAsInt();
                            paramsRead[3] = true;
                        }
                        else if (!paramsRead[4] && Reader.LocalName == id_AliasMoveRow && Reader.NamespaceURI == id2_Item)
                        {
                            // Row is stored as the element's raw text, not parsed as a number,
                            // unlike the other position members.
                            o.Row = Reader.ReadElementString();
                            paramsRead[4] = true;
                        }
                        else if (!paramsRead[5] && Reader.LocalName == id_AliasMoveColumn && Reader.NamespaceURI == id2_Item)
                        {
                            o.Column = Reader.ReadElementContentAsInt();
                            paramsRead[5] = true;
                        }
                        else if (!paramsRead[6] && Reader.LocalName == id_AliasMoveNeedlePosition && Reader.NamespaceURI == id2_Item)
                        {
                            o.NeedlePosition = Reader.ReadElementContentAsInt();
                            paramsRead[6] = true;
                        }
                        else if (!paramsRead[7] && Reader.LocalName == id_AliasMoveDepth && Reader.NamespaceURI == id2_Item)
                        {
                            // Depth is parsed as a double and then narrowed to float. For example,
                            // "2.5" is kept exactly, while a value with more significant digits
                            // than single precision holds is rounded.
                            o.Depth = (float)System.Xml.XmlConvert.ToDouble(Reader.ReadElementString());
                            paramsRead[7] = true;
                        }
                        else if (!paramsRead[8] && Reader.LocalName == id58_Time && Reader.NamespaceURI == id2_Item)
                        {
                            o.Time = System.Xml.XmlConvert.ToDouble(Reader.ReadElementString());
                            paramsRead[8] = true;
                        }
                        else
                        {
                            UnknownNode((object)o, @":Parallel, :PositionType, :RackPosition, :Row, :Column, :NeedlePosition, :Depth");
                        }
                    }
                    else
                    {
                        UnknownNode((object)o, @":Parallel, :PositionType, :RackPosition, :Row, :Column, :NeedlePosition, :Depth");
                    }
                    CheckReaderCount(ref whileIterations0, ref readerCount0);
                }
                // Consumes the end tag of the alias Move element.
                ReadEndElement();
                return o;
            }
			/// <summary>
			/// Reads a full-loop injection alias step: four booleans, a float needle height, two
			/// integers and Time, plus the ObjectID attribute.
			/// </summary>
			Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.FullLoop.SerializerAliasFullLoopInjection Read150_AliasFullLoopInjection(bool isNullable, bool checkType)
            {
                System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
                bool isNull = false;
                if (isNullable) isNull = ReadNull();
                if (checkType)
                {
                    if (xsiType == null || (xsiType.Name == id_AliasFullLoopInjection && xsiType.Namespace == id2_Item)) { }
                	else
                		throw CreateUnknownTypeException(xsiType);
                }
                if (isNull) return null;
                Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.FullLoop.SerializerAliasFullLoopInjection o = new Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.FullLoop.SerializerAliasFullLoopInjection();
                // Flag slots are 0 Parallel, 1 ObjectID, 2 AirSegment, 3 HeadSpacePressure, 4
                // NeedleHeight, 5 RinsingVolume, 6 SyringeSpeed, 7 WashAfterInjection and 8 Time.
                bool[] paramsRead = new bool[9];
                while (Reader.MoveToNextAttribute())
                {
                    if (!paramsRead[1] && Reader.LocalName == id57_ObjectID && Reader.NamespaceURI == id2_Item)
                    {
                        o.ObjectID = Reader.Value;
                        paramsRead[1] = true;
                    }
                    else if (!IsXmlnsAttribute(Reader.Name))
                    {
                        UnknownNode((object)o, @":ObjectID");
                    }
                }
                Reader.MoveToElement();
                if (Reader.IsEmptyElement)
                {
                    Reader.Skip();
                    return o;
                }
                Reader.ReadStartElement();
                int whileIterations0 = 0;
                int readerCount0 = ReaderCount;
                while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
                {
                    if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                    {
                        if (!paramsRead[0] && Reader.LocalName == id58_Parallel && Reader.NamespaceURI == id2_Item)
                        {
                            // The text is lower-cased before conversion because
                            // XmlConvert.ToBoolean takes only lowercase literals or 1/0. Here
                            // "True" or "FALSE" therefore parse. All four boolean members of this
                            // step are read this way.
                            o.Parallel = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString().ToLower());
                            paramsRead[0] = true;
                        }
                        else if (!paramsRead[2] && Reader.LocalName == id_AliasFullLoopInjectionAirSegment && Reader.NamespaceURI == id2_Item)
                        {
                            o.AirSegment = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString().ToLower());
                            paramsRead[2] = true;
                        }
                        else if (!paramsRead[3] && Reader.LocalName == id_AliasFullLoopInjectionHeadSpacePressure && Reader.NamespaceURI == id2_Item)
                        {
                            o.HeadSpacePressure = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString().ToLower());
                            paramsRead[3] = true;
                        }
                        else if (!paramsRead[4] && Reader.LocalName == id_AliasFullLoopInjectionNeedleHeight && Reader.NamespaceURI == id2_Item)
                        {
                            // NeedleHeight is parsed as a double and narrowed to float, so it
                            // keeps single precision only.
                            o.NeedleHeight = (float)System.Xml.XmlConvert.ToDouble(Reader.ReadElementString());
                            paramsRead[4] = true;
                        }
                        else if (!paramsRead[5] && Reader.LocalName == id_AliasFullLoopInjectionRinsingVolume && Reader.NamespaceURI == id2_Item)
                        {
                            // RinsingVolume and SyringeSpeed must be integer text; a value like
                            // "100.0" throws.
                            o.RinsingVolume = Reader.ReadElementContentAsInt();
                            paramsRead[5] = true;
                        }
                        else if (!paramsRead[6] && Reader.LocalName == id_AliasFullLoopInjectionSyringeSpeed && Reader.NamespaceURI == id2_Item)
                        {
                            o.SyringeSpeed = Reader.ReadElementContentAsInt();
                            paramsRead[6] = true;
                        }
                        else if (!paramsRead[7] && Reader.LocalName == id_AliasFullLoopInjectionWashAfterInjection && Reader.NamespaceURI == id2_Item)
                        {
                            o.WashAfterInjection = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString().ToLower());
                            paramsRead[7] = true;
                        }
                        else if (!paramsRead[8] && Reader.LocalName == id58_Time && Reader.NamespaceURI == id2_Item)
                        {
                            // Time has no case handling because numeric text is not affected by
                            // case.
                            o.Time = System.Xml.XmlConvert.ToDouble(Reader.ReadElementString());
                            paramsRead[8] = true;
                        }
                        else
                        {
                            UnknownNode((object)o, @":Parallel, :AirSegment, :HeadSpacePressure, :NeedleHeight, :RinsingVolume, :SyringeSpeed, :WashAfterInjection");
                        }
                    }
                    else
                    {
                        UnknownNode((object)o, @":Parallel, :AirSegment, :HeadSpacePressure, :NeedleHeight, :RinsingVolume, :SyringeSpeed, :WashAfterInjection");
                    }
                    CheckReaderCount(ref whileIterations0, ref readerCount0);
                }
                // Consumes the end tag of the full-loop injection element.
                ReadEndElement();
                return o;
            }
			/// <summary>
			/// Reads a wash alias step. Apart from the ObjectID attribute, only Parallel and Time
			/// are recognized as children.
			/// </summary>
			Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.Wash.SerializerAliasWash Read150_AliasWash(bool isNullable, bool checkType)
            {
                System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
                bool isNull = false;
                if (isNullable) isNull = ReadNull();
                if (checkType)
                {
                    if (xsiType == null || (xsiType.Name == id_Alias_Wash && xsiType.Namespace == id2_Item)) { }
                	else
                		throw CreateUnknownTypeException(xsiType);
                }
                if (isNull) return null;
                Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.Wash.SerializerAliasWash o = new Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.Wash.SerializerAliasWash();
                // Flag slots are 0 Parallel, 1 ObjectID and 2 Time. Any other child element is
                // passed to UnknownNode.
                bool[] paramsRead = new bool[3];
                while (Reader.MoveToNextAttribute())
                {
                    if (!paramsRead[1] && Reader.LocalName == id57_ObjectID && Reader.NamespaceURI == id2_Item)
                    {
                        o.ObjectID = Reader.Value;
                        paramsRead[1] = true;
                    }
                    else if (!IsXmlnsAttribute(Reader.Name))
                    {
                        UnknownNode((object)o, @":ObjectID");
                    }
                }
                Reader.MoveToElement();
                if (Reader.IsEmptyElement)
                {
                    Reader.Skip();
                    return o;
                }
                Reader.ReadStartElement();
                int whileIterations0 = 0;
                int readerCount0 = ReaderCount;
                while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
                {
                    if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                    {
                        if (!paramsRead[0] && Reader.LocalName == id58_Parallel && Reader.NamespaceURI == id2_Item)
                        {
                            // Parallel is converted without lower-casing, so only the exact
                            // literals "true", "false", "1" or "0" parse.
                            o.Parallel = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                            paramsRead[0] = true;
                        }
                        else if (!paramsRead[2] && Reader.LocalName == id58_Time && Reader.NamespaceURI == id2_Item)
                        {
                            o.Time = System.Xml.XmlConvert.ToDouble(Reader.ReadElementString());
                            paramsRead[2] = true;
                        }
                        else
                        {
                            UnknownNode((object)o, @":Parallel, :Index, :Port, :Rate");
                        }
                    }
                    else
                    {
                        UnknownNode((object)o, @":Parallel, :Index, :Port, :Rate");
                    }
                    CheckReaderCount(ref whileIterations0, ref readerCount0);
                }
                // Consumes the wash element's end tag.
                ReadEndElement();
                return o;
            }
			/// <summary>
			/// Reads a syringe fill alias step: the ObjectID attribute, then Parallel, SyringePort,
			/// SyringeSpeed and Time as child elements.
			/// </summary>
			Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.Syringe.SerializerAliasFill Read150_AliasFill(bool isNullable, bool checkType)
            {
                System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
                bool isNull = false;
                if (isNullable) isNull = ReadNull();
                if (checkType)
                {
                    if (xsiType == null || (xsiType.Name == id_Alias_Fill && xsiType.Namespace == id2_Item)) { }
                	else
                		throw CreateUnknownTypeException(xsiType);
                }
                if (isNull) return null;
                Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.Syringe.SerializerAliasFill o = new Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.Syringe.SerializerAliasFill();
                // Flag slots are 0 Parallel, 1 ObjectID, 2 SyringePort, 3 SyringeSpeed and 4 Time.
                bool[] paramsRead = new bool[5];
                while (Reader.MoveToNextAttribute())
                {
                    if (!paramsRead[1] && Reader.LocalName == id57_ObjectID && Reader.NamespaceURI == id2_Item)
                    {
                        o.ObjectID = Reader.Value;
                        paramsRead[1] = true;
                    }
                    else if (!IsXmlnsAttribute(Reader.Name))
                    {
                        UnknownNode((object)o, @":ObjectID");
                    }
                }
                Reader.MoveToElement();
                if (Reader.IsEmptyElement)
                {
                    Reader.Skip();
                    return o;
                }
                Reader.ReadStartElement();
                int whileIterations0 = 0;
                int readerCount0 = ReaderCount;
                while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
                {
                    if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                    {
                        if (!paramsRead[0] && Reader.LocalName == id58_Parallel && Reader.NamespaceURI == id2_Item)
                        {
                            o.Parallel = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                            paramsRead[0] = true;
                        }
                        else if (!paramsRead[2] && Reader.LocalName == id_Alias_Syringe_Port && Reader.NamespaceURI == id2_Item)
                        {
                            // SyringePort and SyringeSpeed are parsed as integers. Each is taken
                            // from its first occurrence, and any later duplicate is reported
                            // through UnknownNode.
                            o.SyringePort = Reader.ReadElementContentAsInt();
                            paramsRead[2] = true;
                        }
                        else if (!paramsRead[3] && Reader.LocalName == id_Alias_Syringe_Speed && Reader.NamespaceURI == id2_Item)
                        {
                            o.SyringeSpeed = Reader.ReadElementContentAsInt();
                            paramsRead[3] = true;
                        }
                        else if (!paramsRead[4] && Reader.LocalName == id58_Time && Reader.NamespaceURI == id2_Item)
                        {
                            // Time is read with invariant number syntax, as in the other step
                            // readers.
                            o.Time = System.Xml.XmlConvert.ToDouble(Reader.ReadElementString());
                            paramsRead[4] = true;
                        }
                        else
                        {
                            UnknownNode((object)o, @":Parallel, :Index, :Port, :Rate");
                        }
                    }
                    else
                    {
                        UnknownNode((object)o, @":Parallel, :Index, :Port, :Rate");
                    }
                    CheckReaderCount(ref whileIterations0, ref readerCount0);
                }
                // Consumes the fill element's end tag, returning control to the timetable loop at
                // the next entry.
                ReadEndElement();
                return o;
            }
		}

	}
	}
}
