#pragma warning disable 1591

namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod
{
    using System;
    using System.Xml.Serialization;

    public static partial class FlexCubeMethodSerializer
    {
        private static partial class Content
        {
            private partial class XmlSerializationWriterFlexCubeMethod : System.Xml.Serialization.XmlSerializationWriter
            {
                /// <summary>
                /// Writes one aspirate step. n and ns give the element name and namespace.
                /// isNullable decides whether a null o still leaves an element behind. needType
                /// tells the method to record the type name in an xsi:type attribute and to accept
                /// the instance without the exact-type check.
                /// </summary>
                private void Write77_AliasAspirate(string n, string ns, Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.Syringe.SerializerAliasAspirate o, bool isNullable, bool needType)
                {
                    // A null o never reaches the field writes. With isNullable true,
                    // WriteNullTagLiteral emits an empty element flagged xsi:nil so a null stays
                    // visible in the document. With isNullable false, nothing is written and the
                    // element is simply absent.
                    if ((object)o == null) {
                        if (isNullable) {
                            WriteNullTagLiteral(n, ns);
                        }

                        return;
                    }

                    // Without a requested type, only this exact class passes: a subclass instance
                    // fails the GetType comparison and raises the unknown-type exception instead
                    // of being written with only the base fields. With needType true the check is
                    // skipped, so whatever instance arrives is written with this class's fields
                    // and the name AliasAspirate.
                    if (!needType && o.GetType() != typeof(Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.Syringe.SerializerAliasAspirate)) {
                        throw CreateUnknownTypeException(o);
                    }

                    // Passing o here pairs this start with WriteEndElement(o) at the end of the
                    // method. writePrefixed false and a null xmlns mean the element gets no prefix
                    // and no extra namespace declarations.
                    WriteStartElement(n, ns, o, false, null);
                    if (needType) {
                        // xsi:type is an attribute, so it has to be written straight after the
                        // start tag and before any child element, because XML attributes cannot
                        // follow child content. The empty namespace matches the unqualified child
                        // names below.
                        WriteXsiType("AliasAspirate", "");
                    }

                    // ObjectID is also an attribute, so it must stay ahead of the first child
                    // element write. Moving it below Time would try to add an attribute after
                    // content has started.
                    WriteAttribute("ObjectID", "", ((string)o.@ObjectID));
                    // The cast selects the XmlConvert float overload, so 1.5f is written as "1.5"
                    // whatever the current culture's decimal separator is. Infinity comes out as
                    // "INF".
                    WriteElementStringRaw("Time", "", System.Xml.XmlConvert.ToString((System.Single)o.@Time));
                    // XmlConvert gives the XML boolean forms, the lowercase "true" or "false".
                    WriteElementStringRaw("Parallel", "", System.Xml.XmlConvert.ToString((System.Boolean)o.@Parallel));
                    // Volume is written as a signed 32-bit integer, so a value of 250 becomes
                    // "250" and negative values keep their minus sign.
                    WriteElementStringRaw("Volume", "", System.Xml.XmlConvert.ToString((System.Int32)o.@Volume));
                    // VolumeInput does not go through XmlConvert. Its text is whatever that type's
                    // own ToString returns, for example the member name if it is an enum.
                    WriteElementStringRaw("VolumeInput", "", o.@VolumeInput.ToString());
                    // SyringeSpeed uses the same invariant float formatting as Time.
                    WriteElementStringRaw("SyringeSpeed", "", System.Xml.XmlConvert.ToString((System.Single)o.@SyringeSpeed));
                    // There is no cast here, so the XmlConvert overload is chosen by the declared
                    // type of SyringePort.
                    WriteElementStringRaw("SyringePort", "", System.Xml.XmlConvert.ToString(o.@SyringePort));
                    // Closes the element opened above. An exception thrown by any write in between
                    // leaves the element open.
                    WriteEndElement(o);
                }

                /// <summary>
                /// Writes one dispense step with the same null and type handling as the aspirate
                /// writer. The child sequence is Time, Parallel, Volume, SyringeSpeed and
                /// SyringePort, with no VolumeInput element between Volume and SyringeSpeed.
                /// </summary>
                private void Write77_AliasDispense(string n, string ns, Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.Syringe.SerializerAliasDispense o, bool isNullable, bool needType)
                {
                    // A null o produces an xsi:nil element only when isNullable is true. Otherwise
                    // nothing is written.
                    if ((object)o == null) {
                        if (isNullable) {
                            WriteNullTagLiteral(n, ns);
                        }

                        return;
                    }

                    // Exact-type check: a subclass instance is rejected unless the caller asked
                    // for an xsi:type.
                    if (!needType && o.GetType() != typeof(Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.Syringe.SerializerAliasDispense)) {
                        throw CreateUnknownTypeException(o);
                    }

                    WriteStartElement(n, ns, o, false, null);
                    if (needType) {
                        WriteXsiType("AliasDispense", "");
                    }

                    // The attribute has to precede every child element, so this write stays right
                    // after the start tag and the optional xsi:type.
                    WriteAttribute("ObjectID", "", ((string)o.@ObjectID));
                    WriteElementStringRaw("Time", "", System.Xml.XmlConvert.ToString((System.Single)o.@Time));
                    WriteElementStringRaw("Parallel", "", System.Xml.XmlConvert.ToString((System.Boolean)o.@Parallel));
                    // Volume is a signed 32-bit integer here, the same as in the aspirate writer.
                    WriteElementStringRaw("Volume", "", System.Xml.XmlConvert.ToString((System.Int32)o.@Volume));
                    WriteElementStringRaw("SyringeSpeed", "", System.Xml.XmlConvert.ToString((System.Single)o.@SyringeSpeed));
                    // As in the aspirate writer, the XmlConvert overload for SyringePort follows
                    // the property's declared type.
                    WriteElementStringRaw("SyringePort", "", System.Xml.XmlConvert.ToString(o.@SyringePort));
                    WriteEndElement(o);
                }
        
                /// <summary>
                /// Writes one partial-loop injection step. After the shared ObjectID, Time and
                /// Parallel output, it writes the volume settings, three boolean switches, the
                /// syringe speed, a wash flag and the needle height, in a fixed order.
                /// </summary>
                private void Write77_AliasPartialLoopInjection(string n, string ns, Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.PartialLoop.SerializerAliasPartialLoopInjection o, bool isNullable, bool needType)
                {
                    // Null handling is the same as in every writer here: an xsi:nil element only
                    // if isNullable, otherwise no output.
                    if ((object)o == null) {
                        if (isNullable) {
                            WriteNullTagLiteral(n, ns);
                        }

                        return;
                    }

                    // When no type is requested, only this exact class is accepted.
                    if (!needType && o.GetType() != typeof(Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.PartialLoop.SerializerAliasPartialLoopInjection)) {
                        throw CreateUnknownTypeException(o);
                    }

                    WriteStartElement(n, ns, o, false, null);
                    if (needType) {
                        WriteXsiType("AliasPartialLoopInjection", "");
                    }

                    WriteAttribute("ObjectID", "", ((string)o.@ObjectID));
                    WriteElementStringRaw("Time", "", System.Xml.XmlConvert.ToString((System.Single)o.@Time));
                    WriteElementStringRaw("Parallel", "", System.Xml.XmlConvert.ToString((System.Boolean)o.@Parallel));
                    // VolumeInput is written through its own ToString rather than XmlConvert, the
                    // same as in the aspirate writer.
                    WriteElementStringRaw("VolumeInput", "", o.@VolumeInput.ToString());
                    // The UInt16 cast limits InjectionVolume to 0 to 65535; for example 500 is
                    // written as "500".
                    WriteElementStringRaw("InjectionVolume", "", System.Xml.XmlConvert.ToString((System.UInt16)o.@InjectionVolume));
                    // RinsingVolume uses the signed 32-bit overload, unlike InjectionVolume just
                    // above.
                    WriteElementStringRaw("RinsingVolume", "", System.Xml.XmlConvert.ToString((System.Int32)o.@RinsingVolume));
                    // The boolean is turned into text by a conditional instead of XmlConvert. The
                    // result is the same lowercase "true" or "false" that XmlConvert produces, so
                    // both styles read back alike.
                    WriteElementStringRaw("AirSegment", "", ((System.Boolean)o.@AirSegment ? "true" : "false"));
                    WriteElementStringRaw("HeadSpacePressure", "", ((System.Boolean)o.@HeadSpacePressure ? "true" : "false"));
                    WriteElementStringRaw("SyringeSpeed", "", System.Xml.XmlConvert.ToString((System.Single)o.@SyringeSpeed));
                    // The same conditional form of boolean text is used for WashAfterInjection.
                    WriteElementStringRaw("WashAfterInjection", "", ((System.Boolean)o.@WashAfterInjection ? "true" : "false"));
                    // NeedleHeight is a double. XmlConvert writes it culture-invariantly, so 12.5
                    // becomes "12.5", and special values become "NaN", "INF" or "-INF".
                    WriteElementStringRaw("NeedleHeight", "", System.Xml.XmlConvert.ToString((System.Double)o.@NeedleHeight));
                    WriteEndElement(o);
                }

                /// <summary>
                /// Writes one pickup-loop injection step. The layout matches the partial-loop
                /// writer, except that TransportVolume takes the place of RinsingVolume at the same
                /// position in the sequence.
                /// </summary>
                private void Write77_AliasPickupLoopInjection(string n, string ns, Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.PickupLoop.SerializerAliasPickupLoopInjection o, bool isNullable, bool needType)
                {
                    if ((object)o == null) {
                        if (isNullable) {
                            WriteNullTagLiteral(n, ns);
                        }

                        return;
                    }

                    // Exact-type check unless needType is set.
                    if (!needType && o.GetType() != typeof(Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.PickupLoop.SerializerAliasPickupLoopInjection)) {
                        throw CreateUnknownTypeException(o);
                    }

                    WriteStartElement(n, ns, o, false, null);
                    if (needType) {
                        WriteXsiType("AliasPickupLoopInjection", "");
                    }

                    WriteAttribute("ObjectID", "", ((string)o.@ObjectID));
                    WriteElementStringRaw("Time", "", System.Xml.XmlConvert.ToString((System.Single)o.@Time));
                    WriteElementStringRaw("Parallel", "", System.Xml.XmlConvert.ToString((System.Boolean)o.@Parallel));
                    WriteElementStringRaw("VolumeInput", "", o.@VolumeInput.ToString());
                    // InjectionVolume is an unsigned 16-bit value here as well, so it is limited
                    // to 0 to 65535.
                    WriteElementStringRaw("InjectionVolume", "", System.Xml.XmlConvert.ToString((System.UInt16)o.@InjectionVolume));
                    // TransportVolume is written with the signed 32-bit overload.
                    WriteElementStringRaw("TransportVolume", "", System.Xml.XmlConvert.ToString((System.Int32)o.@TransportVolume));
                    // As in the partial-loop writer, the boolean text comes from a conditional and
                    // matches XmlConvert's output.
                    WriteElementStringRaw("AirSegment", "", ((System.Boolean)o.@AirSegment ? "true" : "false"));
                    WriteElementStringRaw("HeadSpacePressure", "", ((System.Boolean)o.@HeadSpacePressure ? "true" : "false"));
                    WriteElementStringRaw("SyringeSpeed", "", System.Xml.XmlConvert.ToString((System.Single)o.@SyringeSpeed));
                    WriteElementStringRaw("WashAfterInjection", "", ((System.Boolean)o.@WashAfterInjection ? "true" : "false"));
                    // The double is written culture-invariantly, with "INF" and "NaN" used for the
                    // special values.
                    WriteElementStringRaw("NeedleHeight", "", System.Xml.XmlConvert.ToString((System.Double)o.@NeedleHeight));
                    WriteEndElement(o);
                }
                
                /// <summary>
                /// Writes an injector switch step. Besides the shared fields it carries only
                /// StartPosition.
                /// </summary>
                private void Write77_AliasInjectorSwitchPosition(string n, string ns, Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.Injector.SerializerAliasInjectorSwitchPosition o, bool isNullable, bool needType)
                {
                    if ((object)o == null) {
                        if (isNullable) {
                            WriteNullTagLiteral(n, ns);
                        }

                        return;
                    }

                    // Only the exact class passes unless the caller requested an xsi:type.
                    if (!needType && o.GetType() != typeof(Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.Injector.SerializerAliasInjectorSwitchPosition)) {
                        throw CreateUnknownTypeException(o);
                    }

                    WriteStartElement(n, ns, o, false, null);
                    if (needType) {
                        WriteXsiType("AliasInjectorSwitchPosition", "");
                    }

                    WriteAttribute("ObjectID", "", ((string)o.@ObjectID));
                    WriteElementStringRaw("Time", "", System.Xml.XmlConvert.ToString((System.Single)o.@Time));
                    WriteElementStringRaw("Parallel", "", System.Xml.XmlConvert.ToString((System.Boolean)o.@Parallel));
                    // StartPosition is written with its own ToString, so its text follows that
                    // type's formatting rather than XmlConvert.
                    WriteElementStringRaw("StartPosition", "", o.@StartPosition.ToString());
                    WriteEndElement(o);
                }
        
                /// <summary>
                /// Writes a syringe switch step. Its output differs from the injector switch writer
                /// only in the xsi:type name and in the element name the caller supplies.
                /// </summary>
                private void Write77_AliasSyringeSwitchPosition(string n, string ns, Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.Syringe.SerializerAliasSyringeSwitchPosition o, bool isNullable, bool needType)
                {
                    if ((object)o == null) {
                        if (isNullable) {
                            WriteNullTagLiteral(n, ns);
                        }

                        return;
                    }

                    // A subclass instance without needType raises the unknown-type exception.
                    if (!needType && o.GetType() != typeof(Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.Syringe.SerializerAliasSyringeSwitchPosition)) {
                        throw CreateUnknownTypeException(o);
                    }

                    WriteStartElement(n, ns, o, false, null);
                    if (needType) {
                        WriteXsiType("AliasSyringeSwitchPosition", "");
                    }

                    WriteAttribute("ObjectID", "", ((string)o.@ObjectID));
                    WriteElementStringRaw("Time", "", System.Xml.XmlConvert.ToString((System.Single)o.@Time));
                    WriteElementStringRaw("Parallel", "", System.Xml.XmlConvert.ToString((System.Boolean)o.@Parallel));
                    // As in the injector switch writer, StartPosition's text comes from the
                    // value's own ToString.
                    WriteElementStringRaw("StartPosition", "", o.@StartPosition.ToString());
                    WriteEndElement(o);
                }
        
                /// <summary>
                /// Writes an event-set step: the shared fields plus a Name element.
                /// </summary>
                private void Write77_EventSet(string n, string ns, Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Events.SerializerEventSet o, bool isNullable, bool needType)
                {
                    if ((object)o == null) {
                        if (isNullable) {
                            WriteNullTagLiteral(n, ns);
                        }

                        return;
                    }

                    // Exact-type check applies unless needType is true.
                    if (!needType && o.GetType() != typeof(Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Events.SerializerEventSet)) {
                        throw CreateUnknownTypeException(o);
                    }

                    WriteStartElement(n, ns, o, false, null);
                    if (needType) {
                        WriteXsiType("EventSet", "");
                    }

                    WriteAttribute("ObjectID", "", ((string)o.@ObjectID));
                    WriteElementStringRaw("Time", "", System.Xml.XmlConvert.ToString((System.Single)o.@Time));
                    WriteElementStringRaw("Parallel", "", System.Xml.XmlConvert.ToString((System.Boolean)o.@Parallel));
                    // Name goes through WriteElementString, not the raw variant, so the underlying
                    // writer escapes markup characters; a name such as A<B is written as A&lt;B.
                    WriteElementString("Name", "", ((System.String)o.@Name));
                    WriteEndElement(o);
                }
        
                /// <summary>
                /// Writes a conductivity measurement step. Its only own field is Index.
                /// </summary>
                private void Write77_MeasureConductivity(string n, string ns, Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.ConductivityDetector.SerializerMeasureConductivity o, bool isNullable, bool needType)
                {
                    if ((object)o == null) {
                        if (isNullable) {
                            WriteNullTagLiteral(n, ns);
                        }

                        return;
                    }

                    // Only the exact class is accepted when no xsi:type is requested.
                    if (!needType && o.GetType() != typeof(Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.ConductivityDetector.SerializerMeasureConductivity)) {
                        throw CreateUnknownTypeException(o);
                    }

                    WriteStartElement(n, ns, o, false, null);
                    if (needType) {
                        WriteXsiType("MeasureConductivity", "");
                    }

                    WriteAttribute("ObjectID", "", ((string)o.@ObjectID));
                    WriteElementStringRaw("Time", "", System.Xml.XmlConvert.ToString((System.Single)o.@Time));
                    WriteElementStringRaw("Parallel", "", System.Xml.XmlConvert.ToString((System.Boolean)o.@Parallel));
                    // Index is written as an unsigned 64-bit integer, so negative text never
                    // appears; 3 becomes "3".
                    WriteElementStringRaw("Index", "", System.Xml.XmlConvert.ToString((System.UInt64)o.@Index));
                    WriteEndElement(o);
                }

                /// <summary>
                /// Writes a current measurement step with the same layout as the conductivity
                /// writer: the shared fields plus Index.
                /// </summary>
                private void Write77_MeasureCurrent(string n, string ns, Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.AmperometricDetector.SerializerMeasureCurrent o, bool isNullable, bool needType)
                {
                    if ((object)o == null) {
                        if (isNullable) {
                            WriteNullTagLiteral(n, ns);
                        }

                        return;
                    }

                    // Exact-type check unless needType is set.
                    if (!needType && o.GetType() != typeof(Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.AmperometricDetector.SerializerMeasureCurrent)) {
                        throw CreateUnknownTypeException(o);
                    }

                    WriteStartElement(n, ns, o, false, null);
                    if (needType) {
                        WriteXsiType("MeasureCurrent", "");
                    }

                    WriteAttribute("ObjectID", "", ((string)o.@ObjectID));
                    WriteElementStringRaw("Time", "", System.Xml.XmlConvert.ToString((System.Single)o.@Time));
                    WriteElementStringRaw("Parallel", "", System.Xml.XmlConvert.ToString((System.Boolean)o.@Parallel));
                    // The UInt64 cast selects the unsigned 64-bit XmlConvert overload for Index.
                    WriteElementStringRaw("Index", "", System.Xml.XmlConvert.ToString((System.UInt64)o.@Index));
                    WriteEndElement(o);
                }
                
                /// <summary>
                /// Writes a charge measurement step. Its layout is the same as the current
                /// measurement writer and differs only in the type name.
                /// </summary>
                private void Write77_MeasureCharge(string n, string ns, Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.AmperometricDetector.SerializerMeasureCharge o, bool isNullable, bool needType)
                {
                    if ((object)o == null) {
                        if (isNullable) {
                            WriteNullTagLiteral(n, ns);
                        }

                        return;
                    }

                    if (!needType && o.GetType() != typeof(Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.AmperometricDetector.SerializerMeasureCharge)) {
                        throw CreateUnknownTypeException(o);
                    }

                    WriteStartElement(n, ns, o, false, null);
                    if (needType) {
                        WriteXsiType("MeasureCharge", "");
                    }

                    WriteAttribute("ObjectID", "", ((string)o.@ObjectID));
                    WriteElementStringRaw("Time", "", System.Xml.XmlConvert.ToString((System.Single)o.@Time));
                    WriteElementStringRaw("Parallel", "", System.Xml.XmlConvert.ToString((System.Boolean)o.@Parallel));
                    // Index is written as an unsigned 64-bit integer, as in the other measurement
                    // writers.
                    WriteElementStringRaw("Index", "", System.Xml.XmlConvert.ToString((System.UInt64)o.@Index));
                    WriteEndElement(o);
                }
        
                /// <summary>
                /// Writes a pressure measurement step: the shared fields plus Index.
                /// </summary>
                private void Write77_MeasurePressure(string n, string ns, Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.Pump.SerializerMeasurePressure o, bool isNullable, bool needType)
                {
                    if ((object)o == null) {
                        if (isNullable) {
                            WriteNullTagLiteral(n, ns);
                        }

                        return;
                    }

                    // A subclass instance is rejected here unless the caller asked for an
                    // xsi:type.
                    if (!needType && o.GetType() != typeof(Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.Pump.SerializerMeasurePressure)) {
                        throw CreateUnknownTypeException(o);
                    }

                    WriteStartElement(n, ns, o, false, null);
                    if (needType) {
                        WriteXsiType("MeasurePressure", "");
                    }

                    WriteAttribute("ObjectID", "", ((string)o.@ObjectID));
                    WriteElementStringRaw("Time", "", System.Xml.XmlConvert.ToString((System.Single)o.@Time));
                    WriteElementStringRaw("Parallel", "", System.Xml.XmlConvert.ToString((System.Boolean)o.@Parallel));
                    // Index uses the unsigned 64-bit overload.
                    WriteElementStringRaw("Index", "", System.Xml.XmlConvert.ToString((System.UInt64)o.@Index));
                    WriteEndElement(o);
                }
        
                /// <summary>
                /// Writes an absorbance measurement step. It carries a Channel instead of the Index
                /// used by the other measurement writers.
                /// </summary>
                private void Write77_MeasureAbsorbance(string n, string ns, Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Lumen.AbsorbanceDetector.SerializerMeasureAbsorbance o, bool isNullable, bool needType)
                {
                    if ((object)o == null) {
                        if (isNullable) {
                            WriteNullTagLiteral(n, ns);
                        }

                        return;
                    }

                    // Only the exact class is accepted without needType.
                    if (!needType && o.GetType() != typeof(Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Lumen.AbsorbanceDetector.SerializerMeasureAbsorbance)) {
                        throw CreateUnknownTypeException(o);
                    }

                    WriteStartElement(n, ns, o, false, null);
                    if (needType) {
                        WriteXsiType("MeasureAbsorbance", "");
                    }

                    WriteAttribute("ObjectID", "", ((string)o.@ObjectID));
                    WriteElementStringRaw("Time", "", System.Xml.XmlConvert.ToString((System.Single)o.@Time));
                    WriteElementStringRaw("Parallel", "", System.Xml.XmlConvert.ToString((System.Boolean)o.@Parallel));
                    // Channel is written as an unsigned 32-bit integer, for example 2 becomes "2".
                    WriteElementStringRaw("Channel", "", System.Xml.XmlConvert.ToString((System.UInt32)o.@Channel));
                    WriteEndElement(o);
                }

                /// <summary>
                /// Writes a spectrum measurement step. It has no fields of its own, so the element
                /// holds only the ObjectID attribute and the Time and Parallel children.
                /// </summary>
                private void Write77_MeasureSpectrum(string n, string ns, Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Lumen.AbsorbanceDetector.SerializerMeasureSpectrum o, bool isNullable, bool needType)
                {
                    if ((object)o == null) {
                        if (isNullable) {
                            WriteNullTagLiteral(n, ns);
                        }

                        return;
                    }

                    // The exact-type check still applies even though there are no extra fields to
                    // lose.
                    if (!needType && o.GetType() != typeof(Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Lumen.AbsorbanceDetector.SerializerMeasureSpectrum)) {
                        throw CreateUnknownTypeException(o);
                    }

                    WriteStartElement(n, ns, o, false, null);
                    if (needType) {
                        WriteXsiType("MeasureSpectrum", "");
                    }

                    WriteAttribute("ObjectID", "", ((string)o.@ObjectID));
                    WriteElementStringRaw("Time", "", System.Xml.XmlConvert.ToString((System.Single)o.@Time));
                    WriteElementStringRaw("Parallel", "", System.Xml.XmlConvert.ToString((System.Boolean)o.@Parallel));
                    WriteEndElement(o);
                }
                
                /// <summary>
                /// Writes an event-reset step. Its layout is the same as the event-set writer: the
                /// shared fields plus an escaped Name.
                /// </summary>
                private void Write77_EventReset(string n, string ns, Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Events.SerializerEventReset o, bool isNullable, bool needType)
                {
                    if ((object)o == null) {
                        if (isNullable) {
                            WriteNullTagLiteral(n, ns);
                        }

                        return;
                    }

                    if (!needType && o.GetType() != typeof(Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Events.SerializerEventReset)) {
                        throw CreateUnknownTypeException(o);
                    }

                    WriteStartElement(n, ns, o, false, null);
                    if (needType) {
                        WriteXsiType("EventReset", "");
                    }

                    WriteAttribute("ObjectID", "", ((string)o.@ObjectID));
                    WriteElementStringRaw("Time", "", System.Xml.XmlConvert.ToString((System.Single)o.@Time));
                    WriteElementStringRaw("Parallel", "", System.Xml.XmlConvert.ToString((System.Boolean)o.@Parallel));
                    // Name is written through the escaping path, as in the event-set writer.
                    WriteElementString("Name", "", ((System.String)o.@Name));
                    WriteEndElement(o);
                }

                /// <summary>
                /// Writes an event-wait step with the same element layout as the other event
                /// writers.
                /// </summary>
                private void Write77_EventWait(string n, string ns, Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Events.SerializerEventWait o, bool isNullable, bool needType)
                {
                    if ((object)o == null) {
                        if (isNullable) {
                            WriteNullTagLiteral(n, ns);
                        }

                        return;
                    }

                    if (!needType && o.GetType() != typeof(Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Events.SerializerEventWait)) {
                        throw CreateUnknownTypeException(o);
                    }

                    WriteStartElement(n, ns, o, false, null);
                    if (needType) {
                        WriteXsiType("EventWait", "");
                    }

                    WriteAttribute("ObjectID", "", ((string)o.@ObjectID));
                    WriteElementStringRaw("Time", "", System.Xml.XmlConvert.ToString((System.Single)o.@Time));
                    WriteElementStringRaw("Parallel", "", System.Xml.XmlConvert.ToString((System.Boolean)o.@Parallel));
                    // The escaping WriteElementString is used for Name, as in the other event
                    // writers.
                    WriteElementString("Name", "", ((System.String)o.@Name));
                    WriteEndElement(o);
                }

                /// <summary>
                /// Writes a general wait step. WaitTime is a separate float element written after
                /// the shared Time element.
                /// </summary>
                private void Write77_Wait(string n, string ns, Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.General.SerializerWait o, bool isNullable, bool needType)
                {
                    if ((object)o == null) {
                        if (isNullable) {
                            WriteNullTagLiteral(n, ns);
                        }

                        return;
                    }

                    // Exact-type check unless needType is true.
                    if (!needType && o.GetType() != typeof(Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.General.SerializerWait)) {
                        throw CreateUnknownTypeException(o);
                    }

                    WriteStartElement(n, ns, o, false, null);
                    if (needType) {
                        WriteXsiType("Wait", "");
                    }

                    WriteAttribute("ObjectID", "", ((string)o.@ObjectID));
                    WriteElementStringRaw("Time", "", System.Xml.XmlConvert.ToString((System.Single)o.@Time));
                    WriteElementStringRaw("Parallel", "", System.Xml.XmlConvert.ToString((System.Boolean)o.@Parallel));
                    // WaitTime is written as an invariant float, so 30.5f becomes "30.5".
                    WriteElementStringRaw("WaitTime", "", System.Xml.XmlConvert.ToString((System.Single)o.@WaitTime));
                    WriteEndElement(o);
                }

                /// <summary>
                /// Writes a gradient start step. Like the spectrum step, it has only the shared
                /// attribute and elements.
                /// </summary>
                private void Write77_StartGradient(string n, string ns, Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.Gradient.SerializerStartGradient o, bool isNullable, bool needType)
                {
                    if ((object)o == null) {
                        if (isNullable) {
                            WriteNullTagLiteral(n, ns);
                        }

                        return;
                    }

                    // Only the exact class passes when no xsi:type is requested.
                    if (!needType && o.GetType() != typeof(Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.Gradient.SerializerStartGradient)) {
                        throw CreateUnknownTypeException(o);
                    }

                    WriteStartElement(n, ns, o, false, null);
                    if (needType) {
                        WriteXsiType("StartGradient", "");
                    }

                    WriteAttribute("ObjectID", "", ((string)o.@ObjectID));
                    WriteElementStringRaw("Time", "", System.Xml.XmlConvert.ToString((System.Single)o.@Time));
                    WriteElementStringRaw("Parallel", "", System.Xml.XmlConvert.ToString((System.Boolean)o.@Parallel));
                    WriteEndElement(o);
                }
                
                /// <summary>
                /// Writes a peristaltic pump step: Index, a float Rate and an on/off flag after the
                /// shared fields.
                /// </summary>
                private void Write77_PeristalticMsm(string n, string ns, Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.PeristalticPump.SerializerPeristalticMsm o, bool isNullable, bool needType)
                {
                    if ((object)o == null) {
                        if (isNullable) {
                            WriteNullTagLiteral(n, ns);
                        }

                        return;
                    }

                    // A subclass instance without needType raises the unknown-type exception.
                    if (!needType && o.GetType() != typeof(Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.PeristalticPump.SerializerPeristalticMsm)) {
                        throw CreateUnknownTypeException(o);
                    }

                    WriteStartElement(n, ns, o, false, null);
                    if (needType) {
                        WriteXsiType("PeristalticMsm", "");
                    }

                    WriteAttribute("ObjectID", "", ((string)o.@ObjectID));
                    WriteElementStringRaw("Time", "", System.Xml.XmlConvert.ToString((System.Single)o.@Time));
                    WriteElementStringRaw("Parallel", "", System.Xml.XmlConvert.ToString((System.Boolean)o.@Parallel));
                    WriteElementStringRaw("Index", "", System.Xml.XmlConvert.ToString((System.UInt64)o.@Index));
                    // Rate is written as an invariant float.
                    WriteElementStringRaw("Rate", "", System.Xml.XmlConvert.ToString((System.Single)o.@Rate));
                    // OnOff goes through the escaping WriteElementString instead of the raw
                    // variant. The boolean text "true" or "false" contains nothing to escape, so
                    // the output is the same either way.
                    WriteElementString("OnOff", "", System.Xml.XmlConvert.ToString((System.Boolean)o.@OnOff));
                    WriteEndElement(o);
                }
        
                /// <summary>
                /// Writes an MSM step: Index, RegenerationTime and an execution condition flag
                /// after the shared fields.
                /// </summary>
                private void Write77_MsmStep(string n, string ns, Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.MSM.SerializerMsmStep o, bool isNullable, bool needType)
                {
                    if ((object)o == null) {
                        if (isNullable) {
                            WriteNullTagLiteral(n, ns);
                        }

                        return;
                    }

                    // Exact-type check unless the caller set needType.
                    if (!needType && o.GetType() != typeof(Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.MSM.SerializerMsmStep)) {
                        throw CreateUnknownTypeException(o);
                    }

                    WriteStartElement(n, ns, o, false, null);
                    if (needType) {
                        WriteXsiType("MsmStep", "");
                    }

                    WriteAttribute("ObjectID", "", ((string)o.@ObjectID));
                    WriteElementStringRaw("Time", "", System.Xml.XmlConvert.ToString((System.Single)o.@Time));
                    WriteElementStringRaw("Parallel", "", System.Xml.XmlConvert.ToString((System.Boolean)o.@Parallel));
                    WriteElementStringRaw("Index", "", System.Xml.XmlConvert.ToString((System.UInt64)o.@Index));
                    // RegenerationTime is written as an unsigned 32-bit integer, for example 600
                    // becomes "600".
                    WriteElementStringRaw("RegenerationTime", "", System.Xml.XmlConvert.ToString((System.UInt32)o.@RegenerationTime));
                    // As with OnOff in the peristaltic writer, the boolean passes through the
                    // escaping writer, which leaves "true" and "false" unchanged.
                    WriteElementString("ExecutionCondition", "", System.Xml.XmlConvert.ToString((System.Boolean)o.@ExecutionCondition));
                    WriteEndElement(o);
                }
        
                /// <summary>
                /// Writes a set-lines step: Index, an output signal string and a pulse length after
                /// the shared fields.
                /// </summary>
                private void Write77_SetLines(string n, string ns, Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.RemoteBox.SerializerSetLines o, bool isNullable, bool needType)
                {
                    if ((object)o == null) {
                        if (isNullable) {
                            WriteNullTagLiteral(n, ns);
                        }

                        return;
                    }

                    // Only the exact class is accepted unless needType is true.
                    if (!needType && o.GetType() != typeof(Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.RemoteBox.SerializerSetLines)) {
                        throw CreateUnknownTypeException(o);
                    }

                    WriteStartElement(n, ns, o, false, null);
                    if (needType) {
                        WriteXsiType("SetLines", "");
                    }

                    WriteAttribute("ObjectID", "", ((string)o.@ObjectID));
                    WriteElementStringRaw("Time", "", System.Xml.XmlConvert.ToString((System.Single)o.@Time));
                    WriteElementStringRaw("Parallel", "", System.Xml.XmlConvert.ToString((System.Boolean)o.@Parallel));
                    WriteElementStringRaw("Index", "", System.Xml.XmlConvert.ToString((System.UInt64)o.@Index));
                    // OutputSignal is passed to WriteElementStringRaw, which writes the text
                    // exactly as given, without the escaping that the Name elements receive.
                    WriteElementStringRaw("OutputSignal", "", ((System.String)o.@OutputSignal));
                    // PulseLength is an unsigned 16-bit value, limited to 0 to 65535.
                    WriteElementStringRaw("PulseLength", "", System.Xml.XmlConvert.ToString((System.UInt16)o.@PulseLength));
                    WriteEndElement(o);
                }
                
                /// <summary>
                /// Writes a scan-lines step: Index, an input signal string, a timeout switch and
                /// the timeout value after the shared fields.
                /// </summary>
                private void Write77_ScanLines(string n, string ns, Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.RemoteBox.SerializerScanLines o, bool isNullable, bool needType)
                {
                    if ((object)o == null) {
                        if (isNullable) {
                            WriteNullTagLiteral(n, ns);
                        }

                        return;
                    }

                    // Exact-type check unless needType is set.
                    if (!needType && o.GetType() != typeof(Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.RemoteBox.SerializerScanLines)) {
                        throw CreateUnknownTypeException(o);
                    }

                    WriteStartElement(n, ns, o, false, null);
                    if (needType) {
                        WriteXsiType("ScanLines", "");
                    }

                    WriteAttribute("ObjectID", "", ((string)o.@ObjectID));
                    WriteElementStringRaw("Time", "", System.Xml.XmlConvert.ToString((System.Single)o.@Time));
                    WriteElementStringRaw("Parallel", "", System.Xml.XmlConvert.ToString((System.Boolean)o.@Parallel));
                    WriteElementStringRaw("Index", "", System.Xml.XmlConvert.ToString((System.UInt64)o.@Index));
                    // InputSignal is written raw, with the text inserted as given, the same as
                    // OutputSignal in the set-lines writer.
                    WriteElementStringRaw("InputSignal", "", ((System.String)o.@InputSignal));
                    // UseTimeOut and TimeOut are written as two independent elements, so TimeOut
                    // is present in the output even when UseTimeOut is false.
                    WriteElementStringRaw("UseTimeOut", "", System.Xml.XmlConvert.ToString((System.Boolean)o.@UseTimeOut));
                    // TimeOut is an unsigned 32-bit integer, for example 5000 becomes "5000".
                    WriteElementStringRaw("TimeOut", "", System.Xml.XmlConvert.ToString((System.UInt32)o.@TimeOut));
                    WriteEndElement(o);
                }
        
                /// <summary>
                /// Writes a dosing step. After the shared fields it writes Index, a port number,
                /// two double rates, the volume input and a double volume.
                /// </summary>
                private void Write77_Dose(string n, string ns, Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.SerializerDose o, bool isNullable, bool needType)
                {
                    if ((object)o == null) {
                        if (isNullable) {
                            WriteNullTagLiteral(n, ns);
                        }

                        return;
                    }

                    // Only the exact class is accepted when no xsi:type is requested.
                    if (!needType && o.GetType() != typeof(Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.SerializerDose)) {
                        throw CreateUnknownTypeException(o);
                    }

                    WriteStartElement(n, ns, o, false, null);
                    if (needType) {
                        WriteXsiType("Dose", "");
                    }

                    WriteAttribute("ObjectID", "", ((string)o.@ObjectID));
                    WriteElementStringRaw("Time", "", System.Xml.XmlConvert.ToString((System.Single)o.@Time));
                    WriteElementStringRaw("Parallel", "", System.Xml.XmlConvert.ToString((System.Boolean)o.@Parallel));
                    WriteElementStringRaw("Index", "", System.Xml.XmlConvert.ToString((System.UInt64)o.@Index));
                    // Port is written as an unsigned 32-bit integer.
                    WriteElementStringRaw("Port", "", System.Xml.XmlConvert.ToString((System.UInt32)o.@Port));
                    // Rate and FillingRate are doubles here, written culture-invariantly, whereas
                    // the peristaltic step's Rate is a float.
                    WriteElementStringRaw("Rate", "", System.Xml.XmlConvert.ToString((System.Double)o.@Rate));
                    WriteElementStringRaw("FillingRate", "", System.Xml.XmlConvert.ToString((System.Double)o.@FillingRate));
                    // VolumeInput is written through its own ToString, the same as in the syringe
                    // and loop writers.
                    WriteElementStringRaw("VolumeInput", "", o.@VolumeInput.ToString());
                    // Volume is a double in this step, so 2.5 becomes "2.5", while the syringe
                    // steps write Volume as a whole 32-bit integer.
                    WriteElementStringRaw("Volume", "", System.Xml.XmlConvert.ToString((System.Double)o.@Volume));
                    WriteEndElement(o);
                }
            }
        }
    }
}
#pragma warning restore 1591
