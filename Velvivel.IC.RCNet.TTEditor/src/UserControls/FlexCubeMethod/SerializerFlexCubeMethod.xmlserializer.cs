#pragma warning disable 1591

namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod {
    using System;
    using System.Xml.Serialization;
    
    
    public static partial class FlexCubeMethodSerializer {
        /// <summary>
        /// Returns a new serializer instance built from the nested Content class on every call, so
        /// callers get no shared instance from here and can keep or discard the result as they
        /// like.
        /// </summary>
        public static System.Xml.Serialization.XmlSerializer Create() {
            // Content.FlexCubeMethodSerializer is the XmlSerializer subclass the caller receives;
            // the writer classes declared below sit in the same Content nesting.
            return new Content.FlexCubeMethodSerializer();
        }
        
        private static partial class Content {
            
            private partial class XmlSerializationWriterFlexCubeMethod : System.Xml.Serialization.XmlSerializationWriter {
                
                /// <summary>
                /// Root entry point. It takes an untyped object because the serializer calls it
                /// with whatever was passed in. An object of another class fails at the cast below
                /// with an InvalidCastException, before any element for it is written.
                /// </summary>
                public void Write27_FlexCubeMethod(object o) {
                    // The document start has to come before any element, including the empty tag
                    // written for a null root, so it is the first call on both paths.
                    WriteStartDocument();
                    
                    // A null root still yields a well-formed document holding one empty
                    // FlexCubeMethod element, instead of an empty output.
                    if (o == null) {
                        WriteEmptyTag(@"FlexCubeMethod", @"");
                        return;
                    }
                    
                    // Marks the next element as the document's top level so the base class can
                    // attach namespace declarations there. It must run right before the root
                    // element starts.
                    TopLevelElement();
                    // Passing isNullable false and needType false means the root is written
                    // without an xsi:type and must be exactly SerializerFlexCubeMethod, because
                    // Write26 checks this.
                    Write26_FlexCubeMethod(@"FlexCubeMethod", @"", ((Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.SerializerFlexCubeMethod)o), false, false);
                }
                
                /// <summary>
                /// Writes one FlexCubeMethod element. All attributes go out before the first child
                /// element, because an XML writer can't add attributes once element content has
                /// started. The order of the children below is the document order a reader will
                /// see.
                /// </summary>
                private void Write26_FlexCubeMethod(string n, string ns, Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.SerializerFlexCubeMethod o, bool isNullable, bool needType) {
                    // With isNullable false, as every caller here passes, a null object produces
                    // no element at all, not an xsi:nil element.
                    if ((object)o == null) {
                        if (isNullable) WriteNullTagLiteral(n, ns);
                        return;
                    }
                    // When no xsi:type is being written, only the exact declared class is
                    // accepted. A subclass instance throws here, because no type information would
                    // tell a reader which class to build.
                    if (!needType && o.GetType() != typeof(Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.SerializerFlexCubeMethod)) throw CreateUnknownTypeException(o);
                    // The object passed here and to WriteEndElement lets the base class track it
                    // while the element is open and detect a circular reference, so the two calls
                    // must stay paired.
                    WriteStartElement(n, ns, o, false, null);
                    if (needType) WriteXsiType(null, @"");
                    // The string attributes are passed straight to WriteAttribute, which writes
                    // nothing for a null value, so each of these attributes is optional in the
                    // output.
                    WriteAttribute("ModuleType", @"", ((System.String)o.@ModuleType));
                    WriteAttribute("xsdName", @"", ((System.String)o.@xsdName));
                    WriteAttribute("schemaVersion", @"", ((System.String)o.@schemaVersion));
                    // schemaSI is a decimal and can't be null, so the separate schemaSISpecified
                    // flag decides whether the attribute appears. For example, flag true with
                    // schemaSI 1.5 gives schemaSI="1.5", and flag false leaves the attribute out
                    // even if the value is nonzero.
                    if (((bool)o.schemaSISpecified)) {
                        // XmlConvert formats the decimal independent of the current culture, so
                        // the decimal separator is always a dot.
                        WriteAttribute("schemaSI", @"", System.Xml.XmlConvert.ToString((System.Decimal)((System.Decimal)o.@schemaSI)));
                    }
                    WriteAttribute("ModuleOptions", @"", ((System.String)o.@ModuleOptions));
                    // ConfigurationXml is a string written as escaped text. Any markup it holds
                    // ends up as character data inside the element, not as nested elements.
                    WriteElementString("ConfigurationXml", "", ((System.String)o.@ConfigurationXml));
                    // The timetable always goes through its exact-type writer with needType false,
                    // so a null Timetable leaves the element out.
                    Write12_MethodBaseTypeTimetable("Timetable", "", ((Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerMethodBaseTypeTimetable)o.@Timetable), false, false);
                    // Main is an int, so MainSpecified decides whether it is written. With the
                    // flag true and Main 3 the output is <Main>3</Main>; with the flag false the
                    // element is absent.
                    if (((bool)o.@MainSpecified)) {
                        // The raw variant writes without escaping, which is enough here because an
                        // XmlConvert integer holds only digits and an optional minus sign.
                        WriteElementStringRaw("Main", "", System.Xml.XmlConvert.ToString((System.Int32)((System.Int32)o.@Main)));
                    }
                    // Pump comes last among the children; a null Pump produces no element because
                    // isNullable is false.
                    Write20_FlexCubePumpType("Pump", "", ((Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.SerializerFlexCubePumpType)o.@Pump), false, false);
                    WriteEndElement(o);
                }
                
                /// <summary>
                /// Writes the pump settings as three integer child elements. Ints can't be null and
                /// have no Specified flag, so all three always appear when the pump object exists.
                /// </summary>
                private void Write20_FlexCubePumpType(string n, string ns, Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.SerializerFlexCubePumpType o, bool isNullable, bool needType) {
                    if ((object)o == null) {
                        if (isNullable) WriteNullTagLiteral(n, ns);
                        return;
                    }
                    // The same exact-type rule as the root applies: when called with needType
                    // false, a subclass of SerializerFlexCubePumpType throws instead of being
                    // written.
                    if (!needType && o.GetType() != typeof(Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.SerializerFlexCubePumpType)) throw CreateUnknownTypeException(o);
                    WriteStartElement(n, ns, o, false, null);
                    if (needType) WriteXsiType(@"FlexCubePumpType", @"");
                    // Each value goes through XmlConvert, so Flow 1500 becomes <Flow>1500</Flow>
                    // and -20 becomes <Flow>-20</Flow>, in the same order as the three calls.
                    WriteElementStringRaw("Flow", "", System.Xml.XmlConvert.ToString((System.Int32)((System.Int32)o.@Flow)));
                    WriteElementStringRaw("HighPressureLimit", "", System.Xml.XmlConvert.ToString((System.Int32)((System.Int32)o.@HighPressureLimit)));
                    WriteElementStringRaw("LowPressureLimit", "", System.Xml.XmlConvert.ToString((System.Int32)((System.Int32)o.@LowPressureLimit)));
                    WriteEndElement(o);
                }
                
                /// <summary>
                /// Writes the Timetable wrapper element and one TimetableEntry child per list item.
                /// The wrapper is written even when the list is null or empty, giving an empty
                /// Timetable element in that case.
                /// </summary>
                private void Write12_MethodBaseTypeTimetable(string n, string ns, Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerMethodBaseTypeTimetable o, bool isNullable, bool needType) {
                    if ((object)o == null) {
                        if (isNullable) WriteNullTagLiteral(n, ns);
                        return;
                    }
                    if (!needType && o.GetType() != typeof(Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerMethodBaseTypeTimetable)) throw CreateUnknownTypeException(o);
                    WriteStartElement(n, ns, o, false, null);
                    if (needType) WriteXsiType(null, @"");
                    {
                        // The list is read once into a local, and the loop below walks it by
                        // index, so entries appear in list order.
                        System.Collections.Generic.List<Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerTimeTableEntryBaseType> a = ((System.Collections.Generic.List<Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerTimeTableEntryBaseType>)o.@TimetableEntry);
                        // A null TimetableEntry list skips the loop, and the wrapper element is
                        // then closed with no children.
                        if (a != null) {
                            for (int ia = 0; ia < a.Count; ia++) {
                                // Every entry shares the element name TimetableEntry. The concrete
                                // step type is told apart only by the xsi:type that the dispatcher
                                // below adds, and a null list item yields no element because
                                // isNullable is false.
                                Write2_TimeTableEntryBaseType("TimetableEntry", "", ((Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerTimeTableEntryBaseType)a[ia]), false, false);
                            }
                        }
                    }
                    // Closes the wrapper only after all entries, so every TimetableEntry is nested
                    // inside Timetable.
                    WriteEndElement(o);
                }
                
                /// <summary>
                /// Dispatches a timetable entry declared as the base type to the writer for its
                /// concrete class. The runtime type is compared for exact equality, in the order
                /// listed, and the first match writes the element and returns.
                /// </summary>
                private void Write2_TimeTableEntryBaseType(string n, string ns, Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerTimeTableEntryBaseType o, bool isNullable, bool needType) {
                    if ((object)o == null) {
                        if (isNullable) WriteNullTagLiteral(n, ns);
                        return;
                    }
                    // This method only routes calls and writes nothing itself, so a request that
                    // already carries needType true returns without output.
                    if (needType) return;
                    System.Type t = o.GetType();
                    // An entry whose runtime type is exactly the base class has no writer here and
                    // returns without writing an element.
                    if (t == typeof(Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerTimeTableEntryBaseType)) return;
                    if (t == typeof(Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.Injector.SerializerInjector)) {
                        // Each branch passes needType true, so the step writer accepts the object
                        // without the exact-type check and writes an xsi:type naming the step. For
                        // example, an Injector entry becomes a TimetableEntry element with
                        // xsi:type="Injector".
                        Write77_Injector(n, ns, ((Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.Injector.SerializerInjector)o), isNullable, true);
                        return;
                    }
                    if (t == typeof(Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Flamingo.Move.SerializerMove)) {
                        // Move entries follow the same pattern. The step name given to xsi:type
                        // inside each writer, here Move, is what a reader uses to pick the class
                        // back.
                        Write77_Move(n, ns, ((Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Flamingo.Move.SerializerMove)o), isNullable, true);
                        return;
                    }
                    if (t == typeof(Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Events.SerializerEventSet)) {
                        Write77_EventSet(n, ns, ((Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Events.SerializerEventSet)o), isNullable, true);
                        return;
                    }
                    if (t == typeof(Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Events.SerializerEventReset)) {
                        Write77_EventReset(n, ns, ((Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Events.SerializerEventReset)o), isNullable, true);
                        return;
                    }
                    if (t == typeof(Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Events.SerializerEventWait)) {
                        Write77_EventWait(n, ns, ((Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Events.SerializerEventWait)o), isNullable, true);
                        return;
                    }
                    if (t == typeof(Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.General.SerializerWait)) {
                        Write77_Wait(n, ns, ((Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.General.SerializerWait)o), isNullable, true);
                        return;
                    }
                    if (t == typeof(Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.Gradient.SerializerStartGradient)) {
                        Write77_StartGradient(n, ns, ((Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.Gradient.SerializerStartGradient)o), isNullable, true);
                        return;
                    }
                    if (t == typeof(Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.ConductivityDetector.SerializerMeasureConductivity)) {
                        Write77_MeasureConductivity(n, ns, ((Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.ConductivityDetector.SerializerMeasureConductivity)o), isNullable, true);
                        return;
                    }
                    if (t == typeof(Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.AmperometricDetector.SerializerMeasureCurrent)) {
                        Write77_MeasureCurrent(n, ns, ((Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.AmperometricDetector.SerializerMeasureCurrent)o), isNullable, true);
                        return;
                    }
                    if (t == typeof(Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.AmperometricDetector.SerializerMeasureCharge)) {
                        Write77_MeasureCharge(n, ns, ((Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.AmperometricDetector.SerializerMeasureCharge)o), isNullable, true);
                        return;
                    }
                    if (t == typeof(Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.Pump.SerializerMeasurePressure)) {
                        Write77_MeasurePressure(n, ns, ((Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.Pump.SerializerMeasurePressure)o), isNullable, true);
                        return;
                    }
                    if (t == typeof(Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Lumen.AbsorbanceDetector.SerializerMeasureAbsorbance)) {
                        Write77_MeasureAbsorbance(n, ns, ((Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Lumen.AbsorbanceDetector.SerializerMeasureAbsorbance)o), isNullable, true);
                        return;
                    }
                    if (t == typeof(Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Lumen.AbsorbanceDetector.SerializerMeasureSpectrum)) {
                        Write77_MeasureSpectrum(n, ns, ((Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Lumen.AbsorbanceDetector.SerializerMeasureSpectrum)o), isNullable, true);
                        return;
                    }
                    if (t == typeof(Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.PeristalticPump.SerializerPeristalticMsm)) {
                        Write77_PeristalticMsm(n, ns, ((Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.PeristalticPump.SerializerPeristalticMsm)o), isNullable, true);
                        return;
                    }
                    if (t == typeof(Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.MSM.SerializerMsmStep)) {
                        Write77_MsmStep(n, ns, ((Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.MSM.SerializerMsmStep)o), isNullable, true);
                        return;
                    }
                    if (t == typeof(Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.RemoteBox.SerializerSetLines)) {
                        Write77_SetLines(n, ns, ((Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.RemoteBox.SerializerSetLines)o), isNullable, true);
                        return;
                    }
                    if (t == typeof(Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.RemoteBox.SerializerScanLines)) {
                        Write77_ScanLines(n, ns, ((Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.RemoteBox.SerializerScanLines)o), isNullable, true);
                        return;
                    }
                    if (t == typeof(Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Flamingo.PeristalticPump.SerializerPeristalticPump)) {
                        Write77_PeristalticPump(n, ns, ((Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Flamingo.PeristalticPump.SerializerPeristalticPump)o), isNullable, true);
                        return;
                    }
                    if (t == typeof(Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Flamingo.Stirrer.SerializerStirrer)) {
                        Write77_Stirrer(n, ns, ((Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Flamingo.Stirrer.SerializerStirrer)o), isNullable, true);
                        return;
                    }
                    // These two types are named without a namespace, so they resolve from this
                    // file's namespace or its imports. Their writers follow the same calling
                    // convention as the others.
                    if (t == typeof(SerializerPumpForTime)) {
                        Write8_PumpForTime(n, ns, ((SerializerPumpForTime)o), isNullable, true);
                        return;
                    }
                    if (t == typeof(SerializerPumpForVolume)) {
                        Write7_PumpForVolume(n, ns, ((SerializerPumpForVolume)o), isNullable, true);
                        return;
                    }
                    if (t == typeof(Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.SerializerDose)) {
                        Write77_Dose(n, ns, ((Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.SerializerDose)o), isNullable, true);
                        return;
                    }
                    if (t == typeof(Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.SerializerAspirate)) {
                        Write77_Aspirate(n, ns, ((Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.SerializerAspirate)o), isNullable, true);
                        return;
                    }
                    if (t == typeof(Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.SerializerFill)) {
                        Write77_Fill(n, ns, ((Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.SerializerFill)o), isNullable, true);
                        return;
                    }
                    if (t == typeof(Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.SerializerEject)) {
                        Write77_Eject(n, ns, ((Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.SerializerEject)o), isNullable, true);
                        return;
                    }
                    if (t == typeof(Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.SerializerChangePort)) {
                        Write77_ChangePort(n, ns, ((Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.SerializerChangePort)o), isNullable, true);
                        return;
                    }
                    if (t == typeof(Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.SerializerEmpty)) {
                        Write77_Empty(n, ns, ((Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.SerializerEmpty)o), isNullable, true);
                        return;
                    }
                    if (t == typeof(Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.SerializerPrepare)) {
                        Write77_Prepare(n, ns, ((Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.SerializerPrepare)o), isNullable, true);
                        return;
                    }
                    if (t == typeof(Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.SerializerDoseInGradient)) {
                        Write77_DoseInGradient(n, ns, ((Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.SerializerDoseInGradient)o), isNullable, true);
                        return;
                    }
                    // The Alias-family steps are checked after the other step types. Because
                    // matching is by exact type, the order matters only for readability, not for
                    // which writer runs.
                    if (t == typeof(Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.AliasMove.SerializerAliasMove)) {
                        Write77_AliasMove(n, ns, ((Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.AliasMove.SerializerAliasMove)o), isNullable, true);
                        return;
                    }
                    if (t == typeof(Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.Injector.SerializerAliasInjectorSwitchPosition)) {
                        Write77_AliasInjectorSwitchPosition(n, ns, ((Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.Injector.SerializerAliasInjectorSwitchPosition)o), isNullable, true);
                        return;
                    }
                    if (t == typeof(Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.Syringe.SerializerAliasSyringeSwitchPosition)) {
                        Write77_AliasSyringeSwitchPosition(n, ns, ((Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.Syringe.SerializerAliasSyringeSwitchPosition)o), isNullable, true);
                        return;
                    }
                    if (t == typeof(Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.FullLoop.SerializerAliasFullLoopInjection)) {
                        Write77_AliasFullLoopInjection(n, ns, ((Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.FullLoop.SerializerAliasFullLoopInjection)o), isNullable, true);
                        return;
                    }
                    if (t == typeof(Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.PartialLoop.SerializerAliasPartialLoopInjection)) {
                        Write77_AliasPartialLoopInjection(n, ns, ((Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.PartialLoop.SerializerAliasPartialLoopInjection)o), isNullable, true);
                        return;
                    }
                    if (t == typeof(Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.PickupLoop.SerializerAliasPickupLoopInjection)) {
                        Write77_AliasPickupLoopInjection(n, ns, ((Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.PickupLoop.SerializerAliasPickupLoopInjection)o), isNullable, true);
                        return;
                    }
                    if (t == typeof(Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.Syringe.SerializerAliasFill)) {
                        Write77_AliasFill(n, ns, ((Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.Syringe.SerializerAliasFill)o), isNullable, true);
                        return;
                    }
                    if (t == typeof(Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.Wash.SerializerAliasWash)) {
                        Write77_AliasWash(n, ns, ((Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.Wash.SerializerAliasWash)o), isNullable, true);
                        return;
                    }
                    if (t == typeof(Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.Syringe.SerializerAliasEject)) {
                        Write77_AliasEject(n, ns, ((Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.Syringe.SerializerAliasEject)o), isNullable, true);
                        return;
                    }
                    if (t == typeof(Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.Syringe.SerializerAliasAspirate)) {
                        Write77_AliasAspirate(n, ns, ((Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.Syringe.SerializerAliasAspirate)o), isNullable, true);
                        return;
                    }
                    if (t == typeof(Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.Syringe.SerializerAliasDispense)) {
                        Write77_AliasDispense(n, ns, ((Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.Syringe.SerializerAliasDispense)o), isNullable, true);
                        return;
                    }
                }
                
                /// <summary>
                /// Writes an Injector step. Each step writer shown here starts with the ObjectID
                /// attribute and the Time and Parallel elements, then adds its own fields.
                /// </summary>
                private void Write77_Injector(string n, string ns, Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.Injector.SerializerInjector o, bool isNullable, bool needType) {
                    if ((object)o == null) {
                        if (isNullable) WriteNullTagLiteral(n, ns);
                        return;
                    }
                    // Reached with needType false only when a caller asks for this exact type
                    // directly. From the dispatcher needType is true, so this check is skipped
                    // there.
                    if (!needType && o.GetType() != typeof(Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.Injector.SerializerInjector)) throw CreateUnknownTypeException(o);
                    WriteStartElement(n, ns, o, false, null);
                    // Adds xsi:type="Injector" so a reader of a base-typed TimetableEntry element
                    // knows which class to build.
                    if (needType) WriteXsiType(@"Injector", @"");
                    // ObjectID is an attribute and is written before any child element. A null
                    // ObjectID leaves the attribute out.
                    WriteAttribute("ObjectID", @"", ((System.String)o.@ObjectID));
                    // Time is a double formatted by XmlConvert, so 2.5 becomes "2.5" whatever the
                    // current culture.
                    WriteElementStringRaw("Time", "", System.Xml.XmlConvert.ToString((System.Double)((System.Double)o.@Time)));
                    // XmlConvert writes booleans as lowercase "true" or "false".
                    WriteElementStringRaw("Parallel", "", System.Xml.XmlConvert.ToString((System.Boolean)((System.Boolean)o.@Parallel)));
                    WriteElementStringRaw("Index", "", System.Xml.XmlConvert.ToString((System.Int32)((System.Int32)o.@Index)));
                    // StartPosition is turned into text with its own ToString, not XmlConvert, and
                    // written raw without escaping, so the element text is exactly what that
                    // ToString returns.
                    WriteElementStringRaw("StartPosition", "", o.@StartPosition.ToString());
                    WriteEndElement(o);
                }
                
                /// <summary>
                /// Writes a Move step. After the shared fields come three integer positions and two
                /// values converted with ToString, in this order.
                /// </summary>
                private void Write77_Move(string n, string ns, Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Flamingo.Move.SerializerMove o, bool isNullable, bool needType) {
                    if ((object)o == null) {
                        if (isNullable) WriteNullTagLiteral(n, ns);
                        return;
                    }
                    if (!needType && o.GetType() != typeof(Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Flamingo.Move.SerializerMove)) throw CreateUnknownTypeException(o);
                    WriteStartElement(n, ns, o, false, null);
                    if (needType) WriteXsiType(@"Move", @"");
                    WriteAttribute("ObjectID", @"", ((System.String)o.@ObjectID));
                    WriteElementStringRaw("Time", "", System.Xml.XmlConvert.ToString((System.Double)((System.Double)o.@Time)));
                    WriteElementStringRaw("Parallel", "", System.Xml.XmlConvert.ToString((System.Boolean)((System.Boolean)o.@Parallel)));
                    // Vial, ExternalPosition and Depth are ints, so each is always present. A
                    // value of 0 is written as <Vial>0</Vial>, not left out.
                    WriteElementStringRaw("Vial", "", System.Xml.XmlConvert.ToString((System.Int32)((System.Int32)o.@Vial)));
                    WriteElementStringRaw("ExternalPosition", "", System.Xml.XmlConvert.ToString((System.Int32)((System.Int32)o.@ExternalPosition)));
                    WriteElementStringRaw("Depth", "", System.Xml.XmlConvert.ToString((System.Int32)((System.Int32)o.@Depth)));
                    // PositionType and LiftPosition are written with their own ToString, just like
                    // StartPosition in the Injector writer.
                    WriteElementStringRaw("PositionType", "", o.@PositionType.ToString());
                    WriteElementStringRaw("LiftPosition", "", o.@LiftPosition.ToString());
                    WriteEndElement(o);
                }
                
                /// <summary>
                /// Writes an AliasMove step. It mixes ToString-converted values, one optional
                /// string and three always-present integers.
                /// </summary>
                private void Write77_AliasMove(string n, string ns, Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.AliasMove.SerializerAliasMove o, bool isNullable, bool needType) {
                    if ((object)o == null) {
                        if (isNullable) WriteNullTagLiteral(n, ns);
                        return;
                    }
                    if (!needType && o.GetType() != typeof(Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.AliasMove.SerializerAliasMove)) throw CreateUnknownTypeException(o);
                    WriteStartElement(n, ns, o, false, null);
                    // The xsi:type name written here, AliasMove, is the one that separates this
                    // step from the plain Move step, since both use the TimetableEntry element
                    // name.
                    if (needType) WriteXsiType(@"AliasMove", @"");
                    WriteAttribute("ObjectID", @"", ((System.String)o.@ObjectID));
                    WriteElementStringRaw("Time", "", System.Xml.XmlConvert.ToString((System.Double)((System.Double)o.@Time)));
                    WriteElementStringRaw("Parallel", "", System.Xml.XmlConvert.ToString((System.Boolean)((System.Boolean)o.@Parallel)));
                    // PositionType and RackPosition use their own ToString and are written
                    // unescaped.
                    WriteElementStringRaw("PositionType", "", o.@PositionType.ToString());
                    WriteElementStringRaw("RackPosition", "", o.@RackPosition.ToString());
                    // Row is a string written as escaped text, and a null Row leaves the
                    // element out. Unlike the numeric fields, Row therefore can be missing from an
                    // AliasMove entry.
                    WriteElementString("Row", "", ((System.String)o.@Row));
                    // Column, NeedlePosition and Depth always appear, because they are ints with
                    // no Specified flag.
                    WriteElementStringRaw("Column", "", System.Xml.XmlConvert.ToString((System.Int32)((System.Int32)o.@Column)));
                    WriteElementStringRaw("NeedlePosition", "", System.Xml.XmlConvert.ToString((System.Int32)((System.Int32)o.@NeedlePosition)));
                    WriteElementStringRaw("Depth", "", System.Xml.XmlConvert.ToString((System.Int32)((System.Int32)o.@Depth)));
                    WriteEndElement(o);
                }
                
                /// <summary>
                /// Writes an AliasFullLoopInjection step: rinsing volume, three boolean options,
                /// syringe speed and needle height after the shared fields.
                /// </summary>
                private void Write77_AliasFullLoopInjection(string n, string ns, Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.FullLoop.SerializerAliasFullLoopInjection o, bool isNullable, bool needType) {
                    if ((object)o == null) {
                        if (isNullable) WriteNullTagLiteral(n, ns);
                        return;
                    }
                    if (!needType && o.GetType() != typeof(Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.FullLoop.SerializerAliasFullLoopInjection)) throw CreateUnknownTypeException(o);
                    WriteStartElement(n, ns, o, false, null);
                    if (needType) WriteXsiType(@"AliasFullLoopInjection", @"");
                    WriteAttribute("ObjectID", @"", ((System.String)o.@ObjectID));
                    WriteElementStringRaw("Time", "", System.Xml.XmlConvert.ToString((System.Double)((System.Double)o.@Time)));
                    WriteElementStringRaw("Parallel", "", System.Xml.XmlConvert.ToString((System.Boolean)((System.Boolean)o.@Parallel)));
                    // RinsingVolume goes through XmlConvert like the other ints, so 100 becomes
                    // <RinsingVolume>100</RinsingVolume>.
                    WriteElementStringRaw("RinsingVolume", "", System.Xml.XmlConvert.ToString((System.Int32)((System.Int32)o.@RinsingVolume)));
                    // XmlConvert.ToString for a bool already returns lowercase text, so ToLower
                    // leaves "true" or "false" as it is. The output has the same form as Parallel,
                    // which skips ToLower.
                    WriteElementStringRaw("AirSegment", "", System.Xml.XmlConvert.ToString(((System.Boolean)o.@AirSegment)).ToLower());
                    WriteElementStringRaw("HeadSpacePressure", "", System.Xml.XmlConvert.ToString(((System.Boolean)o.@HeadSpacePressure)).ToLower());
                    // SyringeSpeed sits between the boolean options, and this call order is the
                    // child order in the output.
                    WriteElementStringRaw("SyringeSpeed", "", System.Xml.XmlConvert.ToString((System.Int32)((System.Int32)o.@SyringeSpeed)));
                    WriteElementStringRaw("WashAfterInjection", "", System.Xml.XmlConvert.ToString(((System.Boolean)o.@WashAfterInjection)).ToLower());
                    // NeedleHeight is the last child before the element closes.
                    WriteElementStringRaw("NeedleHeight", "", System.Xml.XmlConvert.ToString((System.Int32)((System.Int32)o.@NeedleHeight)));
                    WriteEndElement(o);
                }
                
                /// <summary>
                /// Writes an AliasFill step: after the shared fields come SyringeSpeed and
                /// SyringePort, both always-present ints. The layout is the same as AliasEject, and
                /// only the xsi:type name tells the two apart.
                /// </summary>
                private void Write77_AliasFill(string n, string ns, Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.Syringe.SerializerAliasFill o, bool isNullable, bool needType) {
                    if ((object)o == null) {
                        if (isNullable) WriteNullTagLiteral(n, ns);
                        return;
                    }
                    if (!needType && o.GetType() != typeof(Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.Syringe.SerializerAliasFill)) throw CreateUnknownTypeException(o);
                    WriteStartElement(n, ns, o, false, null);
                    // The AliasFill xsi:type name is the only thing in the output that separates
                    // this step from an AliasEject with the same values.
                    if (needType) WriteXsiType(@"AliasFill", @"");
                    WriteAttribute("ObjectID", @"", ((System.String)o.@ObjectID));
                    WriteElementStringRaw("Time", "", System.Xml.XmlConvert.ToString((System.Double)((System.Double)o.@Time)));
                    WriteElementStringRaw("Parallel", "", System.Xml.XmlConvert.ToString((System.Boolean)((System.Boolean)o.@Parallel)));
                    // Speed is written before port. With SyringeSpeed 5 and SyringePort 2 the
                    // children are <SyringeSpeed>5</SyringeSpeed><SyringePort>2</SyringePort>.
                    WriteElementStringRaw("SyringeSpeed", "", System.Xml.XmlConvert.ToString((System.Int32)((System.Int32)o.@SyringeSpeed)));
                    WriteElementStringRaw("SyringePort", "", System.Xml.XmlConvert.ToString((System.Int32)((System.Int32)o.@SyringePort)));
                    WriteEndElement(o);
                }
                
                /// <summary>
                /// Writes an AliasWash step, which carries only the shared ObjectID, Time and
                /// Parallel fields, so its element differs from other steps only in its xsi:type.
                /// </summary>
                private void Write77_AliasWash(string n, string ns, Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.Wash.SerializerAliasWash o, bool isNullable, bool needType) {
                    if ((object)o == null) {
                        if (isNullable) WriteNullTagLiteral(n, ns);
                        return;
                    }
                    if (!needType && o.GetType() != typeof(Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.Wash.SerializerAliasWash)) throw CreateUnknownTypeException(o);
                    WriteStartElement(n, ns, o, false, null);
                    // With no fields of its own, the xsi:type name AliasWash is the only mark of
                    // the step kind in the output.
                    if (needType) WriteXsiType(@"AliasWash", @"");
                    WriteAttribute("ObjectID", @"", ((System.String)o.@ObjectID));
                    // Time and Parallel are the element's only children and are always written.
                    WriteElementStringRaw("Time", "", System.Xml.XmlConvert.ToString((System.Double)((System.Double)o.@Time)));
                    WriteElementStringRaw("Parallel", "", System.Xml.XmlConvert.ToString((System.Boolean)((System.Boolean)o.@Parallel)));
                    WriteEndElement(o);
                }
                
                /// <summary>
                /// Writes an AliasEject step with the same field layout as AliasFill; the xsi:type
                /// name AliasEject is what separates them.
                /// </summary>
                private void Write77_AliasEject(string n, string ns, Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.Syringe.SerializerAliasEject o, bool isNullable, bool needType) {
                    if ((object)o == null) {
                        if (isNullable) WriteNullTagLiteral(n, ns);
                        return;
                    }
                    if (!needType && o.GetType() != typeof(Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.Syringe.SerializerAliasEject)) throw CreateUnknownTypeException(o);
                    WriteStartElement(n, ns, o, false, null);
                    // A reader told xsi:type="AliasEject" builds this class even though the
                    // children match an AliasFill.
                    if (needType) WriteXsiType(@"AliasEject", @"");
                    WriteAttribute("ObjectID", @"", ((System.String)o.@ObjectID));
                    WriteElementStringRaw("Time", "", System.Xml.XmlConvert.ToString((System.Double)((System.Double)o.@Time)));
                    WriteElementStringRaw("Parallel", "", System.Xml.XmlConvert.ToString((System.Boolean)((System.Boolean)o.@Parallel)));
                    // SyringeSpeed then SyringePort, both ints, so each is present even when 0.
                    WriteElementStringRaw("SyringeSpeed", "", System.Xml.XmlConvert.ToString((System.Int32)((System.Int32)o.@SyringeSpeed)));
                    WriteElementStringRaw("SyringePort", "", System.Xml.XmlConvert.ToString((System.Int32)((System.Int32)o.@SyringePort)));
                    // Closes the step element, which also ends the object tracking begun when the
                    // element was started.
                    WriteEndElement(o);
                }
            }
        }
    }
}

#pragma warning restore 1591
