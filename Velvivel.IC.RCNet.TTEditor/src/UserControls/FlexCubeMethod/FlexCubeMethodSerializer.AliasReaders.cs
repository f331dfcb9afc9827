/*
 * Turns XML elements into serializer objects for method steps: syringe eject, aspirate, dispense
 * and switch position, partial-loop and pickup-loop injection, injector switch position, event set
 * and conductivity measurement. Every reader follows the same sequence. It runs an optional
 * xsi:type check and xsi:nil handling, reads the ObjectID attribute, and then matches child
 * elements by local name and the id2_Item namespace, in any order. A bool array records which
 * members have been filled, so a repeated child is handed to UnknownNode instead of overwriting
 * the first value. The readers all work on the shared base Reader: each starts on the element's
 * start tag and leaves the reader past its end tag.
 */
namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod
{
	using System;
	using System.Diagnostics;
	using System.Xml.Serialization;

	#region Helpers
    public static partial class FlexCubeMethodSerializer
    {
        #region Private Static Class : Content
        private static partial class Content
        {
			#region Public Class : XmlSerializationReaderFlexCubeMethod
			/// <summary>
			/// XmlSerializationReaderFlexCubeMethod
			/// </summary>
			public partial class XmlSerializationReaderFlexCubeMethod : System.Xml.Serialization.XmlSerializationReader
			{
				#region Private Methods

				/// <summary>
				/// Read150_AliasEject
				/// Alias Eject
				/// </summary>
				/// <param name="isNullable">bool</param>
				/// <param name="checkType">bool</param>
				/// <returns>SerializerAliasEject</returns>
				private Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.Syringe.SerializerAliasEject Read150_AliasEject(bool isNullable, bool checkType)
				{
					// xsi:type is read before ReadNull because ReadNull consumes a nil element,
					// and after that the start tag's attributes are gone. With checkType false, no
					// type test happens at all.
					System.Xml.XmlQualifiedName xsiType = checkType ? base.GetXsiType() : null;
					bool isNull = false;
					// ReadNull is true only for an element marked xsi:nil, and it then moves past
					// that element, so the null return below needs no further reading.
					if (isNullable) isNull = base.ReadNull();

					if (checkType)
					{
						// A missing xsi:type passes. One naming another type or namespace throws.
						// That holds even for a nil element, because this test runs before the
						// null return.
						if (xsiType != null && (xsiType.Name != id_Alias_Eject || xsiType.Namespace != id2_Item)) throw base.CreateUnknownTypeException(xsiType);
					}

					if (isNull) return null;
					Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.Syringe.SerializerAliasEject o = new Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.Syringe.SerializerAliasEject();
					// Slot 1 tracks the ObjectID attribute, and slots 0, 2, 3 and 4 track
					// Parallel, SyringePort, SyringeSpeed and Time. Slot 0 for Parallel and slot 1
					// for ObjectID recur in every reader in this class.
					bool[] paramsRead = new bool[5];

					// Attributes are scanned in document order. Namespace declarations are passed
					// over silently, and any other attribute besides ObjectID is reported through
					// UnknownNode.
					while (base.Reader.MoveToNextAttribute())
					{
						if (!paramsRead[1] && (base.Reader.LocalName == id57_ObjectID && base.Reader.NamespaceURI == id2_Item))
						{
							o.ObjectID = base.Reader.Value;
							paramsRead[1] = true;
						}
						else if (!base.IsXmlnsAttribute(base.Reader.Name))
						{
							UnknownNode((object)o, ":ObjectID");
						}
					}

					// The attribute loop leaves the reader on the last attribute. Moving back to
					// the element is required before IsEmptyElement and ReadStartElement can
					// report on the element itself.
					base.Reader.MoveToElement();
					// A self-closing element carrying only an ObjectID attribute yields an object
					// with just ObjectID set; every other member keeps whatever the constructor
					// gave it. Skip then moves past the tag.
					if (base.Reader.IsEmptyElement)
					{
						base.Reader.Skip();
						return o;
					}

					base.Reader.ReadStartElement();
					// whileIterations and readerCount are passed to CheckReaderCount on every
					// pass. This lets the base class compare ReaderCount with the previous pass
					// and notice a pass that did not advance the reader.
					int whileIterations = 0;
					int readerCount = base.ReaderCount;
					// Children are read until the parent's end tag, or until the input runs out
					// (NodeType None), so truncated input still ends the loop.
					while (base.Reader.NodeType != System.Xml.XmlNodeType.EndElement && base.Reader.NodeType != System.Xml.XmlNodeType.None)
					{
						if (base.Reader.NodeType == System.Xml.XmlNodeType.Element)
						{
							// Every test also checks that its slot is still false. So children may
							// come in any order, and a second occurrence of the same child falls
							// through to UnknownNode instead of replacing the first value.
							if (!paramsRead[0] && (base.Reader.LocalName == id58_Parallel && base.Reader.NamespaceURI == id2_Item))
							{
								// ReadElementString returns the text and moves past the end tag.
								// XmlConvert.ToBoolean accepts only true, false, 1 or 0, with
								// surrounding whitespace allowed, and throws FormatException on
								// anything else, including True.
								o.Parallel = System.Xml.XmlConvert.ToBoolean(base.Reader.ReadElementString());
								paramsRead[0] = true;
							}
							else if (!paramsRead[2] && (base.Reader.LocalName == id_Alias_Syringe_Port && base.Reader.NamespaceURI == id2_Item))
							{
								// ReadElementContentAsInt parses the text as an xs:int and leaves
								// the reader after the end tag. Text such as 2.5, or a number
								// outside the Int32 range, throws.
								o.SyringePort = base.Reader.ReadElementContentAsInt();
								paramsRead[2] = true;
							}
							else if (!paramsRead[3] && (base.Reader.LocalName == id_Alias_Syringe_Speed && base.Reader.NamespaceURI == id2_Item))
							{
								o.SyringeSpeed = base.Reader.ReadElementContentAsInt();
								paramsRead[3] = true;
							}
							else if (!paramsRead[4] && (base.Reader.LocalName == id58_Time && base.Reader.NamespaceURI == id2_Item))
							{
								o.Time = System.Xml.XmlConvert.ToDouble(base.Reader.ReadElementString());
								paramsRead[4] = true;
							}
							else
							{
								// An element that matched no unread slot is reported here, and
								// UnknownNode moves the reader past it, so the loop keeps
								// advancing.
								UnknownNode((object)o, ":Parallel, :Index, :Port, :Rate");
							}
						}
						else
						{
							// Non-element nodes at this level, such as stray text, go through the
							// same reporting path.
							UnknownNode((object)o, ":Parallel, :Index, :Port, :Rate");
						}
						// This runs after the node of this pass has been consumed, so each pass is
						// measured by how far the reader moved.
						CheckReaderCount(ref whileIterations, ref readerCount);
					}
					// Consumes the parent's closing tag, so the caller resumes at the next
					// sibling.
					base.ReadEndElement();
					return o;
				}

				/// <summary>
				/// Read150_AliasAspirate
				/// Alias Aspirate
				/// </summary>
				/// <param name="isNullable">bool</param>
				/// <param name="checkType">bool</param>
				/// <returns>SerializerAliasAspirate</returns>
				private Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.Syringe.SerializerAliasAspirate Read150_AliasAspirate(bool isNullable, bool checkType)
				{
					System.Xml.XmlQualifiedName xsiType = checkType ? base.GetXsiType() : null;
					bool isNull = false;
					if (isNullable) isNull = base.ReadNull();

					if (checkType)
					{
						// Only the compared id field differs from the other readers: here it is
						// id_Alias_Aspirate in namespace id2_Item.
						if (xsiType != null && (xsiType.Name != id_Alias_Aspirate || xsiType.Namespace != id2_Item)) throw base.CreateUnknownTypeException(xsiType);
					}

					if (isNull) return null;
					Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.Syringe.SerializerAliasAspirate o = new Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.Syringe.SerializerAliasAspirate();
					// Seven slots: 0 Parallel, 1 ObjectID, 2 Volume, 3 SyringePort, 4
					// SyringeSpeed, 5 Time, 6 VolumeInput. A new member needs a larger array and
					// an unused slot. If two members shared a slot, whichever child came second
					// would land in UnknownNode.
					bool[] paramsRead = new bool[7];

					while (base.Reader.MoveToNextAttribute())
					{
						if (!paramsRead[1] && (base.Reader.LocalName == id57_ObjectID && base.Reader.NamespaceURI == id2_Item))
						{
							o.ObjectID = base.Reader.Value;
							paramsRead[1] = true;
						}
						else if (!base.IsXmlnsAttribute(base.Reader.Name))
						{
							UnknownNode((object)o, ":ObjectID");
						}
					}

					base.Reader.MoveToElement();
					// Same empty-tag shortcut as the eject reader: a self-closing element never
					// reaches the child loop, so Volume and VolumeInput stay at their constructor
					// values.
					if (base.Reader.IsEmptyElement)
					{
						base.Reader.Skip();
						return o;
					}

					base.Reader.ReadStartElement();
					int whileIterations = 0;
					int readerCount = base.ReaderCount;
					while (base.Reader.NodeType != System.Xml.XmlNodeType.EndElement && base.Reader.NodeType != System.Xml.XmlNodeType.None)
					{
						if (base.Reader.NodeType == System.Xml.XmlNodeType.Element)
						{
							if (!paramsRead[0] && (base.Reader.LocalName == id58_Parallel && base.Reader.NamespaceURI == id2_Item))
							{
								o.Parallel = System.Xml.XmlConvert.ToBoolean(base.Reader.ReadElementString());
								paramsRead[0] = true;
							}
							else if (!paramsRead[2] && (base.Reader.LocalName == id_Alias_Syringe_Volume && base.Reader.NamespaceURI == id2_Item))
							{
								// Volume must be a whole number in the text. A value like 10.5
								// throws rather than being rounded.
								o.Volume = base.Reader.ReadElementContentAsInt();
								paramsRead[2] = true;
							}
							else if (!paramsRead[3] && (base.Reader.LocalName == id_Alias_Syringe_Port && base.Reader.NamespaceURI == id2_Item))
							{
								o.SyringePort = base.Reader.ReadElementContentAsInt();
								paramsRead[3] = true;
							}
							else if (!paramsRead[4] && (base.Reader.LocalName == id_Alias_Syringe_Speed && base.Reader.NamespaceURI == id2_Item))
							{
								o.SyringeSpeed = base.Reader.ReadElementContentAsInt();
								paramsRead[4] = true;
							}
							else if (!paramsRead[5] && (base.Reader.LocalName == id58_Time && base.Reader.NamespaceURI == id2_Item))
							{
								o.Time = System.Xml.XmlConvert.ToDouble(base.Reader.ReadElementString());
								paramsRead[5] = true;
							}
							else if (!paramsRead[6] && (base.Reader.LocalName == id_Alias_AspirateVolumeInput && base.Reader.NamespaceURI == id2_Item))
							{
								// VolumeInput is a separate child from Volume, with its own slot,
								// so a document may carry both with different values.
								o.VolumeInput = base.Reader.ReadElementContentAsInt();
								paramsRead[6] = true;
							}
							else
							{
								UnknownNode((object)o, ":Parallel, :Index, :Port, :Rate");
							}
						}
						else
						{
							UnknownNode((object)o, ":Parallel, :Index, :Port, :Rate");
						}
						CheckReaderCount(ref whileIterations, ref readerCount);
					}

					base.ReadEndElement();
					return o;
				}

				/// <summary>
				/// Read150_AliasDispense
				/// Alias Dispense
				/// </summary>
				/// <param name="isNullable">bool</param>
				/// <param name="checkType">bool</param>
				/// <returns>SerializerAliasDispense</returns>
				private Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.Syringe.SerializerAliasDispense Read150_AliasDispense(bool isNullable, bool checkType)
				{
					System.Xml.XmlQualifiedName xsiType = checkType ? base.GetXsiType() : null;
					bool isNull = false;
					if (isNullable) isNull = base.ReadNull();

					if (checkType)
					{
						// The xsi:type accepted here is id_Alias_Dispense in namespace id2_Item.
						// Apart from this and the object type, the attribute handling matches the
						// other readers.
						if (xsiType != null && (xsiType.Name != id_Alias_Dispense || xsiType.Namespace != id2_Item)) throw base.CreateUnknownTypeException(xsiType);
					}

					if (isNull) return null;
					Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.Syringe.SerializerAliasDispense o = new Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.Syringe.SerializerAliasDispense();
					// Six slots, the aspirate layout without VolumeInput: 0 Parallel, 1 ObjectID,
					// 2 Volume, 3 SyringePort, 4 SyringeSpeed, 5 Time.
					bool[] paramsRead = new bool[6];

					while (base.Reader.MoveToNextAttribute())
					{
						if (!paramsRead[1] && (base.Reader.LocalName == id57_ObjectID && base.Reader.NamespaceURI == id2_Item))
						{
							o.ObjectID = base.Reader.Value;
							paramsRead[1] = true;
						}
						else if (!base.IsXmlnsAttribute(base.Reader.Name))
						{
							UnknownNode((object)o, ":ObjectID");
                        }
                    }

					base.Reader.MoveToElement();
					if (base.Reader.IsEmptyElement)
					{
						base.Reader.Skip();
                        return o;
					}

					base.Reader.ReadStartElement();
					int whileIterations = 0;
					int readerCount = base.ReaderCount;
					while (base.Reader.NodeType != System.Xml.XmlNodeType.EndElement && base.Reader.NodeType != System.Xml.XmlNodeType.None)
					{
						if (base.Reader.NodeType == System.Xml.XmlNodeType.Element)
						{
							if (!paramsRead[0] && (base.Reader.LocalName == id58_Parallel && base.Reader.NamespaceURI == id2_Item))
							{
								o.Parallel = System.Xml.XmlConvert.ToBoolean(base.Reader.ReadElementString());
								paramsRead[0] = true;
							}
							else if (!paramsRead[2] && (base.Reader.LocalName == id_Alias_Syringe_Volume && base.Reader.NamespaceURI == id2_Item))
							{
								// Volume is matched against the same id_Alias_Syringe_Volume name
								// that the aspirate reader uses.
								o.Volume = base.Reader.ReadElementContentAsInt();
								paramsRead[2] = true;
                            }
							else if (!paramsRead[3] && (base.Reader.LocalName == id_Alias_Syringe_Port && base.Reader.NamespaceURI == id2_Item))
							{
								o.SyringePort = base.Reader.ReadElementContentAsInt();
								paramsRead[3] = true;
							}
							else if (!paramsRead[4] && (base.Reader.LocalName == id_Alias_Syringe_Speed && base.Reader.NamespaceURI == id2_Item))
							{
								o.SyringeSpeed = base.Reader.ReadElementContentAsInt();
                                paramsRead[4] = true;
							}
							else if (!paramsRead[5] && (base.Reader.LocalName == id58_Time && base.Reader.NamespaceURI == id2_Item))
							{
								o.Time = System.Xml.XmlConvert.ToDouble(base.Reader.ReadElementString());
								paramsRead[5] = true;
							}
							else
							{
                                UnknownNode((object)o, ":Parallel, :Index, :Port, :Rate");
							}
                        }
						else
						{
                            UnknownNode((object)o, ":Parallel, :Index, :Port, :Rate");
						}
                        CheckReaderCount(ref whileIterations, ref readerCount);
					}

					base.ReadEndElement();
					return o;
				}
				
				/// <summary>
				/// Read150_AliasPartialLoopInjection
				/// PartialLoop Injection
				/// </summary>
				/// <param name="isNullable">bool</param>
				/// <param name="checkType">bool</param>
				/// <returns>SerializerAliasPartialLoopInjection</returns>
				private Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.PartialLoop.SerializerAliasPartialLoopInjection Read150_AliasPartialLoopInjection(bool isNullable, bool checkType)
				{
					System.Xml.XmlQualifiedName xsiType = checkType ? base.GetXsiType() : null;
					bool isNull = false;
					if (isNullable) isNull = base.ReadNull();

					if (checkType)
					{
						if (xsiType != null && (xsiType.Name != id_AliasPartialLoopInjection || xsiType.Namespace != id2_Item)) throw base.CreateUnknownTypeException(xsiType);
					}

					if (isNull) return null;
					Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.PartialLoop.SerializerAliasPartialLoopInjection o = new Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.PartialLoop.SerializerAliasPartialLoopInjection();
					// Eleven slots: 0 Parallel, 1 ObjectID, 2 AirSegment, 3 HeadSpacePressure, 4
					// NeedleHeight, 5 RinsingVolume, 6 SyringeSpeed, 7 WashAfterInjection, 8
					// InjectionVolume, 9 VolumeInput, 10 Time.
					bool[] paramsRead = new bool[11];

					while (base.Reader.MoveToNextAttribute())
					{
						if (!paramsRead[1] && (base.Reader.LocalName == id57_ObjectID && base.Reader.NamespaceURI == id2_Item))
						{
							o.ObjectID = base.Reader.Value;
							paramsRead[1] = true;
						}
						else if (!base.IsXmlnsAttribute(base.Reader.Name))
						{
							UnknownNode((object)o, ":ObjectID");
						}
					}

					base.Reader.MoveToElement();
					if (base.Reader.IsEmptyElement)
					{
						base.Reader.Skip();
						return o;
					}

					base.Reader.ReadStartElement();
					int whileIterations = 0;
					int readerCount = base.ReaderCount;
					while (base.Reader.NodeType != System.Xml.XmlNodeType.EndElement && base.Reader.NodeType != System.Xml.XmlNodeType.None)
					{
						if (base.Reader.NodeType == System.Xml.XmlNodeType.Element)
						{
							if (!paramsRead[0] && (base.Reader.LocalName == id58_Parallel && base.Reader.NamespaceURI == id2_Item))
							{
								// Here the text is lowercased before XmlConvert.ToBoolean, so True
								// or TRUE read as true. The syringe, switch, event and
								// conductivity readers pass the text unchanged.
								o.Parallel = System.Xml.XmlConvert.ToBoolean(base.Reader.ReadElementString().ToLower());
								paramsRead[0] = true;
							}
							else if (!paramsRead[2] && (base.Reader.LocalName == id_AliasPartialLoopInjectionAirSegment && base.Reader.NamespaceURI == id2_Item))
							{
								// AirSegment, HeadSpacePressure and WashAfterInjection follow the
								// same lowercase-then-parse rule as Parallel in this method.
								o.AirSegment = System.Xml.XmlConvert.ToBoolean(base.Reader.ReadElementString().ToLower());
								paramsRead[2] = true;
							}
							else if (!paramsRead[3] && (base.Reader.LocalName == id_AliasPartialLoopInjectionHeadSpacePressure && base.Reader.NamespaceURI == id2_Item))
							{
                                o.HeadSpacePressure = System.Xml.XmlConvert.ToBoolean(base.Reader.ReadElementString().ToLower());
								paramsRead[3] = true;
							}
							else if (!paramsRead[4] && (base.Reader.LocalName == id_AliasPartialLoopInjectionNeedleHeight && base.Reader.NamespaceURI == id2_Item))
							{
								// The value is parsed as a double and then narrowed to float. So
								// text like 12.3456789 keeps only about seven significant digits,
								// becoming roughly 12.34568.
								o.NeedleHeight = (float)System.Xml.XmlConvert.ToDouble(base.Reader.ReadElementString());
								paramsRead[4] = true;
							}
							else if (!paramsRead[5] && (base.Reader.LocalName == id_AliasPartialLoopInjectionRinsingVolume && base.Reader.NamespaceURI == id2_Item))
							{
								// RinsingVolume holds slot 5, the slot the pickup-loop reader uses
								// for TransportVolume.
								o.RinsingVolume = base.Reader.ReadElementContentAsInt();
								paramsRead[5] = true;
							}
							else if (!paramsRead[6] && (base.Reader.LocalName == id_AliasPartialLoopInjectionSyringeSpeed && base.Reader.NamespaceURI == id2_Item))
							{
								// SyringeSpeed here is matched against
								// id_AliasPartialLoopInjectionSyringeSpeed, not the
								// id_Alias_Syringe_Speed name used by the syringe readers.
								o.SyringeSpeed = base.Reader.ReadElementContentAsInt();
								paramsRead[6] = true;
							}
							else if (!paramsRead[7] && (base.Reader.LocalName == id_AliasPartialLoopInjectionWashAfterInjection && base.Reader.NamespaceURI == id2_Item))
							{
								o.WashAfterInjection = System.Xml.XmlConvert.ToBoolean(base.Reader.ReadElementString().ToLower());
								paramsRead[7] = true;
							}
							else if (!paramsRead[8] && (base.Reader.LocalName == id_AliasPartialLoopInjectionInjectionVolume && base.Reader.NamespaceURI == id2_Item))
							{
								// InjectionVolume and VolumeInput are both whole-number children,
								// each with its own slot.
								o.InjectionVolume = base.Reader.ReadElementContentAsInt();
								paramsRead[8] = true;
							}
							else if (!paramsRead[9] && (base.Reader.LocalName == id_AliasPartialLoopInjectionVolumeInput && base.Reader.NamespaceURI == id2_Item))
							{
								o.VolumeInput = base.Reader.ReadElementContentAsInt();
								paramsRead[9] = true;
							}
							else if (!paramsRead[10] && (base.Reader.LocalName == id58_Time && base.Reader.NamespaceURI == id2_Item))
							{
								// Time is matched against the shared id58_Time name, like in every
								// other reader, but here it sits in the last slot.
								o.Time = System.Xml.XmlConvert.ToDouble(base.Reader.ReadElementString());
								paramsRead[10] = true;
							}
							else
							{
								UnknownNode((object)o, ":Parallel, :AirSegment, :HeadSpacePressure, :NeedleHeight, :RinsingVolume, :SyringeSpeed, :WashAfterInjection, :InjectionVolume, :VolumeInput");
							}
						}
						else
						{
							UnknownNode((object)o, ":Parallel, :AirSegment, :HeadSpacePressure, :NeedleHeight, :RinsingVolume, :SyringeSpeed, :WashAfterInjection, :InjectionVolume, :VolumeInput");
						}
						CheckReaderCount(ref whileIterations, ref readerCount);
					}

					base.ReadEndElement();
					return o;
				}

				/// <summary>
				/// Read150_AliasPickupLoopInjection
				/// PickupLoop Injection
				/// </summary>
				/// <param name="isNullable">bool</param>
				/// <param name="checkType">bool</param>
				/// <returns>SerializerAliasPickupLoopInjection</returns>
				private Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.PickupLoop.SerializerAliasPickupLoopInjection Read150_AliasPickupLoopInjection(bool isNullable, bool checkType)
				{
					System.Xml.XmlQualifiedName xsiType = checkType ? base.GetXsiType() : null;
					bool isNull = false;
					if (isNullable) isNull = base.ReadNull();

					if (checkType)
					{
						if (xsiType != null && (xsiType.Name != id_AliasPickupLoopInjection || xsiType.Namespace != id2_Item)) throw base.CreateUnknownTypeException(xsiType);
					}

					if (isNull) return null;
					Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.PickupLoop.SerializerAliasPickupLoopInjection o = new Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.PickupLoop.SerializerAliasPickupLoopInjection();
					// Same eleven-slot layout as the partial-loop reader. TransportVolume is in
					// slot 5 where that reader has RinsingVolume, and every child name is compared
					// against this type's own id fields.
					bool[] paramsRead = new bool[11];

					while (base.Reader.MoveToNextAttribute())
					{
						if (!paramsRead[1] && (base.Reader.LocalName == id57_ObjectID && base.Reader.NamespaceURI == id2_Item))
						{
							o.ObjectID = base.Reader.Value;
							paramsRead[1] = true;
						}
						else if (!base.IsXmlnsAttribute(base.Reader.Name))
						{
							UnknownNode((object)o, ":ObjectID");
						}
					}

					base.Reader.MoveToElement();
					if (base.Reader.IsEmptyElement)
					{
						base.Reader.Skip();
						return o;
					}

					base.Reader.ReadStartElement();
					int whileIterations = 0;
					int readerCount = base.ReaderCount;
					while (base.Reader.NodeType != System.Xml.XmlNodeType.EndElement && base.Reader.NodeType != System.Xml.XmlNodeType.None)
					{
						if (base.Reader.NodeType == System.Xml.XmlNodeType.Element)
						{
							if (!paramsRead[0] && (base.Reader.LocalName == id58_Parallel && base.Reader.NamespaceURI == id2_Item))
							{
								// Booleans are lowercased before parsing, as in the partial-loop
								// reader. An empty child element gives an empty string, which
								// ToBoolean rejects with FormatException.
								o.Parallel = System.Xml.XmlConvert.ToBoolean(base.Reader.ReadElementString().ToLower());
								paramsRead[0] = true;
							}
							else if (!paramsRead[2] && (base.Reader.LocalName == id_AliasPickupLoopInjectionAirSegment && base.Reader.NamespaceURI == id2_Item))
							{
								o.AirSegment = System.Xml.XmlConvert.ToBoolean(base.Reader.ReadElementString().ToLower());
								paramsRead[2] = true;
							}
							else if (!paramsRead[3] && (base.Reader.LocalName == id_AliasPickupLoopInjectionHeadSpacePressure && base.Reader.NamespaceURI == id2_Item))
							{
								o.HeadSpacePressure = System.Xml.XmlConvert.ToBoolean(base.Reader.ReadElementString().ToLower());
								paramsRead[3] = true;
							}
							else if (!paramsRead[4] && (base.Reader.LocalName == id_AliasPickupLoopInjectionNeedleHeight && base.Reader.NamespaceURI == id2_Item))
							{
								// NeedleHeight is narrowed from double to float here too, so
								// precision beyond about seven digits is lost.
								o.NeedleHeight = (float)System.Xml.XmlConvert.ToDouble(base.Reader.ReadElementString());
								paramsRead[4] = true;
							}
							else if (!paramsRead[5] && (base.Reader.LocalName == id_AliasPickupLoopInjectionTransportVolume && base.Reader.NamespaceURI == id2_Item))
							{
								// TransportVolume must be a whole number. Decimal text throws from
								// ReadElementContentAsInt.
								o.TransportVolume = base.Reader.ReadElementContentAsInt();
								paramsRead[5] = true;
							}
							else if (!paramsRead[6] && (base.Reader.LocalName == id_AliasPickupLoopInjectionSyringeSpeed && base.Reader.NamespaceURI == id2_Item))
							{
								o.SyringeSpeed = base.Reader.ReadElementContentAsInt();
								paramsRead[6] = true;
							}
							else if (!paramsRead[7] && (base.Reader.LocalName == id_AliasPickupLoopInjectionWashAfterInjection && base.Reader.NamespaceURI == id2_Item))
							{
								o.WashAfterInjection = System.Xml.XmlConvert.ToBoolean(base.Reader.ReadElementString().ToLower());
								paramsRead[7] = true;
							}
							else if (!paramsRead[8] && (base.Reader.LocalName == id_AliasPickupLoopInjectionInjectionVolume && base.Reader.NamespaceURI == id2_Item))
							{
								o.InjectionVolume = base.Reader.ReadElementContentAsInt();
								paramsRead[8] = true;
							}
							else if (!paramsRead[9] && (base.Reader.LocalName == id_AliasPickupLoopInjectionVolumeInput && base.Reader.NamespaceURI == id2_Item))
							{
								o.VolumeInput = base.Reader.ReadElementContentAsInt();
								paramsRead[9] = true;
							}
							else if (!paramsRead[10] && (base.Reader.LocalName == id58_Time && base.Reader.NamespaceURI == id2_Item))
							{
								o.Time = System.Xml.XmlConvert.ToDouble(base.Reader.ReadElementString());
								paramsRead[10] = true;
							}
							else
							{
								UnknownNode((object)o, ":Parallel, :AirSegment, :HeadSpacePressure, :NeedleHeight, :TransportVolume, :SyringeSpeed, :WashAfterInjection, :InjectionVolume, :VolumeInput");
							}
						}
						else
						{
							UnknownNode((object)o, ":Parallel, :AirSegment, :HeadSpacePressure, :NeedleHeight, :TransportVolume, :SyringeSpeed, :WashAfterInjection, :InjectionVolume, :VolumeInput");
						}
						CheckReaderCount(ref whileIterations, ref readerCount);
					}

					base.ReadEndElement();
					return o;
				}

				/// <summary>
				/// Read150_AliasInjectorSwitchPosition
				/// Alias Injector Switch Position
				/// </summary>
				/// <param name="isNullable">bool</param>
				/// <param name="checkType">bool</param>
				/// <returns>SerializerAliasInjectorSwitchPosition</returns>
				private Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.Injector.SerializerAliasInjectorSwitchPosition Read150_AliasInjectorSwitchPosition(bool isNullable, bool checkType)
				{
					System.Xml.XmlQualifiedName xsiType = checkType ? base.GetXsiType() : null;
					bool isNull = false;
					if (isNullable) isNull = base.ReadNull();

					if (checkType)
					{
						// The xsi:type test compares against id_AliasInjector. The syringe switch
						// reader below does the same with id_AliasSyringe.
						if (xsiType != null && (xsiType.Name != id_AliasInjector || xsiType.Namespace != id2_Item)) throw base.CreateUnknownTypeException(xsiType);
					}

					if (isNull) return null;
					Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.Injector.SerializerAliasInjectorSwitchPosition o = new Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.Injector.SerializerAliasInjectorSwitchPosition();
					// Four slots: 0 Parallel, 1 ObjectID, 2 StartPosition, 3 Time.
					bool[] paramsRead = new bool[4];

					while (base.Reader.MoveToNextAttribute())
					{
						if (!paramsRead[1] && (base.Reader.LocalName == id57_ObjectID && base.Reader.NamespaceURI == id2_Item))
						{
							o.ObjectID = base.Reader.Value;
							paramsRead[1] = true;
						}
						else if (!base.IsXmlnsAttribute(base.Reader.Name))
						{
							UnknownNode((object)o, ":ObjectID");
						}
					}

					base.Reader.MoveToElement();
					if (base.Reader.IsEmptyElement)
					{
						base.Reader.Skip();
						return o;
					}

					base.Reader.ReadStartElement();
					int whileIterations = 0;
					int readerCount = base.ReaderCount;
					while (base.Reader.NodeType != System.Xml.XmlNodeType.EndElement && base.Reader.NodeType != System.Xml.XmlNodeType.None)
					{
						if (base.Reader.NodeType == System.Xml.XmlNodeType.Element)
						{
							if (!paramsRead[0] && (base.Reader.LocalName == id58_Parallel && base.Reader.NamespaceURI == id2_Item))
							{
								o.Parallel = System.Xml.XmlConvert.ToBoolean(base.Reader.ReadElementString());
								paramsRead[0] = true;
							}
							else if (!paramsRead[2] && (base.Reader.LocalName == id_AliasInjectorStartPosition && base.Reader.NamespaceURI == id2_Item))
							{
								// StartPosition is read as an int with no range check in this
								// method, so any Int32 value, negative included, reaches the
								// object.
								o.StartPosition = base.Reader.ReadElementContentAsInt();
								paramsRead[2] = true;
							}
							else if (!paramsRead[3] && (base.Reader.LocalName == id58_Time && base.Reader.NamespaceURI == id2_Item))
							{
								o.Time = System.Xml.XmlConvert.ToDouble(base.Reader.ReadElementString());
								paramsRead[3] = true;
							}
							else
							{
								UnknownNode((object)o, ":Parallel, :Index, :StartPosition");
							}
						}
						else
						{
							UnknownNode((object)o, ":Parallel, :Index, :StartPosition");
						}
						CheckReaderCount(ref whileIterations, ref readerCount);
					}

					base.ReadEndElement();
					return o;
				}

				/// <summary>
				/// Read150_AliasSyringeSwitchPosition
				/// Alias Syringe Switch Position
				/// </summary>
				/// <param name="isNullable">bool</param>
				/// <param name="checkType">bool</param>
				/// <returns>SerializerAliasSyringeSwitchPosition</returns>
				private Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.Syringe.SerializerAliasSyringeSwitchPosition Read150_AliasSyringeSwitchPosition(bool isNullable, bool checkType)
				{
					System.Xml.XmlQualifiedName xsiType = checkType ? base.GetXsiType() : null;
					bool isNull = false;
					if (isNullable) isNull = base.ReadNull();

					if (checkType)
					{
						// Accepts an xsi:type of id_AliasSyringe in namespace id2_Item; anything
						// else given with checkType set throws.
						if (xsiType != null && (xsiType.Name != id_AliasSyringe || xsiType.Namespace != id2_Item)) throw base.CreateUnknownTypeException(xsiType);
					}

					if (isNull) return null;
					Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.Syringe.SerializerAliasSyringeSwitchPosition o = new Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.Syringe.SerializerAliasSyringeSwitchPosition();
					// Same four-slot layout as the injector switch reader. StartPosition is
					// matched against id_AliasSyringeStartPosition instead.
					bool[] paramsRead = new bool[4];

					while (base.Reader.MoveToNextAttribute())
					{
						if (!paramsRead[1] && (base.Reader.LocalName == id57_ObjectID && base.Reader.NamespaceURI == id2_Item))
						{
							o.ObjectID = base.Reader.Value;
							paramsRead[1] = true;
						}
						else if (!base.IsXmlnsAttribute(base.Reader.Name))
						{
							UnknownNode((object)o, ":ObjectID");
						}
					}

					base.Reader.MoveToElement();
					if (base.Reader.IsEmptyElement)
					{
						base.Reader.Skip();
						return o;
					}

					base.Reader.ReadStartElement();
					int whileIterations = 0;
					int readerCount = base.ReaderCount;
					while (base.Reader.NodeType != System.Xml.XmlNodeType.EndElement && base.Reader.NodeType != System.Xml.XmlNodeType.None)
					{
						if (base.Reader.NodeType == System.Xml.XmlNodeType.Element)
						{
							if (!paramsRead[0] && (base.Reader.LocalName == id58_Parallel && base.Reader.NamespaceURI == id2_Item))
							{
								o.Parallel = System.Xml.XmlConvert.ToBoolean(base.Reader.ReadElementString());
								paramsRead[0] = true;
							}
							else if (!paramsRead[2] && (base.Reader.LocalName == id_AliasSyringeStartPosition && base.Reader.NamespaceURI == id2_Item))
							{
								// Like the injector reader, StartPosition is copied as a plain int
								// with no range check here.
								o.StartPosition = base.Reader.ReadElementContentAsInt();
								paramsRead[2] = true;
							}
							else if (!paramsRead[3] && (base.Reader.LocalName == id58_Time && base.Reader.NamespaceURI == id2_Item))
							{
								o.Time = System.Xml.XmlConvert.ToDouble(base.Reader.ReadElementString());
								paramsRead[3] = true;
							}
							else
							{
								UnknownNode((object)o, ":Parallel, :Index, :StartPosition");
							}
						}
						else
						{
							UnknownNode((object)o, ":Parallel, :Index, :StartPosition");
						}
						CheckReaderCount(ref whileIterations, ref readerCount);
					}

					base.ReadEndElement();
					return o;
				}
				
				/// <summary>
				/// Read150_EventSet
				/// Event Set
				/// </summary>
				/// <param name="isNullable">bool</param>
				/// <param name="checkType">bool</param>
				/// <returns>SerializerEventSet</returns>
				private Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Events.SerializerEventSet Read150_EventSet(bool isNullable, bool checkType)
				{
					System.Xml.XmlQualifiedName xsiType = checkType ? base.GetXsiType() : null;
					bool isNull = false;
					if (isNullable) isNull = base.ReadNull();

					if (checkType)
					{
						if (xsiType != null && (xsiType.Name != id_EventSet || xsiType.Namespace != id2_Item)) throw base.CreateUnknownTypeException(xsiType);
					}

					if (isNull) return null;
					Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Events.SerializerEventSet o = new Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Events.SerializerEventSet();
					// Four slots: 0 Parallel, 1 ObjectID, 2 Name, 3 Time.
					bool[] paramsRead = new bool[4];

					while (base.Reader.MoveToNextAttribute())
					{
						if (!paramsRead[1] && (base.Reader.LocalName == id57_ObjectID && base.Reader.NamespaceURI == id2_Item))
						{
							o.ObjectID = base.Reader.Value;
							paramsRead[1] = true;
						}
						else if (!base.IsXmlnsAttribute(base.Reader.Name))
						{
							UnknownNode((object)o, ":ObjectID");
						}
					}

					base.Reader.MoveToElement();
					if (base.Reader.IsEmptyElement)
					{
						base.Reader.Skip();
						return o;
					}

					base.Reader.ReadStartElement();
					int whileIterations = 0;
					int readerCount = base.ReaderCount;
					while (base.Reader.NodeType != System.Xml.XmlNodeType.EndElement && base.Reader.NodeType != System.Xml.XmlNodeType.None)
					{
						if (base.Reader.NodeType == System.Xml.XmlNodeType.Element)
						{
							if (!paramsRead[0] && (base.Reader.LocalName == id58_Parallel && base.Reader.NamespaceURI == id2_Item))
							{
								o.Parallel = System.Xml.XmlConvert.ToBoolean(base.Reader.ReadElementString());
								paramsRead[0] = true;
							}
							else if (!paramsRead[2] && (base.Reader.LocalName == id_EventSet_Name && base.Reader.NamespaceURI == id2_Item))
							{
								// Name is the only child taken as raw text with no conversion. An
								// empty element yields an empty string, not null.
								o.Name = base.Reader.ReadElementString();
								paramsRead[2] = true;
							}
							else if (!paramsRead[3] && (base.Reader.LocalName == id58_Time && base.Reader.NamespaceURI == id2_Item))
							{
								o.Time = System.Xml.XmlConvert.ToDouble(base.Reader.ReadElementString());
								paramsRead[3] = true;
							}
							else
							{
								UnknownNode((object)o, ":Parallel, :Name");
							}
						}
						else
						{
							UnknownNode((object)o, ":Parallel, :Name");
						}
						CheckReaderCount(ref whileIterations, ref readerCount);
					}

					base.ReadEndElement();
					return o;
				}

				/// <summary>
				/// Read150_MeasureConductivity
				/// Virgo Measure Conductivity
				/// </summary>
				/// <param name="isNullable">bool</param>
				/// <param name="checkType">bool</param>
				/// <returns>SerializerMeasureConductivity</returns>
				private Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.ConductivityDetector.SerializerMeasureConductivity Read150_MeasureConductivity(bool isNullable, bool checkType)
				{
					System.Xml.XmlQualifiedName xsiType = checkType ? base.GetXsiType() : null;
					bool isNull = false;
					if (isNullable) isNull = base.ReadNull();

					if (checkType)
					{
						if (xsiType != null && (xsiType.Name != id_MeasureConductivity || xsiType.Namespace != id2_Item)) throw base.CreateUnknownTypeException(xsiType);
					}

					if (isNull) return null;
					Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.ConductivityDetector.SerializerMeasureConductivity o = new Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.ConductivityDetector.SerializerMeasureConductivity();
					// Four slots: 0 Parallel, 1 ObjectID, 2 Index, 3 Time.
					bool[] paramsRead = new bool[4];

					while (base.Reader.MoveToNextAttribute())
					{
						if (!paramsRead[1] && (base.Reader.LocalName == id57_ObjectID && base.Reader.NamespaceURI == id2_Item))
						{
							o.ObjectID = base.Reader.Value;
							paramsRead[1] = true;
						}
						else if (!base.IsXmlnsAttribute(base.Reader.Name))
						{
							UnknownNode((object)o, ":ObjectID");
						}
					}

					base.Reader.MoveToElement();
					if (base.Reader.IsEmptyElement)
					{
						base.Reader.Skip();
						return o;
					}

					base.Reader.ReadStartElement();
					int whileIterations = 0;
					int readerCount = base.ReaderCount;
					while (base.Reader.NodeType != System.Xml.XmlNodeType.EndElement && base.Reader.NodeType != System.Xml.XmlNodeType.None)
					{
						if (base.Reader.NodeType == System.Xml.XmlNodeType.Element)
						{
							if (!paramsRead[0] && (base.Reader.LocalName == id58_Parallel && base.Reader.NamespaceURI == id2_Item))
							{
								o.Parallel = System.Xml.XmlConvert.ToBoolean(base.Reader.ReadElementString());
								paramsRead[0] = true;
							}
							else if (!paramsRead[2] && (base.Reader.LocalName == id_DetectorIndex && base.Reader.NamespaceURI == id2_Item))
							{
								// Index is matched against id_DetectorIndex rather than an id
								// named after this type, and is read as an int.
								o.Index = base.Reader.ReadElementContentAsInt();
								paramsRead[2] = true;
							}
							else if (!paramsRead[3] && (base.Reader.LocalName == id58_Time && base.Reader.NamespaceURI == id2_Item))
							{
								o.Time = System.Xml.XmlConvert.ToDouble(base.Reader.ReadElementString());
								paramsRead[3] = true;
							}
							else
							{
								UnknownNode((object)o, ":Parallel, :Index");
							}
						}
						else
						{
							UnknownNode((object)o, ":Parallel, :Index");
						}
						CheckReaderCount(ref whileIterations, ref readerCount);
					}

					base.ReadEndElement();
					// Members whose child elements were absent keep their constructor values. No
					// slot is inspected after the loop, so a missing child raises no error.
					return o;
				}
				#endregion
			}
			#endregion
        }
        #endregion
    }
	#endregion
}
