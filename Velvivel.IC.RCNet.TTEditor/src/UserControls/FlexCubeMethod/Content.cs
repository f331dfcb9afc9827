/*
 * Converts method settings and their timetable steps to and from XML on top of the standard
 * XmlSerializationWriter and XmlSerializationReader base classes. On the write side, each step
 * writer follows the same sequence: handle null, check the exact runtime type, open the element
 * with an optional xsi:type, write the ObjectID attribute, write a fixed series of child elements
 * and close the element. Small helpers turn enum values into element text and throw on values they
 * do not know. On the read side, Read27_FlexCubeMethod checks the root element and hands it to
 * Read26_FlexCubeMethod, which reads attributes first and then child elements, passing the Pump
 * subtree to Read20_FlexCubePumpType. Every read method compares names against the same set of
 * name strings, and a flag array lets each member be taken at most once.
 */
namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod {
    using System.Xml.Serialization;
    using System.Xml.Schema;
    using System.Xml;
    using System.Globalization;
    
    
    public static partial class FlexCubeMethodSerializer {
        
        private static partial class Content {
            
            private partial class XmlSerializationWriterFlexCubeMethod : XmlSerializationWriter {
                
                /// <summary>
                /// Writes an Aspirate step as element n in namespace ns. The ObjectID attribute
                /// comes first, then the Time, Parallel, Index, Port, Rate, VolumeInput and Volume
                /// child elements in that fixed order. The other step writers below repeat this
                /// pattern with fewer elements, so the null and type rules described here apply to
                /// each of them.
                /// </summary>
                private void Write77_Aspirate(string n, string ns, global::Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.SerializerAspirate o, bool isNullable, bool needType) {
                    // A null step produces an element marked xsi:nil only when isNullable is true.
                    // Otherwise nothing is written, and the surrounding output simply has no
                    // element for this step.
                    if ((object)o == null) {
                        if (isNullable) WriteNullTagLiteral(n, ns);
                        return;
                    }
                    // Without needType, the runtime type must match the declared type exactly. A
                    // subclass instance throws here instead of being written in the base shape,
                    // because no xsi:type would tell a reader which class it was.
                    if (!needType) {
                        System.Type t = o.GetType();
                        if (t != typeof(global::Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.SerializerAspirate)) {
                            throw CreateUnknownTypeException(o);
                        }
                    }
                    WriteStartElement(n, ns, o, false, null);
                    // When needType is set, the element carries xsi:type Aspirate with an empty
                    // namespace, so a reader expecting a base type can pick this concrete step.
                    if (needType) WriteXsiType(@"Aspirate", @"");
                    WriteAttribute(@"ObjectID", @"", o.ObjectID);
                    // XmlConvert.ToString formats values independently of the current culture. A
                    // numeric Time of 1.5 is written as 1.5 even where the culture uses a decimal
                    // comma. The Raw variant writes the text without escaping, which fits this
                    // kind of numeric text.
                    WriteElementStringRaw(@"Time", @"", System.Xml.XmlConvert.ToString(o.Time));
                    WriteElementStringRaw(@"Parallel", @"", System.Xml.XmlConvert.ToString(o.Parallel));
                    WriteElementStringRaw(@"Index", @"", System.Xml.XmlConvert.ToString(o.Index));
                    WriteElementStringRaw(@"Port", @"", System.Xml.XmlConvert.ToString(o.Port));
                    WriteElementStringRaw(@"Rate", @"", System.Xml.XmlConvert.ToString(o.Rate));
                    // VolumeInput is converted with its own ToString, not through XmlConvert, so
                    // the element text is whatever that type returns. For an enum value, that is
                    // the member name.
                    WriteElementStringRaw(@"VolumeInput", @"", o.VolumeInput.ToString());
                    WriteElementStringRaw(@"Volume", @"", System.Xml.XmlConvert.ToString(o.Volume));
                    // Every early exit above happens before WriteStartElement, so each element
                    // opened here is always matched by this close.
                    WriteEndElement(o);
                }
                
                /// <summary>
                /// Writes a Fill step with the same null and type rules as Aspirate. The element
                /// list stops after Rate, so no VolumeInput or Volume element is produced for this
                /// step type.
                /// </summary>
                private void Write77_Fill(string n, string ns, global::Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.SerializerFill o, bool isNullable, bool needType) {
                    if ((object)o == null) {
                        if (isNullable) WriteNullTagLiteral(n, ns);
                        return;
                    }
                    if (!needType) {
                        System.Type t = o.GetType();
                        if (t != typeof(global::Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.SerializerFill)) {
                            throw CreateUnknownTypeException(o);
                        }
                    }
                    WriteStartElement(n, ns, o, false, null);
                    // The xsi:type name written here is Fill, which lets a reader distinguish this
                    // step from the other steps that share the same element layout.
                    if (needType) WriteXsiType(@"Fill", @"");
                    WriteAttribute(@"ObjectID", @"", o.ObjectID);
                    WriteElementStringRaw(@"Time", @"", System.Xml.XmlConvert.ToString(o.Time));
                    WriteElementStringRaw(@"Parallel", @"", System.Xml.XmlConvert.ToString(o.Parallel));
                    WriteElementStringRaw(@"Index", @"", System.Xml.XmlConvert.ToString(o.Index));
                    WriteElementStringRaw(@"Port", @"", System.Xml.XmlConvert.ToString(o.Port));
                    WriteElementStringRaw(@"Rate", @"", System.Xml.XmlConvert.ToString(o.Rate));
                    WriteEndElement(o);
                }
                
                /// <summary>
                /// Writes an Eject step with exactly the same attribute and element list as Fill.
                /// Only the accepted runtime type and the xsi:type name differ.
                /// </summary>
                private void Write77_Eject(string n, string ns, global::Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.SerializerEject o, bool isNullable, bool needType) {
                    if ((object)o == null) {
                        if (isNullable) WriteNullTagLiteral(n, ns);
                        return;
                    }
                    if (!needType) {
                        System.Type t = o.GetType();
                        if (t != typeof(global::Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.SerializerEject)) {
                            throw CreateUnknownTypeException(o);
                        }
                    }
                    WriteStartElement(n, ns, o, false, null);
                    if (needType) WriteXsiType(@"Eject", @"");
                    WriteAttribute(@"ObjectID", @"", o.ObjectID);
                    WriteElementStringRaw(@"Time", @"", System.Xml.XmlConvert.ToString(o.Time));
                    WriteElementStringRaw(@"Parallel", @"", System.Xml.XmlConvert.ToString(o.Parallel));
                    WriteElementStringRaw(@"Index", @"", System.Xml.XmlConvert.ToString(o.Index));
                    WriteElementStringRaw(@"Port", @"", System.Xml.XmlConvert.ToString(o.Port));
                    WriteElementStringRaw(@"Rate", @"", System.Xml.XmlConvert.ToString(o.Rate));
                    WriteEndElement(o);
                }
                
                /// <summary>
                /// Writes a ChangePort step: after ObjectID come Time, Parallel, Index and Port.
                /// Unlike Aspirate, Fill and Eject, no Rate element is written.
                /// </summary>
                private void Write77_ChangePort(string n, string ns, global::Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.SerializerChangePort o, bool isNullable, bool needType) {
                    if ((object)o == null) {
                        if (isNullable) WriteNullTagLiteral(n, ns);
                        return;
                    }
                    if (!needType) {
                        System.Type t = o.GetType();
                        if (t != typeof(global::Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.SerializerChangePort)) {
                            throw CreateUnknownTypeException(o);
                        }
                    }
                    WriteStartElement(n, ns, o, false, null);
                    if (needType) WriteXsiType(@"ChangePort", @"");
                    WriteAttribute(@"ObjectID", @"", o.ObjectID);
                    WriteElementStringRaw(@"Time", @"", System.Xml.XmlConvert.ToString(o.Time));
                    WriteElementStringRaw(@"Parallel", @"", System.Xml.XmlConvert.ToString(o.Parallel));
                    WriteElementStringRaw(@"Index", @"", System.Xml.XmlConvert.ToString(o.Index));
                    WriteElementStringRaw(@"Port", @"", System.Xml.XmlConvert.ToString(o.Port));
                    WriteEndElement(o);
                }
                
                /// <summary>
                /// Writes an Empty step, which has the shortest layout here: the ObjectID attribute
                /// followed by Time, Parallel and Index only.
                /// </summary>
                private void Write77_Empty(string n, string ns, global::Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.SerializerEmpty o, bool isNullable, bool needType) {
                    if ((object)o == null) {
                        if (isNullable) WriteNullTagLiteral(n, ns);
                        return;
                    }
                    if (!needType) {
                        System.Type t = o.GetType();
                        if (t != typeof(global::Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.SerializerEmpty)) {
                            throw CreateUnknownTypeException(o);
                        }
                    }
                    WriteStartElement(n, ns, o, false, null);
                    if (needType) WriteXsiType(@"Empty", @"");
                    WriteAttribute(@"ObjectID", @"", o.ObjectID);
                    WriteElementStringRaw(@"Time", @"", System.Xml.XmlConvert.ToString(o.Time));
                    WriteElementStringRaw(@"Parallel", @"", System.Xml.XmlConvert.ToString(o.Parallel));
                    WriteElementStringRaw(@"Index", @"", System.Xml.XmlConvert.ToString(o.Index));
                    WriteEndElement(o);
                }
                
                /// <summary>
                /// Writes a Prepare step with the same four-part layout as Empty: ObjectID, then
                /// Time, Parallel and Index.
                /// </summary>
                private void Write77_Prepare(string n, string ns, global::Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.SerializerPrepare o, bool isNullable, bool needType) {
                    if ((object)o == null) {
                        if (isNullable) WriteNullTagLiteral(n, ns);
                        return;
                    }
                    if (!needType) {
                        System.Type t = o.GetType();
                        if (t != typeof(global::Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.SerializerPrepare)) {
                            throw CreateUnknownTypeException(o);
                        }
                    }
                    WriteStartElement(n, ns, o, false, null);
                    if (needType) WriteXsiType(@"Prepare", @"");
                    WriteAttribute(@"ObjectID", @"", o.ObjectID);
                    WriteElementStringRaw(@"Time", @"", System.Xml.XmlConvert.ToString(o.Time));
                    WriteElementStringRaw(@"Parallel", @"", System.Xml.XmlConvert.ToString(o.Parallel));
                    WriteElementStringRaw(@"Index", @"", System.Xml.XmlConvert.ToString(o.Index));
                    WriteEndElement(o);
                }
                
                /// <summary>
                /// Writes a DoseInGradient step, again with only ObjectID, Time, Parallel and
                /// Index, under the same null and exact-type rules as the other step writers.
                /// </summary>
                private void Write77_DoseInGradient(string n, string ns, global::Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.SerializerDoseInGradient o, bool isNullable, bool needType) {
                    if ((object)o == null) {
                        if (isNullable) WriteNullTagLiteral(n, ns);
                        return;
                    }
                    if (!needType) {
                        System.Type t = o.GetType();
                        if (t != typeof(global::Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.SerializerDoseInGradient)) {
                            throw CreateUnknownTypeException(o);
                        }
                    }
                    WriteStartElement(n, ns, o, false, null);
                    if (needType) WriteXsiType(@"DoseInGradient", @"");
                    WriteAttribute(@"ObjectID", @"", o.ObjectID);
                    WriteElementStringRaw(@"Time", @"", System.Xml.XmlConvert.ToString(o.Time));
                    WriteElementStringRaw(@"Parallel", @"", System.Xml.XmlConvert.ToString(o.Parallel));
                    WriteElementStringRaw(@"Index", @"", System.Xml.XmlConvert.ToString(o.Index));
                    WriteEndElement(o);
                }
                
                /// <summary>
                /// Maps each of the three TTDosinoVolumeInput members to its member name as element
                /// text. Any other value, such as a number cast to the enum type, throws. The
                /// exception message carries that number formatted with the invariant culture, so a
                /// cast value of 5 is reported as 5, along with the type name given as the second
                /// argument.
                /// </summary>
                private string Write6_TTDosinoVolumeInputEnum(global::Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Dosino.TTDosinoVolumeInput v) {
                    string s = null;
                    switch (v) {
                        case global::Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Dosino.TTDosinoVolumeInput.InjectionVolume: s = @"InjectionVolume"; break;
                        case global::Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Dosino.TTDosinoVolumeInput.InjectionVolumeNextSample: s = @"InjectionVolumeNextSample"; break;
                        case global::Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Dosino.TTDosinoVolumeInput.FromMethod: s = @"FromMethod"; break;
                        default: throw CreateInvalidEnumValueException(((System.Int64)v).ToString(System.Globalization.CultureInfo.InvariantCulture), @"Agilent.LCDrivers.FlexCube.Serializer.TTDosinoVolumeInput");
                    }
                    return s;
                }
                
                /// <summary>
                /// Writes a peristaltic pump step. There is no Index or Port here; after the
                /// ObjectID attribute come only Time, Parallel, Rate and OnOff.
                /// </summary>
                private void Write77_PeristalticPump(string n, string ns, global::Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Flamingo.PeristalticPump.SerializerPeristalticPump o, bool isNullable, bool needType) {
                    if ((object)o == null) {
                        if (isNullable) WriteNullTagLiteral(n, ns);
                        return;
                    }
                    if (!needType) {
                        System.Type t = o.GetType();
                        if (t != typeof(global::Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Flamingo.PeristalticPump.SerializerPeristalticPump)) {
                            throw CreateUnknownTypeException(o);
                        }
                    }
                    WriteStartElement(n, ns, o, false, null);
                    if (needType) WriteXsiType(@"PeristalticPump", @"");
                    WriteAttribute(@"ObjectID", @"", o.ObjectID);
                    WriteElementStringRaw(@"Time", @"", System.Xml.XmlConvert.ToString(o.Time));
                    WriteElementStringRaw(@"Parallel", @"", System.Xml.XmlConvert.ToString(o.Parallel));
                    WriteElementStringRaw(@"Rate", @"", System.Xml.XmlConvert.ToString(o.Rate));
                    // OnOff goes through the escaping WriteElementString rather than the Raw
                    // variant. XmlConvert output contains no characters that need escaping, so the
                    // text written is the same either way.
                    WriteElementString(@"OnOff", @"", System.Xml.XmlConvert.ToString(o.OnOff));
                    WriteEndElement(o);
                }
                
                /// <summary>
                /// Writes a stirrer step with the same layout and the same OnOff handling as the
                /// peristaltic pump step: ObjectID, then Time, Parallel, Rate and OnOff.
                /// </summary>
                private void Write77_Stirrer(string n, string ns, global::Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Flamingo.Stirrer.SerializerStirrer o, bool isNullable, bool needType) {
                    if ((object)o == null) {
                        if (isNullable) WriteNullTagLiteral(n, ns);
                        return;
                    }
                    if (!needType) {
                        System.Type t = o.GetType();
                        if (t != typeof(global::Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Flamingo.Stirrer.SerializerStirrer)) {
                            throw CreateUnknownTypeException(o);
                        }
                    }
                    WriteStartElement(n, ns, o, false, null);
                    if (needType) WriteXsiType(@"Stirrer", @"");
                    WriteAttribute(@"ObjectID", @"", o.ObjectID);
                    WriteElementStringRaw(@"Time", @"", System.Xml.XmlConvert.ToString(o.Time));
                    WriteElementStringRaw(@"Parallel", @"", System.Xml.XmlConvert.ToString(o.Parallel));
                    WriteElementStringRaw(@"Rate", @"", System.Xml.XmlConvert.ToString(o.Rate));
                    WriteElementString(@"OnOff", @"", System.Xml.XmlConvert.ToString(o.OnOff));
                    WriteEndElement(o);
                }
                
                /// <summary>
                /// Writes a pump-for-volume step. Time, Parallel and Volume are always written.
                /// Flow and the two solvent channels are written only when their matching Specified
                /// flag is true, so an unset optional value is left out instead of appearing as a
                /// default. For example, with FlowSpecified false and SolventChannelASpecified
                /// true, the children are Time, Parallel, Volume and SolventChannelA.
                /// </summary>
                private void Write7_PumpForVolume(string n, string ns, SerializerPumpForVolume o, bool isNullable, bool needType) {
                    if ((object)o == null) {
                        if (isNullable) WriteNullTagLiteral(n, ns);
                        return;
                    }
                    if (!needType) {
                        System.Type t = o.GetType();
                        if (t != typeof(SerializerPumpForVolume)) {
                            throw CreateUnknownTypeException(o);
                        }
                    }
                    WriteStartElement(n, ns, o, false, null);
                    if (needType) WriteXsiType(@"PumpForVolume", @"");
                    WriteAttribute(@"ObjectID", @"", o.ObjectID);
                    WriteElementStringRaw(@"Time", @"", System.Xml.XmlConvert.ToString(o.Time));
                    WriteElementStringRaw(@"Parallel", @"", System.Xml.XmlConvert.ToString(o.Parallel));
                    WriteElementStringRaw(@"Volume", @"", System.Xml.XmlConvert.ToString(o.Volume));
                    // Each optional element is controlled only by its own flag. The three flags
                    // are independent, so any combination of the optional elements can appear,
                    // always in this order.
                    if (o.FlowSpecified) {
                        WriteElementStringRaw(@"Flow", @"", System.Xml.XmlConvert.ToString(o.Flow));
                    }
                    if (o.SolventChannelASpecified) {
                        // Channel values pass through Write6_TTSolventChannelEnum. A value outside
                        // Position1 and Position2 therefore stops the write with an exception
                        // after the earlier elements of this step have already been emitted.
                        WriteElementString(@"SolventChannelA", @"", Write6_TTSolventChannelEnum(o.SolventChannelA));
                    }
                    if (o.SolventChannelBSpecified) {
                        WriteElementString(@"SolventChannelB", @"", Write6_TTSolventChannelEnum(o.SolventChannelB));
                    }
                    WriteEndElement(o);
                }
                
                /// <summary>
                /// Maps the two TTSolventChannelEnum members to their names. Any other value
                /// throws, and its number is reported in invariant-culture form, the same way as in
                /// the volume-input mapper above.
                /// </summary>
                private string Write6_TTSolventChannelEnum(global::Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.TTPump.TTSolventChannelEnum v) {
                    string s = null;
                    switch (v) {
                        case global::Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.TTPump.TTSolventChannelEnum.Position1: s = @"Position1"; break;
                        case global::Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.TTPump.TTSolventChannelEnum.Position2: s = @"Position2"; break;
                        default: throw CreateInvalidEnumValueException(((System.Int64)v).ToString(System.Globalization.CultureInfo.InvariantCulture), @"Agilent.LCDrivers.FlexCube.Serializer.TTSolventChannelEnum");
                    }
                    return s;
                }
                
                /// <summary>
                /// Same shape as Write7_PumpForVolume, with PumpOnTime in place of Volume. Flow and
                /// the two solvent-channel elements follow the same Specified-flag rules and the
                /// same enum mapping.
                /// </summary>
                private void Write8_PumpForTime(string n, string ns, SerializerPumpForTime o, bool isNullable, bool needType) {
                    if ((object)o == null) {
                        if (isNullable) WriteNullTagLiteral(n, ns);
                        return;
                    }
                    if (!needType) {
                        System.Type t = o.GetType();
                        if (t != typeof(SerializerPumpForTime)) {
                            throw CreateUnknownTypeException(o);
                        }
                    }
                    WriteStartElement(n, ns, o, false, null);
                    if (needType) WriteXsiType(@"PumpForTime", @"");
                    WriteAttribute(@"ObjectID", @"", o.ObjectID);
                    WriteElementStringRaw(@"Time", @"", System.Xml.XmlConvert.ToString(o.Time));
                    WriteElementStringRaw(@"Parallel", @"", System.Xml.XmlConvert.ToString(o.Parallel));
                    WriteElementStringRaw(@"PumpOnTime", @"", System.Xml.XmlConvert.ToString(o.PumpOnTime));
                    if (o.FlowSpecified) {
                        WriteElementStringRaw(@"Flow", @"", System.Xml.XmlConvert.ToString(o.Flow));
                    }
                    if (o.SolventChannelASpecified) {
                        WriteElementString(@"SolventChannelA", @"", Write6_TTSolventChannelEnum(o.SolventChannelA));
                    }
                    if (o.SolventChannelBSpecified) {
                        WriteElementString(@"SolventChannelB", @"", Write6_TTSolventChannelEnum(o.SolventChannelB));
                    }
                    WriteEndElement(o);
                }
                
                /// <summary>
                /// The base writer requires this override. Leaving it empty registers no per-type
                /// callbacks with the base class.
                /// </summary>
                protected override void InitCallbacks() {
                }
                
                /// <summary>
                /// Has no setup of its own. All output goes to the base class's Writer, which must
                /// be set before any Write method is called.
                /// </summary>
                public XmlSerializationWriterFlexCubeMethod() {
                }
            }
            
            public partial class XmlSerializationReaderFlexCubeMethod : XmlSerializationReader {
                
                /// <summary>
                /// These fields hold the names compared against Reader.LocalName and
                /// Reader.NamespaceURI. Each one must contain its expected name before reading
                /// starts, or the matching node never matches and falls through to UnknownNode. In
                /// every comparison shown here, id2_Item is the namespace that names must carry.
                /// </summary>
                private string id4_xsdName;
                private string id64_PumpOnTime;
                private string id57_ObjectID;
                private string id3_ModuleType;
                private string id5_schemaVersion;
                private string id7_ModuleOptions;
                private string id8_ConfigurationXml;
                private string id12_Main;
                private string id55_PumpForVolume;
                private string id2_Item;
                private string id38_HighPressureLimit;
                private string id39_LowPressureLimit;
                private string id50_TimetableEntry;
                private string id37_Flow;
                private string id62_SolventChannelA;
                private string id51_TimeTableEntryBaseType;
                private string id9_Timetable;
                private string id54_PumpForTime;
                private string id18_Pump;
                private string id6_schemaSI;
                private string id58_Time;
                private string id58_Parallel;
                private string id61_Volume;
                private string id63_SolventChannelB;
                private string id1_FlexCubeMethod;
                private string id36_FlexCubePumpType;
                private string id_SetLines;
                private string id_SetLinesIndex;
                private string id_SetLinesOutputSignal;
                private string id_SetLinesPulseLength;
                private string id_ScanLines;
                private string id_ScanLinesIndex;
                private string id_ScanLinesInputSignal;
                private string id_ScanLinesTimeOut;
                private string id_ScanLinesUseTimeOut;
                private string id_PeristalticMsm;
                private string id_PeristalticMsm_Index;
                private string id_PeristalticMsm_Rate;
                private string id_PeristalticMsm_OnOff;
                private string id_PeristalticPump;
                private string id_PeristalticPump_Rate;
                private string id_PeristalticPump_OnOff;
                private string id_Stirrer;
                private string id_Stirrer_Rate;
                private string id_Stirrer_OnOff;
                private string id_MsmStep;
                private string id_MsmStep_Index;
                private string id_MsmStep_RegenerationTime;
                private string id_MsmStep_ExecutionCondition;
                private string id_Injector;
                private string id_InjectorStartPosition;
                private string id_InjectorIndex;
                private string id_EventSet;
                private string id_EventReset;
                private string id_EventWait;
                private string id_EventSet_Name;
                private string id_EventReset_Name;
                private string id_EventWait_Name;
                private string id_Wait;
                private string id_Wait_WaitTime;
                private string id_StartGradient;
                private string id_MeasureConductivity;
                private string id_MeasureCurrent;
                private string id_MeasureCharge;
                private string id_MeasurePressure;
                private string id_MeasureAbsorbance;
                private string id_MeasureSpectrum;
                private string id_Move;
                private string id_MoveVial;
                private string id_MoveExternalPosition;
                private string id_MoveDepth;
                private string id_MovePositionType;
                private string id_MoveLiftPosition;
                private string id_PumpIndex;
                private string id_DetectorIndex;
                private string id_Channel;
                private string id_Dose;
                private string id_Aspirate;
                private string id_Fill;
                private string id_Eject;
                private string id_ChangePort;
                private string id_Empty;
                private string id_Prepare;
                private string id_DoseInGradient;
                private string id_DosinoIndex;
                private string id_DosinoPort;
                private string id_DosinoRate;
                private string id_DosinoFillingRate;
                private string id_DosinoVolumeInput;
                private string id_DosinoVolume;
                private string id_CylinderVolume;
                private string id_AliasMove;
                private string id_AliasMovePositionType;
                private string id_AliasMoveRackPosition;
                private string id_AliasMoveRow;
                private string id_AliasMoveColumn;
                private string id_AliasMoveNeedlePosition;
                private string id_AliasMoveDepth;
                private string id_AliasInjector;
                private string id_AliasInjectorStartPosition;
                private string id_AliasSyringe;
                private string id_AliasSyringeStartPosition;
                private string id_Alias_Wash;
                private string id_Alias_Fill;
                private string id_Alias_Eject;
                private string id_Alias_Aspirate;
                private string id_Alias_AspirateVolumeInput;
                private string id_Alias_Dispense;
                private string id_Alias_Syringe_Port;
                private string id_Alias_Syringe_Speed;
                private string id_Alias_Syringe_Volume;
                private string id_AliasFullLoopInjection;
                private string id_AliasFullLoopInjectionRinsingVolume;
                private string id_AliasFullLoopInjectionNeedleHeight;
                private string id_AliasFullLoopInjectionAirSegment;
                private string id_AliasFullLoopInjectionHeadSpacePressure;
                private string id_AliasFullLoopInjectionWashAfterInjection;
                private string id_AliasFullLoopInjectionSyringeSpeed;
                private string id_AliasPartialLoopInjection;
                private string id_AliasPartialLoopInjectionVolumeInput;
                private string id_AliasPartialLoopInjectionRinsingVolume;
                private string id_AliasPartialLoopInjectionInjectionVolume;
                private string id_AliasPartialLoopInjectionNeedleHeight;
                private string id_AliasPartialLoopInjectionAirSegment;
                private string id_AliasPartialLoopInjectionHeadSpacePressure;
                private string id_AliasPartialLoopInjectionWashAfterInjection;
                private string id_AliasPartialLoopInjectionSyringeSpeed;
                private string id_AliasPickupLoopInjection;
                private string id_AliasPickupLoopInjectionVolumeInput;
                private string id_AliasPickupLoopInjectionTransportVolume;
                private string id_AliasPickupLoopInjectionInjectionVolume;
                private string id_AliasPickupLoopInjectionNeedleHeight;
                private string id_AliasPickupLoopInjectionAirSegment;
                private string id_AliasPickupLoopInjectionHeadSpacePressure;
                private string id_AliasPickupLoopInjectionWashAfterInjection;
                private string id_AliasPickupLoopInjectionSyringeSpeed;
                
                /// <remarks/>
                public object Read27_FlexCubeMethod() {
                    // Reads a whole document. MoveToContent skips the XML declaration, whitespace
                    // and comments to reach the root. A root with the expected name and namespace
                    // is read with type checking, a root element with any other name throws, and
                    // if no element is found at all, the node goes to UnknownNode and null is
                    // returned.
                    object o = null;
                    Reader.MoveToContent();
                    if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                        if ((Reader.LocalName == id1_FlexCubeMethod) && (Reader.NamespaceURI == id2_Item)) {
                            // isNullable is false, so a root marked xsi:nil is not treated as null
                            // here. checkType is true, so Read26 checks any xsi:type the root
                            // carries.
                            o = Read26_FlexCubeMethod(false, true);
                        }
                        else {
                            throw CreateUnknownNodeException();
                        }
                    }
                    else {
                        UnknownNode(null, @":FlexCubeMethod");
                    }
                    return (object)o;
                }
                
                /// <summary>
                /// Builds a SerializerFlexCubeMethod from the current element in two passes:
                /// attributes first, then child elements. Each recognised member is taken at most
                /// once, and everything else is handed to UnknownNode.
                /// </summary>
                private SerializerFlexCubeMethod Read26_FlexCubeMethod(bool isNullable, bool checkType) {
                    // The xsi:type attribute is looked up before anything is consumed, and only
                    // when checkType is set.
                    System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
                    bool isNull = false;
                    if (isNullable) {
                        isNull = ReadNull();
                    }
                    if (checkType) {
                        // A missing xsi:type is accepted as it is. One that is present must equal
                        // id2_Item in both its name and its namespace, or reading stops with an
                        // exception.
                        if (((System.Xml.XmlQualifiedName)xsiType == (System.Xml.XmlQualifiedName)null)) { }
                        else if ((xsiType.Name != id2_Item) || (xsiType.Namespace != id2_Item))
                            throw CreateUnknownTypeException(xsiType);
                    }
                    // This is true only when the caller asked for nullable handling and the
                    // element carried xsi:nil. In that case no attributes or children are read
                    // into a new object.
                    if (isNull) return null;
                    SerializerFlexCubeMethod o;
                    o = new SerializerFlexCubeMethod();
                    // Holds one flag per member slot, set once that member has been read. This
                    // method uses slots 0, 1, 2, 3, 4, 5, 8, 10 and 15. A repeated name finds its
                    // flag already set and falls to UnknownNode. For example, with two Main
                    // elements, the first fills Main and sets slot 8, and the second is skipped.
                    bool[] paramsRead = new bool[29];
                    // Visits every attribute on the element. The five known names fill string or
                    // integer members, namespace declarations are ignored, and any other attribute
                    // goes to UnknownNode together with the list of expected attributes.
                    while (Reader.MoveToNextAttribute()) {
                        if (!paramsRead[2] && (Reader.LocalName == id3_ModuleType) && (Reader.NamespaceURI == id2_Item)) {
                            o.ModuleType = Reader.Value;
                            paramsRead[2] = true;
                        }
                        else if (!paramsRead[3] && (Reader.LocalName == id4_xsdName) && (Reader.NamespaceURI == id2_Item)) {
                            o.xsdName = Reader.Value;
                            paramsRead[3] = true;
                        }
                        else if (!paramsRead[4] && (Reader.LocalName == id5_schemaVersion) && (Reader.NamespaceURI == id2_Item)) {
                            o.schemaVersion = Reader.Value;
                            paramsRead[4] = true;
                        }
                        else if (!paramsRead[5] && (Reader.LocalName == id6_schemaSI) && (Reader.NamespaceURI == id2_Item)) {
                            // XmlConvert.ToInt32 accepts only invariant integer text such as 3.
                            // Text like 3.0 throws a FormatException that ends the whole read. The
                            // Specified flag records that the attribute was present, so a value of
                            // 0 read from the file can be told apart from an absent attribute.
                            o.schemaSI = System.Xml.XmlConvert.ToInt32(Reader.Value);
                            o.schemaSISpecified = true;
                            paramsRead[5] = true;
                        }
                        else if (!paramsRead[10] && (Reader.LocalName == id7_ModuleOptions) && (Reader.NamespaceURI == id2_Item)) {
                            o.ModuleOptions = Reader.Value;
                            paramsRead[10] = true;
                        }
                        else if (!IsXmlnsAttribute(Reader.Name)) {
                            UnknownNode((object)o, @":ModuleType, :xsdName, :schemaVersion, :schemaSI, :ModuleOptions");
                        }
                    }
                    // Moves the reader from the last attribute back to the element node itself.
                    // IsEmptyElement and ReadStartElement below only work when the reader is
                    // positioned there.
                    Reader.MoveToElement();
                    // A self-closing element has no children. Skip moves past it, and the returned
                    // object keeps only the attribute values read above.
                    if (Reader.IsEmptyElement) {
                        Reader.Skip();
                        return o;
                    }
                    Reader.ReadStartElement();
                    Reader.MoveToContent();
                    // Holds loop-guard state for CheckReaderCount, which throws if an iteration
                    // ends without the reader having moved. A node that no branch consumes
                    // therefore cannot spin this loop forever.
                    int whileIterations13 = 0;
                    int readerCount13 = ReaderCount;
                    // Runs until this element's end tag or the end of input. Each branch consumes
                    // the node it handles, either by reading it into the object or by passing it
                    // to UnknownNode.
                    while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                        if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                            if (!paramsRead[0] && (Reader.LocalName == id8_ConfigurationXml) && (Reader.NamespaceURI == id2_Item)) {
                                // ReadElementString returns only the element's text content and
                                // throws when the element contains child elements.
                                // ConfigurationXml therefore has to arrive as escaped text or as
                                // CDATA, not as nested markup.
                                o.ConfigurationXml = Reader.ReadElementString();
                                paramsRead[0] = true;
                            }
                            else if (!paramsRead[1] && (Reader.LocalName == id9_Timetable) && (Reader.NamespaceURI == id2_Item)) {
                                // The Timetable subtree is read by Read12_MethodBaseTypeTimetable
                                // with xsi:type checking on and nullable handling off.
                                o.Timetable = Read12_MethodBaseTypeTimetable(false, true);
                                paramsRead[1] = true;
                            }
                            else if (!paramsRead[8] && (Reader.LocalName == id12_Main) && (Reader.NamespaceURI == id2_Item)) {
                                // MainSpecified is set before the text is converted. If the
                                // conversion throws, the exception leaves this method and the
                                // object is never returned, so a flag without a value never
                                // reaches the caller.
                                o.MainSpecified = true;
                                o.Main = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                                paramsRead[8] = true;
                            }
                            else if (!paramsRead[15] && (Reader.LocalName == id18_Pump) && (Reader.NamespaceURI == id2_Item)) {
                                // Pump settings are handled by Read20_FlexCubePumpType, which
                                // consumes the whole Pump element including its end tag before
                                // control returns here.
                                o.Pump = Read20_FlexCubePumpType(false, true);
                                paramsRead[15] = true;
                            }
                            else {
                                // An unmatched element, including a second copy of one already
                                // read, is handed to UnknownNode with the list of expected names.
                                // UnknownNode moves the reader past it.
                                UnknownNode((object)o, @":ConfigurationXml, :Timetable, :StopTime, :PostTime, :Main, :ExtContacts, :UsePump, :UseSSValve, :UseValveLeft, :UseValveRight, :Pump, :ValveLeft, :ValveRight, :SSV");
                            }
                        }
                        else {
                            // Text, CDATA or other non-element content directly inside the method
                            // element also goes to UnknownNode, because MoveToContent has already
                            // skipped whitespace and comments.
                            UnknownNode((object)o, @":ConfigurationXml, :Timetable, :StopTime, :PostTime, :Main, :ExtContacts, :UsePump, :UseSSValve, :UseValveLeft, :UseValveRight, :Pump, :ValveLeft, :ValveRight, :SSV");
                        }
                        // Skips whitespace and comments so that the loop condition sees the next
                        // element or the closing tag.
                        Reader.MoveToContent();
                        CheckReaderCount(ref whileIterations13, ref readerCount13);
                    }
                    // Consumes this element's end tag, leaving the reader on whatever follows the
                    // method element.
                    ReadEndElement();
                    return o;
                }
                
                /// <summary>
                /// Converts text to SwitchPositionEnum by an exact, case-sensitive match on the
                /// four member names. Any other text, such as usecurrentpos, throws an exception
                /// that names the enum type.
                /// </summary>
                private SwitchPositionEnum Read9_SwitchPositionEnum(string s) {
                    switch (s) {
                        case @"UseCurrentPos": return SwitchPositionEnum.UseCurrentPos;
                        case @"IncreasePos": return SwitchPositionEnum.IncreasePos;
                        case @"DecreasePos": return SwitchPositionEnum.DecreasePos;
                        case @"PositionValueSpecified": return SwitchPositionEnum.PositionValueSpecified;
                        default: throw CreateUnknownConstantException(s, typeof(SwitchPositionEnum));
                    }
                }
                
                /// <summary>
                /// Reads the Pump element. Only namespace declarations are allowed as attributes,
                /// and the Flow, HighPressureLimit and LowPressureLimit children are each parsed as
                /// doubles at most once. The xsi:type check, the empty-element shortcut and the
                /// loop guard work the same way as in Read26_FlexCubeMethod.
                /// </summary>
                private SerializerFlexCubePumpType Read20_FlexCubePumpType(bool isNullable, bool checkType) {
                    System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
                    bool isNull = false;
                    if (isNullable) {
                        isNull = ReadNull();
                    }
                    if (checkType) {
                        if (((System.Xml.XmlQualifiedName)xsiType == (System.Xml.XmlQualifiedName)null)) { }
                        else if ((xsiType.Name != id36_FlexCubePumpType) || (xsiType.Namespace != id2_Item))
                            throw CreateUnknownTypeException(xsiType);
                    }
                    if (isNull) return null;
                    SerializerFlexCubePumpType o;
                    o = new SerializerFlexCubePumpType();
                    // Slots 0 to 2 track Flow, HighPressureLimit and LowPressureLimit. A member
                    // whose element is absent keeps the value the new object starts with.
                    bool[] paramsRead = new bool[3];
                    while (Reader.MoveToNextAttribute()) {
                        // Any attribute other than a namespace declaration is unexpected here and
                        // goes to UnknownNode.
                        if (!IsXmlnsAttribute(Reader.Name)) {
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
                    int whileIterations19 = 0;
                    int readerCount19 = ReaderCount;
                    while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                        if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                            if (!paramsRead[0] && (Reader.LocalName == id37_Flow) && (Reader.NamespaceURI == id2_Item)) {
                                o.Flow = System.Xml.XmlConvert.ToDouble(Reader.ReadElementString());
                                paramsRead[0] = true;
                            }
                            else if (!paramsRead[1] && (Reader.LocalName == id38_HighPressureLimit) && (Reader.NamespaceURI == id2_Item)) {
                                o.HighPressureLimit = System.Xml.XmlConvert.ToDouble(Reader.ReadElementString());
                                paramsRead[1] = true;
                            }
                            else if (!paramsRead[2] && (Reader.LocalName == id39_LowPressureLimit) && (Reader.NamespaceURI == id2_Item)) {
                                o.LowPressureLimit = System.Xml.XmlConvert.ToDouble(Reader.ReadElementString());
                                paramsRead[2] = true;
                            }
                            else {
                                // An unknown or repeated child element is handed to UnknownNode
                                // with the three expected names, and the reader moves past it.
                                UnknownNode((object)o, @":Flow, :HighPressureLimit, :LowPressureLimit");
                            }
                        }
                        else {
                            UnknownNode((object)o, @":Flow, :HighPressureLimit, :LowPressureLimit");
                        }
                        // Skips whitespace and comments before the loop condition and the guard
                        // check run again.
                        Reader.MoveToContent();
                        CheckReaderCount(ref whileIterations19, ref readerCount19);
                    }
                    // Consumes the end tag of the Pump element, so Read26_FlexCubeMethod resumes
                    // at the next sibling element.
                    ReadEndElement();
                    return o;
                }
            }
        }
    }
}
