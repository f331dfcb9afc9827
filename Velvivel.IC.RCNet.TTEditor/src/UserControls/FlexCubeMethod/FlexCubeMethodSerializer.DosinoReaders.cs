/*
 * Turns XML elements into Dosino step objects (Dose, Aspirate, Fill, Eject, ChangePort, Empty,
 * Prepare, DoseInGradient) and a peristaltic pump object, working through the
 * XmlSerializationReader base class. Each Read150_ method takes the same path: it reads xsi:type
 * and xsi:nil, takes ObjectID from an attribute, then walks the child elements in any order and
 * converts each into one property. Unknown attributes, elements and other nodes are handed to
 * UnknownNode. The methods share only the base reader (this.Reader) and the id_ name fields they
 * compare against. Each one must be called with the reader on the object's start tag, and it
 * returns with the reader past that element.
 */
namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    ///This class provides the code for all the methods XML deserialization for FlexCube.
    /// </summary>    
    public static partial class FlexCubeMethodSerializer
    {
        private static partial class Content
        {
            public partial class XmlSerializationReaderFlexCubeMethod: System.Xml.Serialization.XmlSerializationReader
            {
                /// <summary>
                /// Builds a SerializerDose from the current element. It returns null only when
                /// isNullable is true and the element carries xsi:nil. It throws through
                /// CreateUnknownTypeException when checkType is true and xsi:type names another
                /// type. Otherwise it returns a new object whose properties are filled from
                /// whatever attributes and children are present.
                /// </summary>
                private Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.SerializerDose Read150_Dose(bool isNullable, bool checkType)
                {
                    // xsi:type is read before ReadNull because ReadNull consumes a nil element,
                    // and the attribute can no longer be read after that. When checkType is false,
                    // xsiType stays null and the type test below is skipped.
                    System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
                    bool isNull = false;
                    // When isNullable is false, xsi:nil is not examined, so an element marked nil
                    // is read like any other element.
                    if (isNullable) isNull = this.ReadNull();
                    // The type test runs before the null return. A nil element that carries a
                    // foreign xsi:type therefore still throws instead of yielding null. An element
                    // without xsi:type passes untouched.
                    if (checkType && !(xsiType == null))
                    {
                        // Both parts must match. An xsi:type with the right local name in a
                        // different namespace is rejected as well.
                        if (xsiType.Name != this.id_Dose || xsiType.Namespace != this.id2_Item)
                            throw this.CreateUnknownTypeException(xsiType);
                    }
                    // ReadNull has already moved the reader past the nil element, so the caller
                    // can continue with the next sibling.
                    if (isNull) return null;
                    // Any property that has no matching attribute or element keeps the value the
                    // constructor gives it.
                    Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.SerializerDose o = new Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.SerializerDose();
                    // Holds one flag per property. Index 1 is the ObjectID attribute, index 0 is
                    // Parallel, and indices 2 to 9 follow the order of the element tests below.
                    // Once a flag is set, a repeat of that element falls through to UnknownNode,
                    // so the first occurrence wins. For example, two Rate elements holding "1.5"
                    // and then "4" leave Rate at 1.5.
                    bool[] paramsRead = new bool[10];
                    // Attributes are scanned before any content. Their order does not matter, and
                    // a second ObjectID attribute is reported as unknown.
                    while (this.Reader.MoveToNextAttribute())
                    {
                        // Matching uses the local name and namespace URI, so the prefix used in
                        // the document makes no difference.
                        if (!paramsRead[1] && (this.Reader.LocalName == this.id57_ObjectID && this.Reader.NamespaceURI == this.id2_Item))
                        {
                            // The attribute text is stored as it is, with no conversion, so an
                            // empty attribute gives an empty string.
                            o.ObjectID = this.Reader.Value;
                            paramsRead[1] = true;
                        }
                        else if (!this.IsXmlnsAttribute(this.Reader.Name))
                            UnknownNode((object) o, ":ObjectID");
                    }
                    // After the attribute loop the reader sits on an attribute node.
                    // IsEmptyElement and ReadStartElement need it back on the element itself.
                    this.Reader.MoveToElement();
                    // For a self-closing element, ObjectID is the only property that can have been
                    // set from the XML. Skip consumes the element so the caller resumes at the
                    // following node.
                    if (this.Reader.IsEmptyElement)
                    {
                        this.Reader.Skip();
                        return o;
                    }
                    // Consumes the start tag, which leaves the reader on the first child node or
                    // on the closing tag.
                    this.Reader.ReadStartElement();
                    // n3 counts loop passes, and readerCount holds the reader position last seen.
                    // CheckReaderCount uses both to detect a pass that failed to move the reader.
                    int n3 = 0;
                    int readerCount = this.ReaderCount;
                    // The loop ends at this element's closing tag, or at NodeType None, which the
                    // reader reports once input is exhausted. A truncated document therefore
                    // cannot keep the loop running forever.
                    while (this.Reader.NodeType != System.Xml.XmlNodeType.EndElement && this.Reader.NodeType != System.Xml.XmlNodeType.None)
                    {
                        // Text, comments and other non-element children go to the outer else
                        // branch. UnknownNode reports and consumes them there.
                        if (this.Reader.NodeType == System.Xml.XmlNodeType.Element)
                        {
                            // Children may come in any order. Each test checks its flag first, so
                            // a repeated element moves on to the later tests and ends in
                            // UnknownNode.
                            if (!paramsRead[0] && this.Reader.LocalName == this.id58_Parallel && this.Reader.NamespaceURI == this.id2_Item)
                            {
                                // XmlConvert.ToBoolean trims whitespace and accepts "true" or "1"
                                // as true and "false" or "0" as false. Any other text, such as
                                // "yes", throws FormatException.
                                o.Parallel = System.Xml.XmlConvert.ToBoolean(this.Reader.ReadElementString());
                                paramsRead[0] = true;
                            }
                            else if (!paramsRead[2] && this.Reader.LocalName == this.id_DosinoIndex && this.Reader.NamespaceURI == this.id2_Item)
                            {
                                // The element matched through id_DosinoIndex goes into Index.
                                // XmlConvert.ToInt32 is culture-invariant: "7" gives 7, "7.0"
                                // throws FormatException and "3000000000" throws
                                // OverflowException.
                                o.Index = System.Xml.XmlConvert.ToInt32(this.Reader.ReadElementString());
                                paramsRead[2] = true;
                            }
                            else if (!paramsRead[3] && this.Reader.LocalName == this.id_DosinoPort && this.Reader.NamespaceURI == this.id2_Item)
                            {
                                // Port follows the same integer rules as Index, so a fractional or
                                // out-of-range value stops deserialization with an exception.
                                o.Port = System.Xml.XmlConvert.ToInt32(this.Reader.ReadElementString());
                                paramsRead[3] = true;
                            }
                            else if (!paramsRead[4] && this.Reader.LocalName == this.id_DosinoRate && this.Reader.NamespaceURI == this.id2_Item)
                            {
                                o.Rate = System.Xml.XmlConvert.ToDouble(this.Reader.ReadElementString());
                                paramsRead[4] = true;
                            }
                            else if (!paramsRead[5] && this.Reader.LocalName == this.id_DosinoFillingRate && this.Reader.NamespaceURI == this.id2_Item)
                            {
                                // FillingRate is read only by this method. Aspirate and the other
                                // steps below have no branch for it and would pass such an element
                                // to UnknownNode.
                                o.FillingRate = System.Xml.XmlConvert.ToDouble(this.Reader.ReadElementString());
                                paramsRead[5] = true;
                            }
                            else if (!paramsRead[6] && this.Reader.LocalName == this.id_DosinoVolumeInput && this.Reader.NamespaceURI == this.id2_Item)
                            {
                                // VolumeInput is parsed with the reader's typed-content method
                                // instead of ReadElementString plus XmlConvert. Either way the
                                // whole element, including its end tag, is consumed.
                                o.VolumeInput = this.Reader.ReadElementContentAsInt();
                                paramsRead[6] = true;
                            }
                            else if (!paramsRead[7] && this.Reader.LocalName == this.id_DosinoVolume && this.Reader.NamespaceURI == this.id2_Item)
                            {
                                // Volume is a double, so fractional text such as "0.25" is kept
                                // exactly as parsed.
                                o.Volume = System.Xml.XmlConvert.ToDouble(this.Reader.ReadElementString());
                                paramsRead[7] = true;
                            }
                            else if (!paramsRead[8] && this.Reader.LocalName == this.id_CylinderVolume && this.Reader.NamespaceURI == this.id2_Item)
                            {
                                // CylinderVolume is parsed as an integer, so "10.5" throws here
                                // even though the neighbouring Volume accepts fractions.
                                o.CylinderVolume = System.Xml.XmlConvert.ToInt32(this.Reader.ReadElementString());
                                paramsRead[8] = true;
                            }
                            else if (!paramsRead[9] && this.Reader.LocalName == this.id58_Time && this.Reader.NamespaceURI == this.id2_Item)
                            {
                                // Time uses the last flag, index 9. Its name field is shared by
                                // every reader in this class.
                                o.Time = System.Xml.XmlConvert.ToDouble(this.Reader.ReadElementString());
                                paramsRead[9] = true;
                            }
                            else
                                UnknownNode((object) o, ":Parallel, :Index, :Port, :Rate, :FillingRate, :VolumeInput, :Volume");
                        }
                        else
                            UnknownNode((object) o, ":Parallel, :Index, :Port, :Rate, :FillingRate, :VolumeInput, :Volume");
                        // Called once per pass after the node has been consumed by a branch or by
                        // UnknownNode, so a pass that leaves the reader in place is detected.
                        this.CheckReaderCount(ref n3, ref readerCount);
                    }
                    // Consumes this element's closing tag, so the caller's own loop sees the next
                    // sibling.
                    this.ReadEndElement();
                    return o;
                }

                /// <summary>
                /// Reads a SerializerAspirate with the same steps as Read150_Dose, but without a
                /// FillingRate branch. A FillingRate-named child here is therefore passed to
                /// UnknownNode. The nil, xsi:type and empty-element rules are the same.
                /// </summary>
                private Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.SerializerAspirate Read150_Aspirate(bool isNullable, bool checkType)
                {
                    // As in the other readers, xsi:type must be taken before ReadNull consumes a
                    // nil element.
                    System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
                    bool isNull = false;
                    if (isNullable) isNull = this.ReadNull();
                    if (checkType && !(xsiType == null))
                    {
                        if (xsiType.Name != this.id_Aspirate || xsiType.Namespace != this.id2_Item)
                            throw this.CreateUnknownTypeException(xsiType);
                    }
                    // The null return comes after the type test, so a nil Aspirate with a
                    // mismatching xsi:type throws.
                    if (isNull) return null;
                    // Properties absent from the XML keep the constructor's values.
                    Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.SerializerAspirate o = new Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.SerializerAspirate();
                    // There are nine flags: 0 Parallel, 1 ObjectID, 2 Index, 3 Port, 4 Rate, 5
                    // VolumeInput, 6 Volume, 7 CylinderVolume and 8 Time. Dropping FillingRate
                    // shifts the later indices down by one compared with Dose.
                    bool[] paramsRead = new bool[9];
                    while (this.Reader.MoveToNextAttribute())
                    {
                        if (!paramsRead[1] && (this.Reader.LocalName == this.id57_ObjectID && this.Reader.NamespaceURI == this.id2_Item))
                        {
                            // ObjectID is taken as raw attribute text, and only the first matching
                            // attribute is used.
                            o.ObjectID = this.Reader.Value;
                            paramsRead[1] = true;
                        }
                        else if (!this.IsXmlnsAttribute(this.Reader.Name))
                            UnknownNode((object) o, ":ObjectID");
                    }
                    this.Reader.MoveToElement();
                    // A self-closing Aspirate element returns with no child values read.
                    if (this.Reader.IsEmptyElement)
                    {
                        this.Reader.Skip();
                        return o;
                    }
                    // After the start tag the loop below accepts the children in any order.
                    this.Reader.ReadStartElement();
                    int n3 = 0;
                    int readerCount = this.ReaderCount;
                    // The None check ends the loop if input runs out before the closing tag.
                    while (this.Reader.NodeType != System.Xml.XmlNodeType.EndElement && this.Reader.NodeType != System.Xml.XmlNodeType.None)
                    {
                        if (this.Reader.NodeType == System.Xml.XmlNodeType.Element)
                        {
                            if (!paramsRead[0] && this.Reader.LocalName == this.id58_Parallel && this.Reader.NamespaceURI == this.id2_Item)
                            {
                                // Parallel accepts only "true", "false", "1" or "0", with
                                // surrounding whitespace allowed.
                                o.Parallel = System.Xml.XmlConvert.ToBoolean(this.Reader.ReadElementString());
                                paramsRead[0] = true;
                            }
                            else if (!paramsRead[2] && this.Reader.LocalName == this.id_DosinoIndex && this.Reader.NamespaceURI == this.id2_Item)
                            {
                                // Index and Port below are invariant integers, so a leading "+" is
                                // accepted but a decimal point is not.
                                o.Index = System.Xml.XmlConvert.ToInt32(this.Reader.ReadElementString());
                                paramsRead[2] = true;
                            }
                            else if (!paramsRead[3] && this.Reader.LocalName == this.id_DosinoPort && this.Reader.NamespaceURI == this.id2_Item)
                            {
                                o.Port = System.Xml.XmlConvert.ToInt32(this.Reader.ReadElementString());
                                paramsRead[3] = true;
                            }
                            else if (!paramsRead[4] && this.Reader.LocalName == this.id_DosinoRate && this.Reader.NamespaceURI == this.id2_Item)
                            {
                                // Rate is a double here, so "0.5" is accepted. The peristaltic
                                // reader below parses its Rate as an integer instead.
                                o.Rate = System.Xml.XmlConvert.ToDouble(this.Reader.ReadElementString());
                                paramsRead[4] = true;
                            }
                            else if (!paramsRead[5] && this.Reader.LocalName == this.id_DosinoVolumeInput && this.Reader.NamespaceURI == this.id2_Item)
                            {
                                // VolumeInput uses flag 5 in this method, not flag 6 as in Dose.
                                o.VolumeInput = this.Reader.ReadElementContentAsInt();
                                paramsRead[5] = true;
                            }
                            else if (!paramsRead[6] && this.Reader.LocalName == this.id_DosinoVolume && this.Reader.NamespaceURI == this.id2_Item)
                            {
                                // Volume is a double, parsed invariantly.
                                o.Volume = System.Xml.XmlConvert.ToDouble(this.Reader.ReadElementString());
                                paramsRead[6] = true;
                            }
                            else if (!paramsRead[7] && this.Reader.LocalName == this.id_CylinderVolume && this.Reader.NamespaceURI == this.id2_Item)
                            {
                                // CylinderVolume must be integral, so "12" parses and "12.0"
                                // throws.
                                o.CylinderVolume = System.Xml.XmlConvert.ToInt32(this.Reader.ReadElementString());
                                paramsRead[7] = true;
                            }
                            else if (!paramsRead[8] && this.Reader.LocalName == this.id58_Time && this.Reader.NamespaceURI == this.id2_Item)
                            {
                                // Time uses flag 8, the last slot in this method's array.
                                o.Time = System.Xml.XmlConvert.ToDouble(this.Reader.ReadElementString());
                                paramsRead[8] = true;
                            }
                            else
                                UnknownNode((object) o, ":Parallel, :Index, :Port, :Rate, :VolumeInput, :Volume");
                        }
                        else
                            UnknownNode((object) o, ":Parallel, :Index, :Port, :Rate, :VolumeInput, :Volume");
                        // Each pass ends with the stall check so that malformed content cannot
                        // hold the loop in place.
                        this.CheckReaderCount(ref n3, ref readerCount);
                    }
                    // Consumes the closing tag, which leaves the reader on the Aspirate's next
                    // sibling.
                    this.ReadEndElement();
                    return o;
                }

                /// <summary>
                /// Reads a SerializerFill that has no volume fields, only Parallel, ObjectID,
                /// Index, Port, Rate, CylinderVolume and Time. Volume or VolumeInput children are
                /// passed to UnknownNode and never stored.
                /// </summary>
                private Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.SerializerFill Read150_Fill(bool isNullable, bool checkType)
                {
                    // The xsi:type attribute is read before the nil test consumes the element.
                    System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
                    bool isNull = false;
                    if (isNullable) isNull = this.ReadNull();
                    if (checkType && !(xsiType == null))
                    {
                        if (xsiType.Name != this.id_Fill || xsiType.Namespace != this.id2_Item)
                            throw this.CreateUnknownTypeException(xsiType);
                    }
                    // A nil Fill element returns null only after passing the type test.
                    if (isNull) return null;
                    Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.SerializerFill o = new Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.SerializerFill();
                    // There are seven flags: 0 Parallel, 1 ObjectID, 2 Index, 3 Port, 4 Rate, 5
                    // CylinderVolume and 6 Time.
                    bool[] paramsRead = new bool[7];
                    while (this.Reader.MoveToNextAttribute())
                    {
                        if (!paramsRead[1] && (this.Reader.LocalName == this.id57_ObjectID && this.Reader.NamespaceURI == this.id2_Item))
                        {
                            o.ObjectID = this.Reader.Value;
                            paramsRead[1] = true;
                        }
                        else if (!this.IsXmlnsAttribute(this.Reader.Name))
                            UnknownNode((object) o, ":ObjectID");
                    }
                    this.Reader.MoveToElement();
                    // For an empty Fill element, Index, Port, Rate, CylinderVolume and Time keep
                    // their constructor values.
                    if (this.Reader.IsEmptyElement)
                    {
                        this.Reader.Skip();
                        return o;
                    }
                    this.Reader.ReadStartElement();
                    int n3 = 0;
                    int readerCount = this.ReaderCount;
                    // The loop ends at the closing tag or at end of input.
                    while (this.Reader.NodeType != System.Xml.XmlNodeType.EndElement && this.Reader.NodeType != System.Xml.XmlNodeType.None)
                    {
                        if (this.Reader.NodeType == System.Xml.XmlNodeType.Element)
                        {
                            if (!paramsRead[0] && this.Reader.LocalName == this.id58_Parallel && this.Reader.NamespaceURI == this.id2_Item)
                            {
                                o.Parallel = System.Xml.XmlConvert.ToBoolean(this.Reader.ReadElementString());
                                paramsRead[0] = true;
                            }
                            else if (!paramsRead[2] && this.Reader.LocalName == this.id_DosinoIndex && this.Reader.NamespaceURI == this.id2_Item)
                            {
                                o.Index = System.Xml.XmlConvert.ToInt32(this.Reader.ReadElementString());
                                paramsRead[2] = true;
                            }
                            else if (!paramsRead[3] && this.Reader.LocalName == this.id_DosinoPort && this.Reader.NamespaceURI == this.id2_Item)
                            {
                                o.Port = System.Xml.XmlConvert.ToInt32(this.Reader.ReadElementString());
                                paramsRead[3] = true;
                            }
                            else if (!paramsRead[4] && this.Reader.LocalName == this.id_DosinoRate && this.Reader.NamespaceURI == this.id2_Item)
                            {
                                // Rate is read as a double, with the same invariant parsing as in
                                // Dose.
                                o.Rate = System.Xml.XmlConvert.ToDouble(this.Reader.ReadElementString());
                                paramsRead[4] = true;
                            }
                            else if (!paramsRead[5] && this.Reader.LocalName == this.id_CylinderVolume && this.Reader.NamespaceURI == this.id2_Item)
                            {
                                // CylinderVolume takes flag 5 here, directly after Rate.
                                o.CylinderVolume = System.Xml.XmlConvert.ToInt32(this.Reader.ReadElementString());
                                paramsRead[5] = true;
                            }
                            else if (!paramsRead[6] && this.Reader.LocalName == this.id58_Time && this.Reader.NamespaceURI == this.id2_Item)
                            {
                                // Time fills the last of the seven flags.
                                o.Time = System.Xml.XmlConvert.ToDouble(this.Reader.ReadElementString());
                                paramsRead[6] = true;
                            }
                            else
                                UnknownNode((object) o, ":Parallel, :Index, :Port, :Rate");
                        }
                        else
                            UnknownNode((object) o, ":Parallel, :Index, :Port, :Rate");
                        // The stall check runs after every child, whether it was recognised or
                        // not.
                        this.CheckReaderCount(ref n3, ref readerCount);
                    }
                    // Consumes the Fill closing tag before returning the object.
                    this.ReadEndElement();
                    return o;
                }

                /// <summary>
                /// Reads a SerializerEject using the same property set and flag layout as
                /// Read150_Fill. It differs only in the type it creates and in the name it checks
                /// against xsi:type.
                /// </summary>
                private Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.SerializerEject Read150_Eject(bool isNullable, bool checkType)
                {
                    // The xsi:type attribute is read before ReadNull can move past a nil element.
                    System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
                    bool isNull = false;
                    if (isNullable) isNull = this.ReadNull();
                    if (checkType && !(xsiType == null))
                    {
                        // An xsi:type naming Fill is rejected here, even though the two types
                        // carry the same fields.
                        if (xsiType.Name != this.id_Eject || xsiType.Namespace != this.id2_Item)
                            throw this.CreateUnknownTypeException(xsiType);
                    }
                    // A nil element yields null, and the reader is already beyond it.
                    if (isNull) return null;
                    Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.SerializerEject o = new Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.SerializerEject();
                    // There are seven flags, with the same index meanings as in Read150_Fill.
                    bool[] paramsRead = new bool[7];
                    while (this.Reader.MoveToNextAttribute())
                    {
                        if (!paramsRead[1] && (this.Reader.LocalName == this.id57_ObjectID && this.Reader.NamespaceURI == this.id2_Item))
                        {
                            o.ObjectID = this.Reader.Value;
                            paramsRead[1] = true;
                        }
                        else if (!this.IsXmlnsAttribute(this.Reader.Name))
                            UnknownNode((object) o, ":ObjectID");
                    }
                    this.Reader.MoveToElement();
                    // An empty Eject element returns with only ObjectID possibly set.
                    if (this.Reader.IsEmptyElement)
                    {
                        this.Reader.Skip();
                        return o;
                    }
                    this.Reader.ReadStartElement();
                    int n3 = 0;
                    int readerCount = this.ReaderCount;
                    // The loop runs until the closing tag, or until the reader runs out of input.
                    while (this.Reader.NodeType != System.Xml.XmlNodeType.EndElement && this.Reader.NodeType != System.Xml.XmlNodeType.None)
                    {
                        if (this.Reader.NodeType == System.Xml.XmlNodeType.Element)
                        {
                            if (!paramsRead[0] && this.Reader.LocalName == this.id58_Parallel && this.Reader.NamespaceURI == this.id2_Item)
                            {
                                // Invalid Parallel text throws FormatException, which ends the
                                // whole deserialization.
                                o.Parallel = System.Xml.XmlConvert.ToBoolean(this.Reader.ReadElementString());
                                paramsRead[0] = true;
                            }
                            else if (!paramsRead[2] && this.Reader.LocalName == this.id_DosinoIndex && this.Reader.NamespaceURI == this.id2_Item)
                            {
                                o.Index = System.Xml.XmlConvert.ToInt32(this.Reader.ReadElementString());
                                paramsRead[2] = true;
                            }
                            else if (!paramsRead[3] && this.Reader.LocalName == this.id_DosinoPort && this.Reader.NamespaceURI == this.id2_Item)
                            {
                                o.Port = System.Xml.XmlConvert.ToInt32(this.Reader.ReadElementString());
                                paramsRead[3] = true;
                            }
                            else if (!paramsRead[4] && this.Reader.LocalName == this.id_DosinoRate && this.Reader.NamespaceURI == this.id2_Item)
                            {
                                o.Rate = System.Xml.XmlConvert.ToDouble(this.Reader.ReadElementString());
                                paramsRead[4] = true;
                            }
                            else if (!paramsRead[5] && this.Reader.LocalName == this.id_CylinderVolume && this.Reader.NamespaceURI == this.id2_Item)
                            {
                                // CylinderVolume is integral and takes flag 5, as in Fill.
                                o.CylinderVolume = System.Xml.XmlConvert.ToInt32(this.Reader.ReadElementString());
                                paramsRead[5] = true;
                            }
                            else if (!paramsRead[6] && this.Reader.LocalName == this.id58_Time && this.Reader.NamespaceURI == this.id2_Item)
                            {
                                // Time is a double, parsed with the invariant rules described for
                                // Dose.
                                o.Time = System.Xml.XmlConvert.ToDouble(this.Reader.ReadElementString());
                                paramsRead[6] = true;
                            }
                            else
                                UnknownNode((object) o, ":Parallel, :Index, :Port, :Rate");
                        }
                        else
                            UnknownNode((object) o, ":Parallel, :Index, :Port, :Rate");
                        // The stall check is called once per loop pass.
                        this.CheckReaderCount(ref n3, ref readerCount);
                    }
                    // Consumes the Eject end tag.
                    this.ReadEndElement();
                    return o;
                }

                /// <summary>
                /// Reads a SerializerChangePort, which has Parallel, ObjectID, Index, Port,
                /// CylinderVolume and Time but no Rate. A Rate child is therefore handed to
                /// UnknownNode.
                /// </summary>
                private Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.SerializerChangePort Read150_ChangePort(bool isNullable, bool checkType)
                {
                    // The xsi:type value is captured while the element's attributes are still
                    // readable.
                    System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
                    bool isNull = false;
                    if (isNullable) isNull = this.ReadNull();
                    if (checkType && !(xsiType == null))
                    {
                        if (xsiType.Name != this.id_ChangePort || xsiType.Namespace != this.id2_Item)
                            throw this.CreateUnknownTypeException(xsiType);
                    }
                    // Returns null for a nil element once the type test has passed.
                    if (isNull) return null;
                    Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.SerializerChangePort o = new Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.SerializerChangePort();
                    // There are six flags: 0 Parallel, 1 ObjectID, 2 Index, 3 Port, 4
                    // CylinderVolume and 5 Time.
                    bool[] paramsRead = new bool[6];
                    while (this.Reader.MoveToNextAttribute())
                    {
                        if (!paramsRead[1] && (this.Reader.LocalName == this.id57_ObjectID && this.Reader.NamespaceURI == this.id2_Item))
                        {
                            o.ObjectID = this.Reader.Value;
                            paramsRead[1] = true;
                        }
                        else if (!this.IsXmlnsAttribute(this.Reader.Name))
                            UnknownNode((object) o, ":ObjectID");
                    }
                    this.Reader.MoveToElement();
                    // For a self-closing element, the child-reading loop is skipped entirely.
                    if (this.Reader.IsEmptyElement)
                    {
                        this.Reader.Skip();
                        return o;
                    }
                    this.Reader.ReadStartElement();
                    int n3 = 0;
                    int readerCount = this.ReaderCount;
                    // The loop ends at the ChangePort closing tag or at end of input.
                    while (this.Reader.NodeType != System.Xml.XmlNodeType.EndElement && this.Reader.NodeType != System.Xml.XmlNodeType.None)
                    {
                        if (this.Reader.NodeType == System.Xml.XmlNodeType.Element)
                        {
                            if (!paramsRead[0] && this.Reader.LocalName == this.id58_Parallel && this.Reader.NamespaceURI == this.id2_Item)
                            {
                                o.Parallel = System.Xml.XmlConvert.ToBoolean(this.Reader.ReadElementString());
                                paramsRead[0] = true;
                            }
                            else if (!paramsRead[2] && this.Reader.LocalName == this.id_DosinoIndex && this.Reader.NamespaceURI == this.id2_Item)
                            {
                                o.Index = System.Xml.XmlConvert.ToInt32(this.Reader.ReadElementString());
                                paramsRead[2] = true;
                            }
                            else if (!paramsRead[3] && this.Reader.LocalName == this.id_DosinoPort && this.Reader.NamespaceURI == this.id2_Item)
                            {
                                // Port is an invariant integer, so "3" gives 3 and " 3 " is also
                                // accepted because XmlConvert trims whitespace.
                                o.Port = System.Xml.XmlConvert.ToInt32(this.Reader.ReadElementString());
                                paramsRead[3] = true;
                            }
                            else if (!paramsRead[4] && this.Reader.LocalName == this.id_CylinderVolume && this.Reader.NamespaceURI == this.id2_Item)
                            {
                                // With no Rate branch, CylinderVolume moves up to flag 4.
                                o.CylinderVolume = System.Xml.XmlConvert.ToInt32(this.Reader.ReadElementString());
                                paramsRead[4] = true;
                            }
                            else if (!paramsRead[5] && this.Reader.LocalName == this.id58_Time && this.Reader.NamespaceURI == this.id2_Item)
                            {
                                // Time occupies flag 5, the last one.
                                o.Time = System.Xml.XmlConvert.ToDouble(this.Reader.ReadElementString());
                                paramsRead[5] = true;
                            }
                            else
                                UnknownNode((object) o, ":Parallel, :Index, :Port");
                        }
                        else
                            UnknownNode((object) o, ":Parallel, :Index, :Port");
                        // Ensures that each pass has moved the reader.
                        this.CheckReaderCount(ref n3, ref readerCount);
                    }
                    // Consumes the closing tag, so the caller resumes after this step.
                    this.ReadEndElement();
                    return o;
                }

                /// <summary>
                /// Reads a SerializerEmpty with four children (Parallel, Index, CylinderVolume and
                /// Time) plus the ObjectID attribute. Port and Rate children are handed to
                /// UnknownNode.
                /// </summary>
                private Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.SerializerEmpty Read150_Empty(bool isNullable, bool checkType)
                {
                    // The xsi:type attribute is read before the nil check consumes the element.
                    System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
                    bool isNull = false;
                    if (isNullable) isNull = this.ReadNull();
                    if (checkType && !(xsiType == null))
                    {
                        // The type test compares against id_Empty in the shared namespace field
                        // id2_Item.
                        if (xsiType.Name != this.id_Empty || xsiType.Namespace != this.id2_Item)
                            throw this.CreateUnknownTypeException(xsiType);
                    }
                    // Null is returned only for a nil element whose type test has passed.
                    if (isNull) return null;
                    Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.SerializerEmpty o = new Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.SerializerEmpty();
                    // There are five flags: 0 Parallel, 1 ObjectID, 2 Index, 3 CylinderVolume and
                    // 4 Time.
                    bool[] paramsRead = new bool[5];
                    while (this.Reader.MoveToNextAttribute())
                    {
                        if (!paramsRead[1] && (this.Reader.LocalName == this.id57_ObjectID && this.Reader.NamespaceURI == this.id2_Item))
                        {
                            o.ObjectID = this.Reader.Value;
                            paramsRead[1] = true;
                        }
                        else if (!this.IsXmlnsAttribute(this.Reader.Name))
                            UnknownNode((object) o, ":ObjectID");
                    }
                    this.Reader.MoveToElement();
                    // A self-closing element returns immediately, after Skip has consumed it.
                    if (this.Reader.IsEmptyElement)
                    {
                        this.Reader.Skip();
                        return o;
                    }
                    this.Reader.ReadStartElement();
                    int n3 = 0;
                    int readerCount = this.ReaderCount;
                    // The loop runs over the children until the end tag, or until input runs out.
                    while (this.Reader.NodeType != System.Xml.XmlNodeType.EndElement && this.Reader.NodeType != System.Xml.XmlNodeType.None)
                    {
                        if (this.Reader.NodeType == System.Xml.XmlNodeType.Element)
                        {
                            if (!paramsRead[0] && this.Reader.LocalName == this.id58_Parallel && this.Reader.NamespaceURI == this.id2_Item)
                            {
                                o.Parallel = System.Xml.XmlConvert.ToBoolean(this.Reader.ReadElementString());
                                paramsRead[0] = true;
                            }
                            else if (!paramsRead[2] && this.Reader.LocalName == this.id_DosinoIndex && this.Reader.NamespaceURI == this.id2_Item)
                            {
                                o.Index = System.Xml.XmlConvert.ToInt32(this.Reader.ReadElementString());
                                paramsRead[2] = true;
                            }
                            else if (!paramsRead[3] && this.Reader.LocalName == this.id_CylinderVolume && this.Reader.NamespaceURI == this.id2_Item)
                            {
                                // CylinderVolume takes flag 3 because there is no Port or Rate
                                // before it.
                                o.CylinderVolume = System.Xml.XmlConvert.ToInt32(this.Reader.ReadElementString());
                                paramsRead[3] = true;
                            }
                            else if (!paramsRead[4] && this.Reader.LocalName == this.id58_Time && this.Reader.NamespaceURI == this.id2_Item)
                            {
                                // Time is parsed as a double, so "1.5" gives 1.5.
                                o.Time = System.Xml.XmlConvert.ToDouble(this.Reader.ReadElementString());
                                paramsRead[4] = true;
                            }
                            else
                                UnknownNode((object) o, ":Parallel, :Index");
                        }
                        else
                            UnknownNode((object) o, ":Parallel, :Index");
                        // The stall check follows every child node.
                        this.CheckReaderCount(ref n3, ref readerCount);
                    }
                    // Consumes the Empty closing tag.
                    this.ReadEndElement();
                    return o;
                }

                /// <summary>
                /// Reads a SerializerPrepare with the same four children and flag layout as
                /// Read150_Empty. Only the created type and the expected xsi:type name differ.
                /// </summary>
                private Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.SerializerPrepare Read150_Prepare(bool isNullable, bool checkType)
                {
                    // Reads xsi:type first, while the attribute is still reachable.
                    System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
                    bool isNull = false;
                    if (isNullable) isNull = this.ReadNull();
                    if (checkType && !(xsiType == null))
                    {
                        // An xsi:type naming Empty is rejected here despite the identical layout.
                        if (xsiType.Name != this.id_Prepare || xsiType.Namespace != this.id2_Item)
                            throw this.CreateUnknownTypeException(xsiType);
                    }
                    if (isNull) return null;
                    Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.SerializerPrepare o = new Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.SerializerPrepare();
                    // There are five flags, laid out as in Read150_Empty.
                    bool[] paramsRead = new bool[5];
                    while (this.Reader.MoveToNextAttribute())
                    {
                        if (!paramsRead[1] && (this.Reader.LocalName == this.id57_ObjectID && this.Reader.NamespaceURI == this.id2_Item))
                        {
                            o.ObjectID = this.Reader.Value;
                            paramsRead[1] = true;
                        }
                        else if (!this.IsXmlnsAttribute(this.Reader.Name))
                            UnknownNode((object) o, ":ObjectID");
                    }
                    this.Reader.MoveToElement();
                    // An empty Prepare element returns with only ObjectID possibly set.
                    if (this.Reader.IsEmptyElement)
                    {
                        this.Reader.Skip();
                        return o;
                    }
                    this.Reader.ReadStartElement();
                    int n3 = 0;
                    int readerCount = this.ReaderCount;
                    // The loop ends at the closing tag or at end of input.
                    while (this.Reader.NodeType != System.Xml.XmlNodeType.EndElement && this.Reader.NodeType != System.Xml.XmlNodeType.None)
                    {
                        if (this.Reader.NodeType == System.Xml.XmlNodeType.Element)
                        {
                            if (!paramsRead[0] && this.Reader.LocalName == this.id58_Parallel && this.Reader.NamespaceURI == this.id2_Item)
                            {
                                o.Parallel = System.Xml.XmlConvert.ToBoolean(this.Reader.ReadElementString());
                                paramsRead[0] = true;
                            }
                            else if (!paramsRead[2] && this.Reader.LocalName == this.id_DosinoIndex && this.Reader.NamespaceURI == this.id2_Item)
                            {
                                o.Index = System.Xml.XmlConvert.ToInt32(this.Reader.ReadElementString());
                                paramsRead[2] = true;
                            }
                            else if (!paramsRead[3] && this.Reader.LocalName == this.id_CylinderVolume && this.Reader.NamespaceURI == this.id2_Item)
                            {
                                // CylinderVolume is an integer in flag 3, with overflow and format
                                // errors thrown by XmlConvert.
                                o.CylinderVolume = System.Xml.XmlConvert.ToInt32(this.Reader.ReadElementString());
                                paramsRead[3] = true;
                            }
                            else if (!paramsRead[4] && this.Reader.LocalName == this.id58_Time && this.Reader.NamespaceURI == this.id2_Item)
                            {
                                // Time goes in flag 4, the final slot.
                                o.Time = System.Xml.XmlConvert.ToDouble(this.Reader.ReadElementString());
                                paramsRead[4] = true;
                            }
                            else
                                UnknownNode((object) o, ":Parallel, :Index");
                        }
                        else
                            UnknownNode((object) o, ":Parallel, :Index");
                        // Checks that the reader advanced during this pass.
                        this.CheckReaderCount(ref n3, ref readerCount);
                    }
                    // Consumes the Prepare end tag before returning.
                    this.ReadEndElement();
                    return o;
                }

                /// <summary>
                /// Reads a SerializerDoseInGradient that has Parallel, Index, CylinderVolume and
                /// Time. Unlike Read150_Dose, it has no Port, Rate or volume children, so those
                /// elements are handed to UnknownNode.
                /// </summary>
                private Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.SerializerDoseInGradient Read150_DoseInGradient(bool isNullable, bool checkType)
                {
                    // Takes xsi:type before ReadNull, as every reader here does.
                    System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
                    bool isNull = false;
                    if (isNullable) isNull = this.ReadNull();
                    if (checkType && !(xsiType == null))
                    {
                        if (xsiType.Name != this.id_DoseInGradient || xsiType.Namespace != this.id2_Item)
                            throw this.CreateUnknownTypeException(xsiType);
                    }
                    // A nil element produces null after the type test.
                    if (isNull) return null;
                    Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.SerializerDoseInGradient o = new Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.SerializerDoseInGradient();
                    // There are five flags, with the same meanings as in Read150_Empty.
                    bool[] paramsRead = new bool[5];
                    while (this.Reader.MoveToNextAttribute())
                    {
                        if (!paramsRead[1] && (this.Reader.LocalName == this.id57_ObjectID && this.Reader.NamespaceURI == this.id2_Item))
                        {
                            o.ObjectID = this.Reader.Value;
                            paramsRead[1] = true;
                        }
                        else if (!this.IsXmlnsAttribute(this.Reader.Name))
                            UnknownNode((object) o, ":ObjectID");
                    }
                    this.Reader.MoveToElement();
                    // A self-closing element is skipped and returned without any child values.
                    if (this.Reader.IsEmptyElement)
                    {
                        this.Reader.Skip();
                        return o;
                    }
                    this.Reader.ReadStartElement();
                    int n3 = 0;
                    int readerCount = this.ReaderCount;
                    // The loop walks the children until the end tag or end of input.
                    while (this.Reader.NodeType != System.Xml.XmlNodeType.EndElement && this.Reader.NodeType != System.Xml.XmlNodeType.None)
                    {
                        if (this.Reader.NodeType == System.Xml.XmlNodeType.Element)
                        {
                            if (!paramsRead[0] && this.Reader.LocalName == this.id58_Parallel && this.Reader.NamespaceURI == this.id2_Item)
                            {
                                o.Parallel = System.Xml.XmlConvert.ToBoolean(this.Reader.ReadElementString());
                                paramsRead[0] = true;
                            }
                            else if (!paramsRead[2] && this.Reader.LocalName == this.id_DosinoIndex && this.Reader.NamespaceURI == this.id2_Item)
                            {
                                o.Index = System.Xml.XmlConvert.ToInt32(this.Reader.ReadElementString());
                                paramsRead[2] = true;
                            }
                            else if (!paramsRead[3] && this.Reader.LocalName == this.id_CylinderVolume && this.Reader.NamespaceURI == this.id2_Item)
                            {
                                // CylinderVolume is integral, so "20" is accepted and "20.5"
                                // throws.
                                o.CylinderVolume = System.Xml.XmlConvert.ToInt32(this.Reader.ReadElementString());
                                paramsRead[3] = true;
                            }
                            else if (!paramsRead[4] && this.Reader.LocalName == this.id58_Time && this.Reader.NamespaceURI == this.id2_Item)
                            {
                                // Time is read as a double into flag 4.
                                o.Time = System.Xml.XmlConvert.ToDouble(this.Reader.ReadElementString());
                                paramsRead[4] = true;
                            }
                            else
                                UnknownNode((object) o, ":Parallel, :Index");
                        }
                        else
                            UnknownNode((object) o, ":Parallel, :Index");
                        // Stops a loop pass that did not move the reader.
                        this.CheckReaderCount(ref n3, ref readerCount);
                    }
                    // Consumes the closing tag of the DoseInGradient element.
                    this.ReadEndElement();
                    return o;
                }

                /// <summary>
                /// Reads a SerializerPeristalticMsm, which belongs to a pump type rather than a
                /// Dosino step. It matches its own element names for Index, Rate and OnOff, and
                /// reuses the shared names for Parallel and Time.
                /// </summary>
                private Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.PeristalticPump.SerializerPeristalticMsm Read150_PeristalticMsm(bool isNullable, bool checkType)
                {
                    // The xsi:type attribute is captured before the nil test can consume the
                    // element.
                    System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
                    bool isNull = false;
                    if (isNullable) isNull = this.ReadNull();
                    if (checkType && !(xsiType == null))
                    {
                        if (xsiType.Name != this.id_PeristalticMsm || xsiType.Namespace != this.id2_Item)
                            throw this.CreateUnknownTypeException(xsiType);
                    }
                    // Null is returned for a nil element once the type test has passed.
                    if (isNull) return null;
                    Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.PeristalticPump.SerializerPeristalticMsm o = new Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.PeristalticPump.SerializerPeristalticMsm();
                    // There are six flags: 0 Parallel, 1 ObjectID, 2 Index, 3 Rate, 4 OnOff and 5
                    // Time.
                    bool[] paramsRead = new bool[6];
                    while (this.Reader.MoveToNextAttribute())
                    {
                        if (!paramsRead[1] && (this.Reader.LocalName == this.id57_ObjectID && this.Reader.NamespaceURI == this.id2_Item))
                        {
                            o.ObjectID = this.Reader.Value;
                            paramsRead[1] = true;
                        }
                        else if (!this.IsXmlnsAttribute(this.Reader.Name))
                            UnknownNode((object) o, ":ObjectID");
                    }
                    this.Reader.MoveToElement();
                    // For a self-closing element, Index, Rate, OnOff and Time keep their
                    // constructor values.
                    if (this.Reader.IsEmptyElement)
                    {
                        this.Reader.Skip();
                        return o;
                    }
                    this.Reader.ReadStartElement();
                    int n3 = 0;
                    int readerCount = this.ReaderCount;
                    // The loop runs until the closing tag or until input is exhausted.
                    while (this.Reader.NodeType != System.Xml.XmlNodeType.EndElement && this.Reader.NodeType != System.Xml.XmlNodeType.None)
                    {
                        if (this.Reader.NodeType == System.Xml.XmlNodeType.Element)
                        {
                            if (!paramsRead[0] && this.Reader.LocalName == this.id58_Parallel && this.Reader.NamespaceURI == this.id2_Item)
                            {
                                o.Parallel = System.Xml.XmlConvert.ToBoolean(this.Reader.ReadElementString());
                                paramsRead[0] = true;
                            }
                            else if (!paramsRead[2] && this.Reader.LocalName == this.id_PeristalticMsm_Index && this.Reader.NamespaceURI == this.id2_Item)
                            {
                                // Index is matched through id_PeristalticMsm_Index, not the Dosino
                                // index name, and is parsed with the reader's typed-content
                                // method.
                                o.Index = this.Reader.ReadElementContentAsInt();
                                paramsRead[2] = true;
                            }
                            else if (!paramsRead[3] && this.Reader.LocalName == this.id_PeristalticMsm_Rate && this.Reader.NamespaceURI == this.id2_Item)
                            {
                                // Rate is an integer here, unlike the double Rate of the Dosino
                                // steps, so "2.5" throws FormatException.
                                o.Rate = System.Xml.XmlConvert.ToInt32(this.Reader.ReadElementString());
                                paramsRead[3] = true;
                            }
                            else if (!paramsRead[4] && this.Reader.LocalName == this.id_PeristalticMsm_OnOff && this.Reader.NamespaceURI == this.id2_Item)
                            {
                                // OnOff accepts the same four boolean spellings as Parallel.
                                o.OnOff = System.Xml.XmlConvert.ToBoolean(this.Reader.ReadElementString());
                                paramsRead[4] = true;
                            }
                            else if (!paramsRead[5] && this.Reader.LocalName == this.id58_Time && this.Reader.NamespaceURI == this.id2_Item)
                            {
                                // Time is matched through the shared id58_Time name and parsed as
                                // a double.
                                o.Time = System.Xml.XmlConvert.ToDouble(this.Reader.ReadElementString());
                                paramsRead[5] = true;
                            }
                            else
                                UnknownNode((object) o, ":Parallel, :Index, :Rate");
                        }
                        else
                            UnknownNode((object) o, ":Parallel, :Index, :Rate");
                        // The stall check runs after each child node.
                        this.CheckReaderCount(ref n3, ref readerCount);
                    }
                    // Consumes the pump element's closing tag, so the caller continues after it.
                    this.ReadEndElement();
                    return o;
                }
            }
        }
    }
}
