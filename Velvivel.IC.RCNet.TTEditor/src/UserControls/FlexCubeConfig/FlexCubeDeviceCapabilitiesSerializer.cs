/*
 * Converts the capabilities tree to XML and back: a root with device capability entries, unit
 * tables and event numbers, with one writer method and one reader method per level. Create returns
 * a serializer whose Serialize and Deserialize overrides call the root entries of the writer and
 * the reader. Capability and trace entries are polymorphic: the writer picks a method by runtime
 * type and marks the element with xsi:type, and the reader picks its method from that xsi:type.
 * The reader tests names by reference against strings atomized in InitIDs, so element names and
 * enum texts must agree between both sides.
 */
namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeConfig {
    
    
    
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// Entry point for reading and writing the capabilities file. Its XML root element is
    /// LCCapabilitiesBaseType in no namespace.
    /// </summary>
    public static class FlexCubeDeviceCapabilitiesSerializer {
        
        /// <summary>
        /// Returns a new serializer on every call. Nothing is cached here, so any reuse is up to
        /// the caller.
        /// </summary>
        public static System.Xml.Serialization.XmlSerializer Create() {
            // The concrete serializer is handed out as plain XmlSerializer, so callers use its
            // standard Serialize and Deserialize overloads. Those reach the root writer and reader
            // only through the overrides in LCCapabilitiesBaseTypeSerializer. A caller that wants
            // to see the nodes the reader passes over can attach handlers to the UnknownNode,
            // UnknownElement or UnknownAttribute events of the returned instance before
            // deserializing; without handlers those nodes are dropped silently. Each call builds a
            // new object, so handlers attached to one instance do not carry over to the next one
            // Create returns.
            return new FlexCubeDeviceCapabilitiesSerializer.Content.LCCapabilitiesBaseTypeSerializer();
        }

        /// <summary>
        /// Reader, writer and serializer classes for one root type. Element names, element order
        /// and enum texts must agree between the Write and Read methods, or files written here no
        /// longer load.
        /// </summary>
        private static class Content {
            
            /// <summary>
            /// Writes the capabilities tree. Each method takes the element name, its namespace
            /// (always empty here), the object, whether null becomes xsi:nil, and whether xsi:type
            /// must be written.
            /// </summary>
            public class XmlSerializationWriterLCCapabilitiesBaseType : System.Xml.Serialization.XmlSerializationWriter {

                /// <summary>
                /// Root entry. The XML declaration is written first. A null object becomes an empty
                /// root carrying xsi:nil="true", which the reader turns back into null.
                /// </summary>
                public void Write23_LCCapabilitiesBaseType(object o) {
                    this.WriteStartDocument();
                    if ((o == null)) {
                        this.WriteNullTagLiteral("LCCapabilitiesBaseType", "");
                        return;
                    }
                    // TopLevelElement resets the base writer's record of objects currently open.
                    // WriteStartElement adds each object to that record and WriteEndElement(o)
                    // removes it again, which is how an object that reaches itself a second time
                    // is caught instead of recursing without end. The cast in the next call throws
                    // InvalidCastException when o is not the root class, and by then the
                    // declaration has already gone out. Write22 receives isNullable true here, but
                    // o is known to be non-null at this point.
                    this.TopLevelElement();
                    // needType false means the root carries no xsi:type.
                    this.Write22_LCCapabilitiesBaseType("LCCapabilitiesBaseType", "", ((SerializerLCCapabilitiesBaseType)(o)), true, false);
                }

                /// <summary>
                /// Writes the root. Attributes come first, because XML requires them before any
                /// child; then DeviceCapability entries, DeviceUnits and EMFEvents, in that order.
                /// </summary>
                private void Write22_LCCapabilitiesBaseType(string n, string ns, SerializerLCCapabilitiesBaseType o, bool isNullable, bool needType) {
                    // Every writer here opens with this null test: isNullable true writes an
                    // element carrying xsi:nil, and false writes nothing at all. Every nested call
                    // passes false, so a null child member leaves no trace in the file, and on
                    // reading the member keeps whatever its constructor sets. The only call with
                    // true comes from the root entry, which has already dealt with null itself.
                    if ((o == null)) {
                        if ((isNullable == true)) {
                            this.WriteNullTagLiteral(n, ns);
                        }
                        return;
                    }
                    // With needType false the runtime type must equal the type named in this test
                    // exactly; an instance of a further subclass throws here instead of being
                    // written with its extra members dropped. The test runs before
                    // WriteStartElement, so a rejected object leaves no open element behind.
                    // Callers that have already dispatched on runtime type pass needType true and
                    // skip the test.
                    if (((needType == false) 
                                && (o.GetType() != typeof(LCCapabilitiesBaseType)))) {
                        throw this.CreateUnknownTypeException(o);
                    }
                    // The trailing false and null ask for no namespace prefix and no extra xmlns
                    // declarations, so the element is written under its bare name in the empty
                    // namespace. That is exactly what the reader's tests against id2_Item require;
                    // an element written under a namespace would not match any of them.
                    this.WriteStartElement(n, ns, o, false, null);
                    if ((needType == true)) {
                        // xsi:type is written only when a caller dispatching on runtime type asks
                        // for it.
                        this.WriteXsiType("LCCapabilitiesBaseType", "");
                    }
                    // A null xsdName or schemaVersion writes no attribute at all.
                    this.WriteAttribute("xsdName", "", o.@xsdName);
                    this.WriteAttribute("schemaVersion", "", o.@schemaVersion);
                    // schemaSI is written only when its Specified flag is set. A value with the
                    // flag clear is dropped, even if it is non-zero.
                    if ((o.@schemaSISpecified == true)) {
                        // The cast to int and XmlConvert give culture-independent digits: schemaSI
                        // 12 becomes schemaSI="12" and -3 becomes schemaSI="-3", text that
                        // XmlConvert.ToInt32 in the reader parses back to the same value. No
                        // thousands separator or culture-specific minus sign can appear, whatever
                        // the current culture of the thread.
                        this.WriteAttribute("schemaSI", "", System.Xml.XmlConvert.ToString(((int)(o.@schemaSI))));
                    }
                    // A null list and an empty list both write nothing, and both read back as an
                    // empty list.
                    System.Collections.Generic.List<Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerDeviceCapabilityBaseType> a8 = o.@DeviceCapability;
                    if ((a8 != null)) {
                        // Entries are written in list order and the reader appends them in file
                        // order, so order survives a round trip. A null entry is passed to Write9,
                        // whose null test with isNullable false writes nothing, so a list of three
                        // with a null in the middle reads back as a list of two. An entry whose
                        // class Write9 does not handle throws and stops the write after the
                        // earlier entries.
                        for (int ia8 = 0; (ia8 < a8.Count); ia8 = (ia8 + 1)) {
                            // needType false lets Write9 dispatch on the runtime type and add
                            // xsi:type for the derived capability types.
                            this.Write9_DeviceCapabilityBaseType("DeviceCapability", "", ((Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerDeviceCapabilityBaseType)(a8[ia8])), false, false);
                        }
                    }
                    // With isNullable false, a null DeviceUnits is simply omitted.
                    this.Write20_DeviceUnitsType("DeviceUnits", "", o.@DeviceUnits, false, false);
                    // EMFEvents come after DeviceUnits in written files. The reader accepts the
                    // root's three kinds of child in any order, so reordering these writes would
                    // still load, but it would change the files produced.
                    System.Collections.Generic.List<int> a9 = o.@EMFEvents;
                    if ((a9 != null)) {
                        for (int ia9 = 0; (ia9 < a9.Count); ia9 = (ia9 + 1)) {
                            // Each int becomes its own EMFEvents element. The raw form skips
                            // escaping because XmlConvert's digits need none. Events 3 and 7 give
                            // <EMFEvents>3</EMFEvents><EMFEvents>7</EMFEvents>.
                            this.WriteElementStringRaw("EMFEvents", "", System.Xml.XmlConvert.ToString(((int)(a9[ia9]))));
                        }
                    }
                    // Closes the element opened above. In every method, WriteEndElement must pair
                    // with WriteStartElement.
                    this.WriteEndElement(o);
                }

                /// <summary>
                /// Writes DeviceUnits: DefaultUnits first, then each ModuleUnits entry.
                /// </summary>
                private void Write20_DeviceUnitsType(string n, string ns, Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerDeviceUnitsType o, bool isNullable, bool needType) {
                    if ((o == null)) {
                        if ((isNullable == true)) {
                            this.WriteNullTagLiteral(n, ns);
                        }
                        return;
                    }
                    if (((needType == false) 
                                && (o.GetType() != typeof(Velvivel.IC.RCNet.TTEditor.UserControls.Method.DeviceUnitsType)))) {
                        throw this.CreateUnknownTypeException(o);
                    }
                    this.WriteStartElement(n, ns, o, false, null);
                    if ((needType == true)) {
                        this.WriteXsiType("DeviceUnitsType", "");
                    }
                    // DefaultUnits is written before any ModuleUnits entry and with isNullable
                    // false. A null DefaultUnits leaves its element out, and the reader then
                    // leaves that member as the constructor set it. Write18 checks the exact type,
                    // so only the UnitDictionary type itself can be written here.
                    this.Write18_UnitDictionaryType("DefaultUnits", "", o.@DefaultUnits, false, false);
                    // ModuleUnits entries follow as repeated siblings named ModuleUnits, with no
                    // wrapping list element. Read20 appends each one to its list as it meets it,
                    // so two entries here become two ModuleUnits elements and two list items again
                    // on reload.
                    System.Collections.Generic.List<Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerDeviceUnitsTypeModuleUnits> a2 = o.@ModuleUnits;
                    if ((a2 != null)) {
                        // Each entry must be exactly the ModuleUnits type, since Write19 is called
                        // with needType false. A subclass instance throws there and stops the
                        // write partway through DeviceUnits, after DefaultUnits and the earlier
                        // entries are already in the output.
                        for (int ia2 = 0; (ia2 < a2.Count); ia2 = (ia2 + 1)) {
                            this.Write19_DeviceUnitsTypeModuleUnits("ModuleUnits", "", ((Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerDeviceUnitsTypeModuleUnits)(a2[ia2])), false, false);
                        }
                    }
                    this.WriteEndElement(o);
                }

                /// <summary>
                /// Writes one ModuleUnits entry: its UnitDefinition elements, then ModuleType.
                /// </summary>
                private void Write19_DeviceUnitsTypeModuleUnits(string n, string ns, Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerDeviceUnitsTypeModuleUnits o, bool isNullable, bool needType) {
                    if ((o == null)) {
                        if ((isNullable == true)) {
                            this.WriteNullTagLiteral(n, ns);
                        }
                        return;
                    }
                    if (((needType == false) 
                                && (o.GetType() != typeof(Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerDeviceUnitsTypeModuleUnits)))) {
                        throw this.CreateUnknownTypeException(o);
                    }
                    this.WriteStartElement(n, ns, o, false, null);
                    if ((needType == true)) {
                        this.WriteXsiType(null, "");
                    }
                    // UnitDefinition entries are written before ModuleType, the same layout
                    // Write18 uses for DefaultUnits, so the reader can use one layout for both.
                    // Each entry goes through Write17 with needType false and so must be exactly
                    // the UnitDefinition type.
                    System.Collections.Generic.List<Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerUnitDefinitionType> a6 = o.@UnitDefinition;
                    if ((a6 != null)) {
                        // A null definition in the list is skipped without any element, so the
                        // reread list is shorter by one for each null entry it held.
                        for (int ia6 = 0; (ia6 < a6.Count); ia6 = (ia6 + 1)) {
                            this.Write17_UnitDefinitionType("UnitDefinition", "", ((Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerUnitDefinitionType)(a6[ia6])), false, false);
                        }
                    }
                    // A null string writes no element, so ModuleType is simply absent from the
                    // file.
                    this.WriteElementString("ModuleType", "", o.@ModuleType);
                    this.WriteEndElement(o);
                }

                /// <summary>
                /// Writes a UnitDefinition: Type, PropertyName, BaseUnit, then each ConversionUnits
                /// entry.
                /// </summary>
                private void Write17_UnitDefinitionType(string n, string ns, Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerUnitDefinitionType o, bool isNullable, bool needType) {
                    if ((o == null)) {
                        if ((isNullable == true)) {
                            this.WriteNullTagLiteral(n, ns);
                        }
                        return;
                    }
                    if (((needType == false) 
                                && (o.GetType() != typeof(Velvivel.IC.RCNet.TTEditor.UserControls.Method.UnitDefinitionType)))) {
                        throw this.CreateUnknownTypeException(o);
                    }
                    this.WriteStartElement(n, ns, o, false, null);
                    if ((needType == true)) {
                        this.WriteXsiType("UnitDefinitionType", "");
                    }
                    // Type and PropertyName go through WriteElementString, which escapes markup
                    // characters: a value a<b&c is written as a&lt;b&amp;c, and ReadElementString
                    // in the reader returns a<b&c again. A null value leaves its element out, and
                    // the reader then keeps the constructed value.
                    this.WriteElementString("Type", "", o.@Type);
                    this.WriteElementString("PropertyName", "", o.@PropertyName);
                    // BaseUnit and each ConversionUnits entry share one writer; only the element
                    // name differs.
                    this.Write16_UnitDescriptionType("BaseUnit", "", o.@BaseUnit, false, false);
                    // ConversionUnits follow BaseUnit as repeated siblings in list order. BaseUnit
                    // uses isNullable false, so a null BaseUnit leaves no element, and the
                    // conversion entries then stand first inside UnitDefinition; the reader still
                    // tells them apart by element name alone.
                    System.Collections.Generic.List<Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerUnitDescriptionType> a7 = o.@ConversionUnits;
                    if ((a7 != null)) {
                        // Conversion entries use the same writer as BaseUnit, so each must be
                        // exactly the UnitDescription type, and each one's Unit must have a text
                        // in Write3_UnitEnum, or the write stops inside this definition.
                        for (int ia7 = 0; (ia7 < a7.Count); ia7 = (ia7 + 1)) {
                            this.Write16_UnitDescriptionType("ConversionUnits", "", ((Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerUnitDescriptionType)(a7[ia7])), false, false);
                        }
                    }
                    this.WriteEndElement(o);
                }

                /// <summary>
                /// Writes a UnitDescription. Unit is a value type and is always written. The three
                /// format strings are omitted when null and escaped otherwise.
                /// </summary>
                private void Write16_UnitDescriptionType(string n, string ns, Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerUnitDescriptionType o, bool isNullable, bool needType) {
                    if ((o == null)) {
                        if ((isNullable == true)) {
                            this.WriteNullTagLiteral(n, ns);
                        }
                        return;
                    }
                    if (((needType == false) 
                                && (o.GetType() != typeof(Velvivel.IC.RCNet.TTEditor.UserControls.Method.UnitDescriptionType)))) {
                        throw this.CreateUnknownTypeException(o);
                    }
                    this.WriteStartElement(n, ns, o, false, null);
                    if ((needType == true)) {
                        this.WriteXsiType("UnitDescriptionType", "");
                    }
                    // Unit becomes its name text: UnitEnum.Pressure_bar gives "Pressure_bar".
                    this.WriteElementString("Unit", "", this.Write3_UnitEnum(o.@Unit));
                    // The three format strings are written in the order FormatString, MaskString,
                    // FirmwareFormatString. Each is optional on its own, so any subset may appear,
                    // and the reader fills only those it finds and leaves the rest as constructed.
                    this.WriteElementString("FormatString", "", o.@FormatString);
                    this.WriteElementString("MaskString", "", o.@MaskString);
                    this.WriteElementString("FirmwareFormatString", "", o.@FirmwareFormatString);
                    this.WriteEndElement(o);
                }

                /// <summary>
                /// Maps each UnitEnum member to its name text. A member added to UnitEnum needs a
                /// case here and one in Read3_UnitEnum, otherwise writing that value throws.
                /// </summary>
                private string Write3_UnitEnum(Velvivel.IC.RCNet.TTEditor.UnitEnum v) {
                    // Each case returns a string literal, not the result of ToString. Renaming a
                    // member with a refactoring tool updates the case label but not the literal,
                    // so written files keep the old text, and the reader's matching literal has to
                    // keep it too if old and new files are to load alike.
                    switch (v) {
                        case Velvivel.IC.RCNet.TTEditor.UnitEnum.Undefined:
                            return "Undefined";
                        case Velvivel.IC.RCNet.TTEditor.UnitEnum.NoUnit:
                            return "NoUnit";
                        case Velvivel.IC.RCNet.TTEditor.UnitEnum.Time_h:
                            return "Time_h";
                        case Velvivel.IC.RCNet.TTEditor.UnitEnum.Time_m:
                            return "Time_m";
                        case Velvivel.IC.RCNet.TTEditor.UnitEnum.Time_s:
                            return "Time_s";
                        case Velvivel.IC.RCNet.TTEditor.UnitEnum.Time_ms:
                            return "Time_ms";
                        case Velvivel.IC.RCNet.TTEditor.UnitEnum.Time_mus:
                            return "Time_mus";
                        case Velvivel.IC.RCNet.TTEditor.UnitEnum.Pressure_mbar:
                            return "Pressure_mbar";
                        case Velvivel.IC.RCNet.TTEditor.UnitEnum.Pressure_bar:
                            return "Pressure_bar";
                        case Velvivel.IC.RCNet.TTEditor.UnitEnum.Pressure_psi:
                            return "Pressure_psi";
                        case Velvivel.IC.RCNet.TTEditor.UnitEnum.Volume_l:
                            return "Volume_l";
                        case Velvivel.IC.RCNet.TTEditor.UnitEnum.Volume_ml:
                            return "Volume_ml";
                        case Velvivel.IC.RCNet.TTEditor.UnitEnum.Volume_mul:
                            return "Volume_mul";
                        case Velvivel.IC.RCNet.TTEditor.UnitEnum.Flow_ml_min:
                            return "Flow_ml_min";
                        case Velvivel.IC.RCNet.TTEditor.UnitEnum.Flow_mul_min:
                            return "Flow_mul_min";
                        case Velvivel.IC.RCNet.TTEditor.UnitEnum.FlowRamp_ml_min2:
                            return "FlowRamp_ml_min2";
                        case Velvivel.IC.RCNet.TTEditor.UnitEnum.Percent:
                            return "Percent";
                        case Velvivel.IC.RCNet.TTEditor.UnitEnum.Compress_1_bar:
                            return "Compress_1_bar";
                        case Velvivel.IC.RCNet.TTEditor.UnitEnum.Temperature_C:
                            return "Temperature_C";
                        case Velvivel.IC.RCNet.TTEditor.UnitEnum.Wavelength_nm:
                            return "Wavelength_nm";
                        case Velvivel.IC.RCNet.TTEditor.UnitEnum.Absorbance_mAU:
                            return "Absorbance_mAU";
                        case Velvivel.IC.RCNet.TTEditor.UnitEnum.Absorbance_AU:
                            return "Absorbance_AU";
                        case Velvivel.IC.RCNet.TTEditor.UnitEnum.Luminescence_LU:
                            return "Luminescence_LU";
                        case Velvivel.IC.RCNet.TTEditor.UnitEnum.RefractiveIndex_nRIU:
                            return "RefractiveIndex_nRIU";
                        case Velvivel.IC.RCNet.TTEditor.UnitEnum.Counts:
                            return "Counts";
                        case Velvivel.IC.RCNet.TTEditor.UnitEnum.Length_cm:
                            return "Length_cm";
                        case Velvivel.IC.RCNet.TTEditor.UnitEnum.Length_mm:
                            return "Length_mm";
                        case Velvivel.IC.RCNet.TTEditor.UnitEnum.Length_mum:
                            return "Length_mum";
                        case Velvivel.IC.RCNet.TTEditor.UnitEnum.Pressure_kPa:
                            return "Pressure_kPa";
                        case Velvivel.IC.RCNet.TTEditor.UnitEnum.Voltage_V:
                            return "Voltage_V";
                        case Velvivel.IC.RCNet.TTEditor.UnitEnum.Voltage_mV:
                            return "Voltage_mV";
                        case Velvivel.IC.RCNet.TTEditor.UnitEnum.Current_A:
                            return "Current_A";
                        case Velvivel.IC.RCNet.TTEditor.UnitEnum.Current_mA:
                            return "Current_mA";
                        case Velvivel.IC.RCNet.TTEditor.UnitEnum.Current_muA:
                            return "Current_muA";
                        case Velvivel.IC.RCNet.TTEditor.UnitEnum.Voltage_KV:
                            return "Voltage_KV";
                        case Velvivel.IC.RCNet.TTEditor.UnitEnum.Power_W:
                            return "Power_W";
                        case Velvivel.IC.RCNet.TTEditor.UnitEnum.Power_mW:
                            return "Power_mW";
                        case Velvivel.IC.RCNet.TTEditor.UnitEnum.Pressure_MPa:
                            return "Pressure_MPa";
                        case Velvivel.IC.RCNet.TTEditor.UnitEnum.Viscosity_cP:
                            return "Viscosity_cP";
                        case Velvivel.IC.RCNet.TTEditor.UnitEnum.Molarity_mM:
                            return "Molarity_mM";
                        case Velvivel.IC.RCNet.TTEditor.UnitEnum.Volume_nl:
                            return "Volume_nl";
                        case Velvivel.IC.RCNet.TTEditor.UnitEnum.Flow_nl_min:
                            return "Flow_nl_min";
                        case Velvivel.IC.RCNet.TTEditor.UnitEnum.Angstrom:
                            return "Angstrom";
                        case Velvivel.IC.RCNet.TTEditor.UnitEnum.Compress_1_GPa:
                            return "Compress_1_GPa";
                        case Velvivel.IC.RCNet.TTEditor.UnitEnum.Absorbance_mAU_cm:
                            return "Absorbance_mAU_cm";
                        case Velvivel.IC.RCNet.TTEditor.UnitEnum.Frequency_Hz:
                            // Frequency_Hz is the last of 46 cases, one per listed member.
                            // Read3_UnitEnum matches the same 46 texts, so comparing the case
                            // counts of the two switches is a quick check that they still agree.
                            return "Frequency_Hz";
                    }
                    // A value outside the listed members, such as an integer cast to UnitEnum,
                    // throws. The number is formatted with the invariant culture for the message.
                    // Elements written before this point are already in the output when it throws.
                    throw this.CreateInvalidEnumValueException(((long)(v)).ToString(System.Globalization.CultureInfo.InvariantCulture), "Agilent.DriverBase.DriverBaseBO.Serializer.UnitEnum");
                }

                /// <summary>
                /// Writes DefaultUnits with the same members as a ModuleUnits entry, under its own
                /// type name.
                /// </summary>
                private void Write18_UnitDictionaryType(string n, string ns, Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerUnitDictionaryType o, bool isNullable, bool needType) {
                    if ((o == null)) {
                        if ((isNullable == true)) {
                            this.WriteNullTagLiteral(n, ns);
                        }
                        return;
                    }
                    if (((needType == false) 
                                && (o.GetType() != typeof(Velvivel.IC.RCNet.TTEditor.UserControls.Method.UnitDictionaryType)))) {
                        throw this.CreateUnknownTypeException(o);
                    }
                    this.WriteStartElement(n, ns, o, false, null);
                    if ((needType == true)) {
                        this.WriteXsiType("UnitDictionaryType", "");
                    }
                    // UnitDefinition entries come first, each through Write17, then ModuleType,
                    // the same order Write19 uses. An empty list and a null ModuleType together
                    // give an empty DefaultUnits element, which the reader turns into an object
                    // with an empty UnitDefinition list.
                    System.Collections.Generic.List<Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerUnitDefinitionType> a21 = o.@UnitDefinition;
                    if ((a21 != null)) {
                        for (int ia21 = 0; (ia21 < a21.Count); ia21 = (ia21 + 1)) {
                            this.Write17_UnitDefinitionType("UnitDefinition", "", ((Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerUnitDefinitionType)(a21[ia21])), false, false);
                        }
                    }
                    this.WriteElementString("ModuleType", "", o.@ModuleType);
                    this.WriteEndElement(o);
                }

                /// <summary>
                /// Writes a DeviceCapability. With needType false the runtime type chooses the
                /// writer: the base type is written here, and the LC and FlexCube types go to their
                /// own writers with needType true so that xsi:type names them. Any other runtime
                /// type throws.
                /// </summary>
                private void Write9_DeviceCapabilityBaseType(string n, string ns, Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerDeviceCapabilityBaseType o, bool isNullable, bool needType) {
                    if ((o == null)) {
                        if ((isNullable == true)) {
                            this.WriteNullTagLiteral(n, ns);
                        }
                        return;
                    }
                    if ((needType == false)) {
                        System.Type t = o.GetType();
                        // An exact base-type match falls through to the member writing below. The
                        // empty block only keeps that case out of the derived-type tests, so code
                        // added to it would run before the element is opened.
                        if ((t == typeof(Velvivel.IC.RCNet.TTEditor.UserControls.Method.DeviceCapabilityBaseType))) {
                        }
                        else {
                            if ((t == typeof(SerializerLCDeviceCapabilityBaseType))) {
                                // needType true puts xsi:type="LCDeviceCapabilityBaseType" on the
                                // element. Without it the reader would read the element as the
                                // base type and report the LC members as unknown.
                                this.Write12_LCDeviceCapabilityBaseType(n, ns, ((SerializerLCDeviceCapabilityBaseType)(o)), isNullable, true);
                                return;
                            }
                            // Both tests compare the runtime type for equality rather than with
                            // is. A class derived further from the LC or FlexCube type therefore
                            // matches neither test and throws below instead of being written as
                            // its parent.
                            if ((t == typeof(Velvivel.IC.RCNet.TTEditor.UserControls.Method.FlexCubeDeviceCapabilityType))) {
                                this.Write15_FlexCubeDeviceCapabilityType(n, ns, ((Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerFlexCubeDeviceCapabilityType)(o)), isNullable, true);
                                return;
                            }
                            // The throw comes before WriteStartElement, so an unsupported entry
                            // fails without a half-open element of its own. Siblings written
                            // before it, and everything written before the DeviceCapability list,
                            // are already in the output when the exception leaves the writer.
                            throw this.CreateUnknownTypeException(o);
                        }
                    }
                    // Base members are written in schema order; the derived writers repeat the
                    // same order before their own members.
                    this.WriteStartElement(n, ns, o, false, null);
                    if ((needType == true)) {
                        this.WriteXsiType("DeviceCapabilityBaseType", "");
                    }
                    // ModuleType drops out when null, and on reading an absent ModuleType keeps
                    // its constructed value. Whether that value is null depends on the
                    // constructor, so a null ModuleType is not certain to come back as null after
                    // a save and reload.
                    this.WriteElementString("ModuleType", "", o.@ModuleType);
                    // XMLResources is passed with isNullable false and needType false: it is
                    // written only when present, and Write2 requires exactly the XMLResources
                    // type, throwing for any subclass.
                    this.Write2_XMLResourcesType("XMLResources", "", o.@XMLResources, false, false);
                    System.Collections.Generic.List<Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerSignalProperties> a12 = o.@ChromTraces;
                    if ((a12 != null)) {
                        // Each trace goes through Write6 with needType false, which chooses
                        // between the plain and spectrum writers by runtime type. One list may
                        // therefore mix both kinds, and each entry keeps its kind on reload
                        // through the xsi:type the spectrum writer adds.
                        for (int ia12 = 0; (ia12 < a12.Count); ia12 = (ia12 + 1)) {
                            // Each trace goes through the trace writer, which adds xsi:type for a
                            // SpectrumProperties entry.
                            this.Write6_SignalProperties("ChromTraces", "", ((Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerSignalProperties)(a12[ia12])), false, false);
                        }
                    }
                    System.Collections.Generic.List<Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerSignalProperties> a13 = o.@AuxTraces;
                    // AuxTraces and MonitorTraces use the same trace writer with only the element
                    // name changed. The reader tells the three trace lists apart solely by that
                    // name, so a renamed element here would land in a different list, or in none,
                    // when read back.
                    if ((a13 != null)) {
                        for (int ia13 = 0; (ia13 < a13.Count); ia13 = (ia13 + 1)) {
                            this.Write6_SignalProperties("AuxTraces", "", ((Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerSignalProperties)(a13[ia13])), false, false);
                        }
                    }
                    System.Collections.Generic.List<Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerSignalProperties> a14 = o.@MonitorTraces;
                    if ((a14 != null)) {
                        for (int ia14 = 0; (ia14 < a14.Count); ia14 = (ia14 + 1)) {
                            this.Write6_SignalProperties("MonitorTraces", "", ((Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerSignalProperties)(a14[ia14])), false, false);
                        }
                    }
                    // ExpectedTraces go to Write8, which has no runtime-type dispatch; an entry of
                    // any class derived from the expected type throws there instead of being
                    // written.
                    System.Collections.Generic.List<Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerExpectedTracesProperties> a15 = o.@ExpectedTraces;
                    if ((a15 != null)) {
                        for (int ia15 = 0; (ia15 < a15.Count); ia15 = (ia15 + 1)) {
                            this.Write8_ExpectedTracesProperties("ExpectedTraces", "", ((Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerExpectedTracesProperties)(a15[ia15])), false, false);
                        }
                    }
                    this.WriteElementString("ModuleShortName", "", o.@ModuleShortName);
                    // Always written, 0 included, because an int has no absent state here.
                    this.WriteElementStringRaw("MaxTimeTableEntries", "", System.Xml.XmlConvert.ToString(((int)(o.@MaxTimeTableEntries))));
                    this.WriteEndElement(o);
                }

                /// <summary>
                /// Writes one ExpectedTraces entry. TraceRampType, YAxisUnit and YAxisMultiplier
                /// are value types and are always written; the four strings drop out when null.
                /// </summary>
                private void Write8_ExpectedTracesProperties(string n, string ns, Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerExpectedTracesProperties o, bool isNullable, bool needType) {
                    if ((o == null)) {
                        if ((isNullable == true)) {
                            this.WriteNullTagLiteral(n, ns);
                        }
                        return;
                    }
                    if (((needType == false) 
                                && (o.GetType() != typeof(Velvivel.IC.RCNet.TTEditor.UserControls.Method.ExpectedTracesProperties)))) {
                        throw this.CreateUnknownTypeException(o);
                    }
                    this.WriteStartElement(n, ns, o, false, null);
                    if ((needType == true)) {
                        this.WriteXsiType("ExpectedTracesProperties", "");
                    }
                    // The first three strings are free text: nothing here checks that TTEntryType,
                    // TTEntryProperty or MethodProperty_Home name anything that exists, and each
                    // is left out when null.
                    this.WriteElementString("TTEntryType", "", o.@TTEntryType);
                    this.WriteElementString("TTEntryProperty", "", o.@TTEntryProperty);
                    this.WriteElementString("MethodProperty_Home", "", o.@MethodProperty_Home);
                    // A TraceRampType without a text mapping throws here, partway through the
                    // document.
                    this.WriteElementString("TraceRampType", "", this.Write7_Item(o.@TraceRampType));
                    // TraceName sits between TraceRampType and YAxisUnit. The reader accepts the
                    // seven children in any order, so this order is fixed only for the files this
                    // writer produces.
                    this.WriteElementString("TraceName", "", o.@TraceName);
                    // YAxisUnit has no Specified flag and is always written. Its value goes
                    // through the same unit map as UnitDescription, so a value outside UnitEnum's
                    // members throws partway through the entry, after the earlier children are
                    // already written.
                    this.WriteElementString("YAxisUnit", "", this.Write3_UnitEnum(o.@YAxisUnit));
                    // XmlConvert writes doubles in the invariant culture with round-trip
                    // precision: 1000 gives "1000", 0.001 gives "0.001", and positive infinity
                    // gives "INF".
                    this.WriteElementStringRaw("YAxisMultiplier", "", System.Xml.XmlConvert.ToString(((double)(o.@YAxisMultiplier))));
                    this.WriteEndElement(o);
                }

                /// <summary>
                /// Only RampUp and StepUp have texts; any other numeric value throws.
                /// </summary>
                private string Write7_Item(Velvivel.IC.RCNet.TTEditor.SerializerExpectedTracesPropertiesTraceRampType v) {
                    // Plain comparisons instead of a switch. A value outside the two members, for
                    // instance 5 cast to the enum type, passes neither test and reaches the throw,
                    // whose message then shows 5.
                    if ((v == Velvivel.IC.RCNet.TTEditor.SerializerExpectedTracesPropertiesTraceRampType.RampUp)) {
                        return "RampUp";
                    }
                    if ((v == Velvivel.IC.RCNet.TTEditor.SerializerExpectedTracesPropertiesTraceRampType.StepUp)) {
                        return "StepUp";
                    }
                    throw this.CreateInvalidEnumValueException(((long)(v)).ToString(System.Globalization.CultureInfo.InvariantCulture), "Serializer.ExpectedTracesPropertiesTraceRampType");
                }

                /// <summary>
                /// Writes one trace entry. A runtime type of SpectrumProperties goes to its own
                /// writer, which adds xsi:type. Any other derived runtime type throws.
                /// </summary>
                private void Write6_SignalProperties(string n, string ns, Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerSignalProperties o, bool isNullable, bool needType) {
                    if ((o == null)) {
                        if ((isNullable == true)) {
                            this.WriteNullTagLiteral(n, ns);
                        }
                        return;
                    }
                    if ((needType == false)) {
                        System.Type t = o.GetType();
                        // The exact base type falls through to the writing code below; every other
                        // type is either handed to Write5 or rejected before any element is
                        // opened.
                        if ((t == typeof(Velvivel.IC.RCNet.TTEditor.UserControls.Method.SignalProperties))) {
                        }
                        else {
                            if ((t == typeof(Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerSpectrumProperties))) {
                                this.Write5_SpectrumProperties(n, ns, ((Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerSpectrumProperties)(o)), isNullable, true);
                                return;
                            }
                            throw this.CreateUnknownTypeException(o);
                        }
                    }
                    this.WriteStartElement(n, ns, o, false, null);
                    if ((needType == true)) {
                        this.WriteXsiType("SignalProperties", "");
                    }
                    // RawdataChannel, the two names, YAxisUnit and YAxisMultiplier are always
                    // written. The optional members that follow are each gated by their Specified
                    // flag.
                    this.WriteElementStringRaw("RawdataChannel", "", System.Xml.XmlConvert.ToString(((int)(o.@RawdataChannel))));
                    // The flag alone decides. TraceType 0 with its flag set gives
                    // <TraceType>0</TraceType>, while a non-zero TraceType with the flag clear
                    // writes nothing, and the reader then leaves the flag clear and the value as
                    // constructed. TraceType is written as a plain integer, not as an enum text.
                    if ((o.@TraceTypeSpecified == true)) {
                        this.WriteElementStringRaw("TraceType", "", System.Xml.XmlConvert.ToString(((int)(o.@TraceType))));
                    }
                    // DetectorName and TraceName are escaped strings left out when null.
                    // RawdataChannel above and the two Y-axis members below have no absent state
                    // and appear in every trace.
                    this.WriteElementString("DetectorName", "", o.@DetectorName);
                    this.WriteElementString("TraceName", "", o.@TraceName);
                    this.WriteElementString("YAxisUnit", "", this.Write3_UnitEnum(o.@YAxisUnit));
                    this.WriteElementStringRaw("YAxisMultiplier", "", System.Xml.XmlConvert.ToString(((double)(o.@YAxisMultiplier))));
                    if ((o.@CollectTraceSpecified == true)) {
                        // XmlConvert writes booleans as lowercase "true" or "false".
                        this.WriteElementStringRaw("CollectTrace", "", System.Xml.XmlConvert.ToString(o.@CollectTrace));
                    }
                    if ((o.@SampleIntervalSpecified == true)) {
                        // SampleInterval is written with the same round-trip double text, and only
                        // when its flag is set. A value of 0.1 written here reads back as the
                        // identical double, not a nearby one.
                        this.WriteElementStringRaw("SampleInterval", "", System.Xml.XmlConvert.ToString(((double)(o.@SampleInterval))));
                    }
                    if ((o.@SignalIndexSpecified == true)) {
                        // SignalIndex is written only when its flag is set, and the reader sets
                        // the flag again whenever it meets the element. Flag and presence
                        // therefore stay linked across a save and reload: set and written, or
                        // clear and absent.
                        this.WriteElementStringRaw("SignalIndex", "", System.Xml.XmlConvert.ToString(((int)(o.@SignalIndex))));
                    }
                    this.WriteEndElement(o);
                }

                /// <summary>
                /// Writes SpectrumProperties: the nine trace members in the same order, then the X
                /// axis, the optional X2 axis and the optional spectrum type.
                /// </summary>
                private void Write5_SpectrumProperties(string n, string ns, Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerSpectrumProperties o, bool isNullable, bool needType) {
                    if ((o == null)) {
                        if ((isNullable == true)) {
                            this.WriteNullTagLiteral(n, ns);
                        }
                        return;
                    }
                    if (((needType == false) 
                                && (o.GetType() != typeof(Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerSpectrumProperties)))) {
                        throw this.CreateUnknownTypeException(o);
                    }
                    this.WriteStartElement(n, ns, o, false, null);
                    if ((needType == true)) {
                        this.WriteXsiType("SpectrumProperties", "");
                    }
                    // The nine children from RawdataChannel to SignalIndex repeat Write6 line for
                    // line, so a spectrum entry's trace members sit in the same order as a plain
                    // trace's. A change to the trace members has to be made in both writers and in
                    // both trace readers.
                    this.WriteElementStringRaw("RawdataChannel", "", System.Xml.XmlConvert.ToString(((int)(o.@RawdataChannel))));
                    if ((o.@TraceTypeSpecified == true)) {
                        this.WriteElementStringRaw("TraceType", "", System.Xml.XmlConvert.ToString(((int)(o.@TraceType))));
                    }
                    this.WriteElementString("DetectorName", "", o.@DetectorName);
                    this.WriteElementString("TraceName", "", o.@TraceName);
                    this.WriteElementString("YAxisUnit", "", this.Write3_UnitEnum(o.@YAxisUnit));
                    this.WriteElementStringRaw("YAxisMultiplier", "", System.Xml.XmlConvert.ToString(((double)(o.@YAxisMultiplier))));
                    if ((o.@CollectTraceSpecified == true)) {
                        this.WriteElementStringRaw("CollectTrace", "", System.Xml.XmlConvert.ToString(o.@CollectTrace));
                    }
                    if ((o.@SampleIntervalSpecified == true)) {
                        this.WriteElementStringRaw("SampleInterval", "", System.Xml.XmlConvert.ToString(((double)(o.@SampleInterval))));
                    }
                    if ((o.@SignalIndexSpecified == true)) {
                        this.WriteElementStringRaw("SignalIndex", "", System.Xml.XmlConvert.ToString(((int)(o.@SignalIndex))));
                    }
                    // XAxisUnit and XAxisMultiplier have no Specified flag and are always written.
                    this.WriteElementString("XAxisUnit", "", this.Write3_UnitEnum(o.@XAxisUnit));
                    // With no flag, XAxisMultiplier appears in every spectrum entry. A value never
                    // set explicitly is written as whatever the constructor left; 0 gives
                    // <XAxisMultiplier>0</XAxisMultiplier>.
                    this.WriteElementStringRaw("XAxisMultiplier", "", System.Xml.XmlConvert.ToString(((double)(o.@XAxisMultiplier))));
                    // X2AxisUnit and X2AxisMultiplier have separate flags, so a file may carry
                    // either one without the other, and the reader sets only the flag of the
                    // element it finds.
                    if ((o.@X2AxisUnitSpecified == true)) {
                        this.WriteElementString("X2AxisUnit", "", this.Write3_UnitEnum(o.@X2AxisUnit));
                    }
                    if ((o.@X2AxisMultiplierSpecified == true)) {
                        this.WriteElementStringRaw("X2AxisMultiplier", "", System.Xml.XmlConvert.ToString(((double)(o.@X2AxisMultiplier))));
                    }
                    if ((o.@SpectrumTypeSpecified == true)) {
                        // SpectrumType is written last. With its flag clear no element appears,
                        // and the reader then leaves both the flag and the value as constructed.
                        this.WriteElementString("SpectrumType", "", this.Write4_SpectrumTypeEnum(o.@SpectrumType));
                    }
                    this.WriteEndElement(o);
                }

                /// <summary>
                /// Spectrum2D is written as "2DSpectrum" and Spectrum3D as "3DSpectrum"; the reader
                /// maps these texts back.
                /// </summary>
                private string Write4_SpectrumTypeEnum(Velvivel.IC.RCNet.TTEditor.SpectrumTypeEnum v) {
                    // Plain comparisons rather than a switch. An undefined value, for instance 7
                    // cast to SpectrumTypeEnum, fails both tests and reaches the throw with 7 in
                    // its message.
                    if ((v == Velvivel.IC.RCNet.TTEditor.SpectrumTypeEnum.Spectrum2D)) {
                        return "2DSpectrum";
                    }
                    if ((v == Velvivel.IC.RCNet.TTEditor.SpectrumTypeEnum.Spectrum3D)) {
                        return "3DSpectrum";
                    }
                    throw this.CreateInvalidEnumValueException(((long)(v)).ToString(System.Globalization.CultureInfo.InvariantCulture), "DriverBaseBO.Serializer.SpectrumTypeEnum");
                }

                /// <summary>
                /// Writes XMLResources: ten strings in fixed order, each omitted when null.
                /// </summary>
                private void Write2_XMLResourcesType(string n, string ns, Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerXMLResourcesType o, bool isNullable, bool needType) {
                    if ((o == null)) {
                        if ((isNullable == true)) {
                            this.WriteNullTagLiteral(n, ns);
                        }
                        return;
                    }
                    if (((needType == false) 
                                && (o.GetType() != typeof(Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerXMLResourcesType)))) {
                        throw this.CreateUnknownTypeException(o);
                    }
                    this.WriteStartElement(n, ns, o, false, null);
                    if ((needType == true)) {
                        this.WriteXsiType("XMLResourcesType", "");
                    }
                    // The ten strings are written in this fixed order, each escaped and each left
                    // out when null. Read2 accepts them in any order and keeps the first of any
                    // duplicate, so this order matters only for the files produced.
                    this.WriteElementString("MethodDefault", "", o.@MethodDefault);
                    this.WriteElementString("MethodLower", "", o.@MethodLower);
                    this.WriteElementString("MethodUpper", "", o.@MethodUpper);
                    this.WriteElementString("ConfigDefault", "", o.@ConfigDefault);
                    this.WriteElementString("StatusDefault", "", o.@StatusDefault);
                    this.WriteElementString("ConfigDriverItems", "", o.@ConfigDriverItems);
                    this.WriteElementString("DeviceCapabilityDriverItems", "", o.@DeviceCapabilityDriverItems);
                    this.WriteElementString("StatusDriverItems", "", o.@StatusDriverItems);
                    this.WriteElementString("DiagDriverItems", "", o.@DiagDriverItems);
                    this.WriteElementString("MethodDriverItems", "", o.@MethodDriverItems);
                    this.WriteEndElement(o);
                }

                /// <summary>
                /// Writes the FlexCube capability: the LC members in the same order, then
                /// SupportedFlexCubeCapabilities last.
                /// </summary>
                private void Write15_FlexCubeDeviceCapabilityType(string n, string ns, Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerFlexCubeDeviceCapabilityType o, bool isNullable, bool needType) {
                    if ((o == null)) {
                        if ((isNullable == true)) {
                            this.WriteNullTagLiteral(n, ns);
                        }
                        return;
                    }
                    if (((needType == false) 
                                && (o.GetType() != typeof(Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerFlexCubeDeviceCapabilityType)))) {
                        throw this.CreateUnknownTypeException(o);
                    }
                    this.WriteStartElement(n, ns, o, false, null);
                    if ((needType == true)) {
                        this.WriteXsiType("FlexCubeDeviceCapabilityType", "");
                    }
                    // The base and LC members are written inline here rather than through Write9
                    // or Write12, since each of those opens an element of its own. The result is
                    // one flat element: the base children, then the LC children, then
                    // SupportedFlexCubeCapabilities.
                    this.WriteElementString("ModuleType", "", o.@ModuleType);
                    this.Write2_XMLResourcesType("XMLResources", "", o.@XMLResources, false, false);
                    System.Collections.Generic.List<Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerSignalProperties> a26 = o.@ChromTraces;
                    if ((a26 != null)) {
                        for (int ia26 = 0; (ia26 < a26.Count); ia26 = (ia26 + 1)) {
                            this.Write6_SignalProperties("ChromTraces", "", ((Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerSignalProperties)(a26[ia26])), false, false);
                        }
                    }
                    System.Collections.Generic.List<Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerSignalProperties> a27 = o.@AuxTraces;
                    if ((a27 != null)) {
                        for (int ia27 = 0; (ia27 < a27.Count); ia27 = (ia27 + 1)) {
                            this.Write6_SignalProperties("AuxTraces", "", ((Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerSignalProperties)(a27[ia27])), false, false);
                        }
                    }
                    System.Collections.Generic.List<Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerSignalProperties> a28 = o.@MonitorTraces;
                    if ((a28 != null)) {
                        for (int ia28 = 0; (ia28 < a28.Count); ia28 = (ia28 + 1)) {
                            this.Write6_SignalProperties("MonitorTraces", "", ((Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerSignalProperties)(a28[ia28])), false, false);
                        }
                    }
                    System.Collections.Generic.List<Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerExpectedTracesProperties> a29 = o.@ExpectedTraces;
                    if ((a29 != null)) {
                        for (int ia29 = 0; (ia29 < a29.Count); ia29 = (ia29 + 1)) {
                            this.Write8_ExpectedTracesProperties("ExpectedTraces", "", ((Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerExpectedTracesProperties)(a29[ia29])), false, false);
                        }
                    }
                    // ModuleShortName and MaxTimeTableEntries end the part shared with the base
                    // capability; everything after them belongs to the LC and FlexCube types.
                    this.WriteElementString("ModuleShortName", "", o.@ModuleShortName);
                    this.WriteElementStringRaw("MaxTimeTableEntries", "", System.Xml.XmlConvert.ToString(((int)(o.@MaxTimeTableEntries))));
                    // FirmwarePlatform and DeviceSeries are always written. A value without a text
                    // mapping throws partway through the write.
                    this.WriteElementString("FirmwarePlatform", "", this.Write10_FirmwarePlatformEnum(o.@FirmwarePlatform));
                    // Written as an escaped string and left out when null, so its text may hold
                    // any revision format the caller chooses; nothing on either side interprets
                    // it.
                    this.WriteElementString("MinimumRequiredFirmwareRevision", "", o.@MinimumRequiredFirmwareRevision);
                    this.WriteElementString("DeviceSeries", "", this.Write11_DeviceSeriesEnum(o.@DeviceSeries));
                    // Written only when true. False never appears in the file, and reading such a
                    // file leaves the member as constructed.
                    if ((o.@AuxiliaryConnectionSupported == true)) {
                        // Only true reaches this line, so the element text written is always the
                        // lowercase "true".
                        this.WriteElementStringRaw("AuxiliaryConnectionSupported", "", System.Xml.XmlConvert.ToString(o.@AuxiliaryConnectionSupported));
                    }
                    // A null SupportedFlexCubeCapabilities is omitted.
                    this.Write14_Item("SupportedFlexCubeCapabilities", "", o.@SupportedFlexCubeCapabilities, false, false);
                    this.WriteEndElement(o);
                }

                /// <summary>
                /// Writes the SupportedFlexCubeCapabilities wrapper around PumpCapabilities.
                /// </summary>
                private void Write14_Item(string n, string ns, Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerSupportedFlexCubeCapabilitiesType o, bool isNullable, bool needType) {
                    if ((o == null)) {
                        if ((isNullable == true)) {
                            this.WriteNullTagLiteral(n, ns);
                        }
                        return;
                    }
                    if (((needType == false) 
                                && (o.GetType() != typeof(Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerSupportedFlexCubeCapabilitiesType)))) {
                        throw this.CreateUnknownTypeException(o);
                    }
                    this.WriteStartElement(n, ns, o, false, null);
                    if ((needType == true)) {
                        this.WriteXsiType("SupportedFlexCubeCapabilitiesType", "");
                    }
                    // PumpCapabilities is the only child. With isNullable false a null value
                    // leaves an empty SupportedFlexCubeCapabilities element, which Read14 turns
                    // into an object whose PumpCapabilities keeps its constructed value.
                    this.Write13_Item("PumpCapabilities", "", o.@PumpCapabilities, false, false);
                    this.WriteEndElement(o);
                }

                /// <summary>
                /// Writes the five pump limits, always and in fixed order: pressure limits as
                /// integers, flows as doubles. For example, MaxFlow 5 and FlowIncrements 0.001 give
                /// "5" and "0.001".
                /// </summary>
                private void Write13_Item(string n, string ns, Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerSupportedFlexCubePumpCapabilitiesType o, bool isNullable, bool needType) {
                    if ((o == null)) {
                        if ((isNullable == true)) {
                            this.WriteNullTagLiteral(n, ns);
                        }
                        return;
                    }
                    if (((needType == false) 
                                && (o.GetType() != typeof(Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerSupportedFlexCubePumpCapabilitiesType)))) {
                        throw this.CreateUnknownTypeException(o);
                    }
                    this.WriteStartElement(n, ns, o, false, null);
                    if ((needType == true)) {
                        this.WriteXsiType("SupportedFlexCubePumpCapabilitiesType", "");
                    }
                    this.WriteElementStringRaw("HighPressureLimit", "", System.Xml.XmlConvert.ToString(o.@HighPressureLimit));
                    this.WriteElementStringRaw("LowPressureLimit", "", System.Xml.XmlConvert.ToString(o.@LowPressureLimit));
                    this.WriteElementStringRaw("FlowIncrements", "", System.Xml.XmlConvert.ToString(o.@FlowIncrements));
                    this.WriteElementStringRaw("MaxFlow", "", System.Xml.XmlConvert.ToString(o.@MaxFlow));
                    // MinFlow comes last. Nothing here compares it with MaxFlow, so MinFlow 10
                    // with MaxFlow 5 is written exactly as given.
                    this.WriteElementStringRaw("MinFlow", "", System.Xml.XmlConvert.ToString(o.@MinFlow));
                    this.WriteEndElement(o);
                }

                /// <summary>
                /// Texts for the two device series values; they must match Read11_DeviceSeriesEnum.
                /// </summary>
                private string Write11_DeviceSeriesEnum(Velvivel.IC.RCNet.TTEditor.UserControls.Method.DeviceSeriesEnum v) {
                    if ((v == Velvivel.IC.RCNet.TTEditor.UserControls.Method.DeviceSeriesEnum.LC11001200)) {
                        return "LC11001200";
                    }
                    if ((v == Velvivel.IC.RCNet.TTEditor.UserControls.Method.DeviceSeriesEnum.LC1120)) {
                        return "LC1120";
                    }
                    throw this.CreateInvalidEnumValueException(((long)(v)).ToString(System.Globalization.CultureInfo.InvariantCulture), "Agilent.LCDrivers.LCBaseBO.Serializer.DeviceSeriesEnum");
                }

                /// <summary>
                /// Texts for the three firmware platform values; they must match
                /// Read10_FirmwarePlatformEnum.
                /// </summary>
                private string Write10_FirmwarePlatformEnum(Velvivel.IC.RCNet.TTEditor.UserControls.Method.FirmwarePlatformEnum v) {
                    // Each case returns the member's own name. Unknown is therefore an ordinary
                    // written value, not a fallback: a value outside the three members does not
                    // become "Unknown" but reaches the throw below.
                    switch (v) {
                        case Velvivel.IC.RCNet.TTEditor.UserControls.Method.FirmwarePlatformEnum.Unknown:
                            return "Unknown";
                        case Velvivel.IC.RCNet.TTEditor.UserControls.Method.FirmwarePlatformEnum.Leonardo:
                            return "Leonardo";
                        case Velvivel.IC.RCNet.TTEditor.UserControls.Method.FirmwarePlatformEnum.Nucleus:
                            return "Nucleus";
                    }
                    throw this.CreateInvalidEnumValueException(((long)(v)).ToString(System.Globalization.CultureInfo.InvariantCulture), "Agilent.LCDrivers.LCBaseBO.Serializer.FirmwarePlatformEnum");
                }

                /// <summary>
                /// Writes the LC capability: base members, then firmware platform, minimum
                /// revision, device series and the optional auxiliary flag. A FlexCube runtime type
                /// is redirected to its own writer so that its extra member is not lost.
                /// </summary>
                private void Write12_LCDeviceCapabilityBaseType(string n, string ns, SerializerLCDeviceCapabilityBaseType o, bool isNullable, bool needType) {
                    if ((o == null)) {
                        if ((isNullable == true)) {
                            this.WriteNullTagLiteral(n, ns);
                        }
                        return;
                    }
                    if ((needType == false)) {
                        System.Type t = o.GetType();
                        if ((t == typeof(SerializerLCDeviceCapabilityBaseType))) {
                        }
                        else {
                            if ((t == typeof(Velvivel.IC.RCNet.TTEditor.UserControls.Method.FlexCubeDeviceCapabilityType))) {
                                // needType true makes the FlexCube element carry xsi:type, which
                                // the reader needs to pick the FlexCube reader.
                                this.Write15_FlexCubeDeviceCapabilityType(n, ns, ((Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerFlexCubeDeviceCapabilityType)(o)), isNullable, true);
                                return;
                            }
                            throw this.CreateUnknownTypeException(o);
                        }
                    }
                    this.WriteStartElement(n, ns, o, false, null);
                    if ((needType == true)) {
                        this.WriteXsiType("LCDeviceCapabilityBaseType", "");
                    }
                    this.WriteElementString("ModuleType", "", o.@ModuleType);
                    this.Write2_XMLResourcesType("XMLResources", "", o.@XMLResources, false, false);
                    System.Collections.Generic.List<Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerSignalProperties> a30 = o.@ChromTraces;
                    if ((a30 != null)) {
                        for (int ia30 = 0; (ia30 < a30.Count); ia30 = (ia30 + 1)) {
                            this.Write6_SignalProperties("ChromTraces", "", ((Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerSignalProperties)(a30[ia30])), false, false);
                        }
                    }
                    System.Collections.Generic.List<Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerSignalProperties> a31 = o.@AuxTraces;
                    if ((a31 != null)) {
                        for (int ia31 = 0; (ia31 < a31.Count); ia31 = (ia31 + 1)) {
                            this.Write6_SignalProperties("AuxTraces", "", ((Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerSignalProperties)(a31[ia31])), false, false);
                        }
                    }
                    System.Collections.Generic.List<Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerSignalProperties> a32 = o.@MonitorTraces;
                    if ((a32 != null)) {
                        for (int ia32 = 0; (ia32 < a32.Count); ia32 = (ia32 + 1)) {
                            this.Write6_SignalProperties("MonitorTraces", "", ((Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerSignalProperties)(a32[ia32])), false, false);
                        }
                    }
                    System.Collections.Generic.List<Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerExpectedTracesProperties> a33 = o.@ExpectedTraces;
                    if ((a33 != null)) {
                        for (int ia33 = 0; (ia33 < a33.Count); ia33 = (ia33 + 1)) {
                            this.Write8_ExpectedTracesProperties("ExpectedTraces", "", ((Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerExpectedTracesProperties)(a33[ia33])), false, false);
                        }
                    }
                    this.WriteElementString("ModuleShortName", "", o.@ModuleShortName);
                    this.WriteElementStringRaw("MaxTimeTableEntries", "", System.Xml.XmlConvert.ToString(((int)(o.@MaxTimeTableEntries))));
                    // The four LC children follow MaxTimeTableEntries in the order
                    // FirmwarePlatform, MinimumRequiredFirmwareRevision, DeviceSeries,
                    // AuxiliaryConnectionSupported, the same order Write15 uses before its own
                    // FlexCube member.
                    this.WriteElementString("FirmwarePlatform", "", this.Write10_FirmwarePlatformEnum(o.@FirmwarePlatform));
                    this.WriteElementString("MinimumRequiredFirmwareRevision", "", o.@MinimumRequiredFirmwareRevision);
                    this.WriteElementString("DeviceSeries", "", this.Write11_DeviceSeriesEnum(o.@DeviceSeries));
                    // As in Write15, false is never written. On reading, an absent element leaves
                    // AuxiliaryConnectionSupported as the constructor set it, so false comes back
                    // as false only when that is also the constructed value.
                    if ((o.@AuxiliaryConnectionSupported == true)) {
                        this.WriteElementStringRaw("AuxiliaryConnectionSupported", "", System.Xml.XmlConvert.ToString(o.@AuxiliaryConnectionSupported));
                    }
                    this.WriteEndElement(o);
                }

                /// <summary>
                /// Left empty: only literal XML is written, with no id/href references.
                /// </summary>
                protected override void InitCallbacks() {
                }
            }

            /// <summary>
            /// Rebuilds the capabilities tree from XML. Read23 is the entry point, and each read
            /// method handles one element in the same steps: check xsi:type and nil, report stray
            /// attributes, return early for a self-closing element, then loop over children in any
            /// order and consume the end tag. Name tests compare by reference with the strings
            /// InitIDs stores, which the base reader's initialization runs before Deserialize calls
            /// Read23.
            /// </summary>
            public class XmlSerializationReaderLCCapabilitiesBaseType : System.Xml.Serialization.XmlSerializationReader {

                /// <summary>
                /// These hold the atomized names set in InitIDs. The number in each field name has
                /// no meaning for matching, and the declaration order does not matter.
                /// </summary>
                private string id31_MonitorTraces;
                private string id3_xsdName;
                private string id69_DeviceSeries;
                private string id70_AuxiliaryConnectionSupported;
                private string id10_DefaultUnits;
                private string id44_SpectrumProperties;
                private string id58_MethodLower;
                private string id12_UnitDefinition;
                /// <summary>
                /// Holds the name SupportedFlexCubeCapabilitiesType, the only xsi:type Read14
                /// accepts for the SupportedFlexCubeCapabilities element.
                /// </summary>
                private string id72_Item;
                private string id37_TTEntryProperty;
                private string id23_FirmwareFormatString;
                private string id46_TraceType;
                private string id24_UnitDictionaryType;
                private string id33_ModuleShortName;
                private string id55_SpectrumType;
                private string id39_TraceRampType;
                private string id47_DetectorName;
                private string id15_Type;
                private string id67_FirmwarePlatform;
                private string id19_UnitDescriptionType;
                private string id13_ModuleType;
                private string id4_schemaVersion;
                private string id40_TraceName;
                private string id64_StatusDriverItems;
                private string id5_schemaSI;
                private string id38_MethodProperty_Home;
                /// <summary>
                /// Holds the atomized empty string; every element, attribute and xsi:type test uses
                /// it as the expected namespace.
                /// </summary>
                private string id2_Item;
                private string id25_DeviceCapabilityBaseType;
                private string id53_X2AxisUnit;
                private string id29_ChromTraces;
                private string id45_RawdataChannel;
                private string id71_SupportedFlexCubeCapabilities;
                private string id57_MethodDefault;
                private string id34_MaxTimeTableEntries;
                private string id26_LCDeviceCapabilityBaseType;
                private string id17_BaseUnit;
                private string id9_DeviceUnitsType;
                private string id30_AuxTraces;
                private string id60_ConfigDefault;
                private string id27_FlexCubeDeviceCapabilityType;
                private string id41_YAxisUnit;
                private string id20_Unit;
                private string id50_SignalIndex;
                private string id62_ConfigDriverItems;
                private string id75_HighPressureLimit;
                private string id59_MethodUpper;
                private string id52_XAxisMultiplier;
                private string id61_StatusDefault;
                private string id49_SampleInterval;
                private string id36_TTEntryType;
                private string id65_DiagDriverItems;
                private string id32_ExpectedTraces;
                private string id48_CollectTrace;
                private string id77_FlowIncrements;
                private string id78_MaxFlow;
                private string id56_XMLResourcesType;
                private string id28_XMLResources;
                private string id8_EMFEvents;
                private string id54_X2AxisMultiplier;
                /// <summary>
                /// Holds SupportedFlexCubePumpCapabilitiesType, the only xsi:type Read13 accepts
                /// for PumpCapabilities.
                /// </summary>
                private string id74_Item;
                /// <summary>
                /// Holds the element name MinimumRequiredFirmwareRevision, which the LC and
                /// FlexCube readers match.
                /// </summary>
                private string id68_Item;
                private string id11_ModuleUnits;
                private string id42_YAxisMultiplier;
                private string id35_ExpectedTracesProperties;
                private string id14_UnitDefinitionType;
                private string id18_ConversionUnits;
                private string id7_DeviceUnits;
                private string id43_SignalProperties;
                private string id79_MinFlow;
                private string id76_LowPressureLimit;
                private string id66_MethodDriverItems;
                private string id73_PumpCapabilities;
                private string id51_XAxisUnit;
                private string id22_MaskString;
                private string id16_PropertyName;
                private string id6_DeviceCapability;
                private string id21_FormatString;
                private string id63_DeviceCapabilityDriverItems;
                /// <summary>
                /// The root name, used both for the root element test in Read23 and for the root
                /// xsi:type test in Read22.
                /// </summary>
                private string id1_LCCapabilitiesBaseType;

                /// <summary>
                /// Reads the root element at the current position and returns the tree, or null
                /// when the root carries xsi:nil or the first content node is not an element. The
                /// result is typed as object because Deserialize hands it straight back to the
                /// XmlSerializer caller.
                /// </summary>
                public object Read23_LCCapabilitiesBaseType() {
                    object o = null;
                    // Skips the XML declaration, comments, processing instructions and whitespace
                    // so that the test below sees the root node.
                    this.Reader.MoveToContent();
                    // MoveToContent leaves the reader on an element, an end tag, text, CDATA or
                    // the end of the input. Only an element proceeds; every other case goes to the
                    // else branch, including an empty input, which gives null without an exception
                    // from here.
                    if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                        // The reference comparison is correct only because both strings come from
                        // the same NameTable (see InitIDs). A root with another name, or one in a
                        // namespace, throws here rather than being skipped.
                        if (((((object)(this.Reader.LocalName)) != ((object)(this.id1_LCCapabilitiesBaseType))) 
                                    || (((object)(this.Reader.NamespaceURI)) != ((object)(this.id2_Item))))) {
                            // CreateUnknownNodeException builds an InvalidOperationException that
                            // names the node found, so a file whose root is misspelt fails with
                            // that name in the message.
                            throw this.CreateUnknownNodeException();
                        }
                        // The root is the only element read with isNullable true, so
                        // xsi:nil="true" on the root yields null. Nested elements are always read
                        // with isNullable false.
                        o = this.Read22_LCCapabilitiesBaseType(true, true);
                    }
                    else {
                        // When the first content node is not an element, the node is reported and
                        // null is returned.
                        this.UnknownNode(null, ":LCCapabilitiesBaseType");
                    }
                    return ((object)(o));
                }

                /// <summary>
                /// Reads the root element: three attributes, then DeviceCapability, DeviceUnits and
                /// EMFEvents children in any order. The two list elements may repeat. A second
                /// DeviceUnits goes to UnknownNode and the first value is kept.
                /// </summary>
                private SerializerLCCapabilitiesBaseType Read22_LCCapabilitiesBaseType(bool isNullable, bool checkType) {
                    // If present, xsi:type must name this type in no namespace. Any other value
                    // throws instead of being read as a derived type.
                    System.Xml.XmlQualifiedName xsiType = (checkType ? this.GetXsiType() : null);
                    bool isNull = false;
                    if ((isNullable == true)) {
                        // ReadNull returns true only when the element has xsi:nil set to true, and
                        // in that case it also consumes the whole element, so after a nil root the
                        // reader already stands past it.
                        isNull = this.ReadNull();
                    }
                    if ((((checkType == true) 
                                && (xsiType != null)) 
                                && ((((object)(xsiType.Name)) != ((object)(this.id1_LCCapabilitiesBaseType))) 
                                || (((object)(xsiType.Namespace)) != ((object)(this.id2_Item)))))) {
                        throw this.CreateUnknownTypeException(xsiType);
                    }
                    // Because the xsi:type test runs first, a nil root with a wrong xsi:type still
                    // throws rather than yielding null.
                    if ((isNull == true)) {
                        return null;
                    }
                    // The object is created before any attribute is read, so every member the file
                    // does not mention keeps its constructed value.
                    SerializerLCCapabilitiesBaseType o = new SerializerLCCapabilitiesBaseType();
                    // The lists are created before any child is read. A document without any of
                    // these elements therefore yields empty lists, not null.
                    if ((o.@DeviceCapability == null)) {
                        o.@DeviceCapability = new System.Collections.Generic.List<Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerDeviceCapabilityBaseType>();
                    }
                    // The local aliases are taken once; each later Add appends to the same list
                    // object that o holds, so nothing has to be assigned back to o after the loop.
                    System.Collections.Generic.List<Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerDeviceCapabilityBaseType> a1_a_a = o.@DeviceCapability;
                    if ((o.@EMFEvents == null)) {
                        o.@EMFEvents = new System.Collections.Generic.List<int>();
                    }
                    System.Collections.Generic.List<int> a1_a_a_a = o.@EMFEvents;
                    // One flag per member, indexed by member position: [1] is DeviceUnits and
                    // [2..4] are the three attributes. The list members [0] and [5] are never
                    // flagged because those elements repeat. Once a flag is set, a later duplicate
                    // is not matched and falls through to UnknownNode, so the first value wins.
                    bool[] paramsRead = new bool[6];
                    while (this.Reader.MoveToNextAttribute()) {
                        if (((paramsRead[2] == false) 
                                    && ((((object)(this.Reader.LocalName)) == ((object)(this.id3_xsdName))) 
                                    && (((object)(this.Reader.NamespaceURI)) == ((object)(this.id2_Item)))))) {
                            // Attribute values arrive already unescaped by the XmlReader. xsdName
                            // and schemaVersion are stored as text with no check of their content,
                            // so any value, an empty one included, is accepted.
                            o.@xsdName = Reader.Value;
                            paramsRead[2] = true;
                        }
                        else {
                            if (((paramsRead[3] == false) 
                                        && ((((object)(this.Reader.LocalName)) == ((object)(this.id4_schemaVersion))) 
                                        && (((object)(this.Reader.NamespaceURI)) == ((object)(this.id2_Item)))))) {
                                o.@schemaVersion = Reader.Value;
                                paramsRead[3] = true;
                            }
                            else {
                                if (((paramsRead[4] == false) 
                                            && ((((object)(this.Reader.LocalName)) == ((object)(this.id5_schemaSI))) 
                                            && (((object)(this.Reader.NamespaceURI)) == ((object)(this.id2_Item)))))) {
                                    // XmlConvert.ToInt32 parses with invariant rules: "3" gives 3.
                                    // "3.0", an empty value, or a number outside the Int32 range
                                    // throws and aborts the whole read.
                                    o.@schemaSI = System.Xml.XmlConvert.ToInt32(Reader.Value);
                                    // Setting this flag is what makes the writer emit schemaSI
                                    // again on save. When the attribute is absent the flag stays
                                    // clear and the attribute is omitted on write.
                                    o.@schemaSISpecified = true;
                                    paramsRead[4] = true;
                                }
                                else {
                                    // Namespace declarations such as xmlns:xsi are attributes too.
                                    // They are passed over here instead of being reported as
                                    // unknown.
                                    if ((this.IsXmlnsAttribute(this.Reader.Name) == false)) {
                                        // By default the serializer ignores unknown nodes. The
                                        // listed names only appear in the UnknownAttribute event,
                                        // for a caller that handles it.
                                        UnknownNode(((object)(o)), ":xsdName, :schemaVersion, :schemaSI");
                                    }
                                }
                            }
                        }
                    }
                    // The attribute loop leaves the reader on the last attribute. IsEmptyElement
                    // and ReadStartElement act on the element node, so the reader must move back
                    // to it first.
                    this.Reader.MoveToElement();
                    // A self-closing root has no end tag. ReadStartElement followed by
                    // ReadEndElement would consume the parent's end tag, so the element is skipped
                    // instead. The object is returned with only its attribute values and empty
                    // lists.
                    if ((this.Reader.IsEmptyElement == true)) {
                        this.Reader.Skip();
                        return o;
                    }
                    // ReadStartElement consumes the start tag, and MoveToContent then passes over
                    // whitespace and comments so that the loop condition first sees a child
                    // element, text or the end tag. A root written as an open and a close tag with
                    // nothing between lands on the end tag at once and gives the same result as
                    // the self-closing form.
                    this.Reader.ReadStartElement();
                    this.Reader.MoveToContent();
                    // whileIterations and readerCount feed CheckReaderCount at the end of each
                    // pass. This lets the base reader stop a loop in which the reader has stopped
                    // advancing.
                    int whileIterations3 = 0;
                    int readerCount3 = this.ReaderCount;
                    // The loop ends at this element's end tag, or at None when the input runs out.
                    while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                                && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                        if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                            if (((((object)(this.Reader.LocalName)) == ((object)(this.id6_DeviceCapability))) 
                                        && (((object)(this.Reader.NamespaceURI)) == ((object)(this.id2_Item))))) {
                                if ((a1_a_a != null)) {
                                    // Each DeviceCapability is read with checkType true so that
                                    // its xsi:type can select the LC or FlexCube reader. Without
                                    // xsi:type it becomes the base type, and children that only
                                    // derived types have are reported as unknown.
                                    a1_a_a.Add(this.Read9_DeviceCapabilityBaseType(false, true));
                                }
                                else {
                                    this.Reader.Skip();
                                }
                            }
                            else {
                                if (((paramsRead[1] == false) 
                                            && ((((object)(this.Reader.LocalName)) == ((object)(this.id7_DeviceUnits))) 
                                            && (((object)(this.Reader.NamespaceURI)) == ((object)(this.id2_Item)))))) {
                                    // DeviceUnits is read without xsi:nil support, so an element
                                    // marked nil is read as an ordinary DeviceUnits.
                                    o.@DeviceUnits = this.Read20_DeviceUnitsType(false, true);
                                    paramsRead[1] = true;
                                }
                                else {
                                    if (((((object)(this.Reader.LocalName)) == ((object)(this.id8_EMFEvents))) 
                                                && (((object)(this.Reader.NamespaceURI)) == ((object)(this.id2_Item))))) {
                                        // Each EMFEvents element holds one integer, so n events
                                        // appear as n sibling elements. An empty element or
                                        // non-integer text throws.
                                        a1_a_a_a.Add(System.Xml.XmlConvert.ToInt32(this.Reader.ReadElementString()));
                                    }
                                    else {
                                        // Besides raising the serializer's unknown-node events,
                                        // UnknownNode moves the reader past the unmatched element,
                                        // which is what lets the loop reach the next sibling. The
                                        // element's content is stored nowhere, so saving the tree
                                        // again drops it.
                                        UnknownNode(((object)(o)), ":DeviceCapability, :DeviceUnits, :EMFEvents");
                                    }
                                }
                            }
                        }
                        else {
                            // Text, CDATA or other non-element content between children is
                            // reported and then ignored, unless a handler objects.
                            UnknownNode(((object)(o)), ":DeviceCapability, :DeviceUnits, :EMFEvents");
                        }
                        // Skips whitespace and comments, so the next pass starts on an element or
                        // on the end tag.
                        this.Reader.MoveToContent();
                        this.CheckReaderCount(ref whileIterations3, ref readerCount3);
                    }
                    // Consumes this element's end tag and leaves the reader on whatever follows
                    // the root.
                    ReadEndElement();
                    return o;
                }

                /// <summary>
                /// Reads DeviceUnits: at most one DefaultUnits and any number of ModuleUnits, in
                /// any order. The element has no attributes of its own.
                /// </summary>
                private Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerDeviceUnitsType Read20_DeviceUnitsType(bool isNullable, bool checkType) {
                    // GetXsiType returns null when the element has no xsi:type, the normal case
                    // for files from the writer above, since its nested writers pass needType
                    // false for DeviceUnits.
                    System.Xml.XmlQualifiedName xsiType = (checkType ? this.GetXsiType() : null);
                    bool isNull = false;
                    if ((isNullable == true)) {
                        isNull = this.ReadNull();
                    }
                    if ((((checkType == true) 
                                && (xsiType != null)) 
                                && ((((object)(xsiType.Name)) != ((object)(this.id9_DeviceUnitsType))) 
                                || (((object)(xsiType.Namespace)) != ((object)(this.id2_Item)))))) {
                        throw this.CreateUnknownTypeException(xsiType);
                    }
                    if ((isNull == true)) {
                        return null;
                    }
                    Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerDeviceUnitsType o = new Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerDeviceUnitsType();
                    if ((o.@ModuleUnits == null)) {
                        o.@ModuleUnits = new System.Collections.Generic.List<Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerDeviceUnitsTypeModuleUnits>();
                    }
                    System.Collections.Generic.List<Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerDeviceUnitsTypeModuleUnits> a47_a_a = o.@ModuleUnits;
                    // Two flags: [0] marks DefaultUnits as read; [1] stands for the ModuleUnits
                    // list and is never set, because ModuleUnits repeats.
                    bool[] paramsRead = new bool[2];
                    // Any attribute other than a namespace declaration is reported as unknown and
                    // otherwise ignored.
                    while (this.Reader.MoveToNextAttribute()) {
                        if ((this.IsXmlnsAttribute(this.Reader.Name) == false)) {
                            UnknownNode(((object)(o)));
                        }
                    }
                    this.Reader.MoveToElement();
                    // <DeviceUnits/> yields an object with DefaultUnits left as constructed and an
                    // empty ModuleUnits list.
                    if ((this.Reader.IsEmptyElement == true)) {
                        this.Reader.Skip();
                        return o;
                    }
                    this.Reader.ReadStartElement();
                    this.Reader.MoveToContent();
                    int whileIterations9 = 0;
                    int readerCount9 = this.ReaderCount;
                    while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                                && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                        if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                            if (((paramsRead[0] == false) 
                                        && ((((object)(this.Reader.LocalName)) == ((object)(this.id10_DefaultUnits))) 
                                        && (((object)(this.Reader.NamespaceURI)) == ((object)(this.id2_Item)))))) {
                                // The first DefaultUnits wins; a second one falls through to
                                // UnknownNode below.
                                o.@DefaultUnits = this.Read18_UnitDictionaryType(false, true);
                                paramsRead[0] = true;
                            }
                            else {
                                if (((((object)(this.Reader.LocalName)) == ((object)(this.id11_ModuleUnits))) 
                                            && (((object)(this.Reader.NamespaceURI)) == ((object)(this.id2_Item))))) {
                                    if ((a47_a_a != null)) {
                                        // ModuleUnits entries keep their file order in the list.
                                        a47_a_a.Add(this.Read19_DeviceUnitsTypeModuleUnits(false, true));
                                    }
                                    else {
                                        this.Reader.Skip();
                                    }
                                }
                                else {
                                    // An element with any other name, or a DefaultUnits after the
                                    // first, is reported and skipped; its content is lost on the
                                    // next save.
                                    UnknownNode(((object)(o)), ":DefaultUnits, :ModuleUnits");
                                }
                            }
                        }
                        else {
                            UnknownNode(((object)(o)), ":DefaultUnits, :ModuleUnits");
                        }
                        this.Reader.MoveToContent();
                        this.CheckReaderCount(ref whileIterations9, ref readerCount9);
                    }
                    // ReadEndElement consumes the DeviceUnits end tag and leaves the reader on the
                    // next node inside the root, where the root loop's MoveToContent takes over.
                    ReadEndElement();
                    return o;
                }

                /// <summary>
                /// Reads one ModuleUnits entry: repeated UnitDefinition elements and a single
                /// ModuleType string, in any order.
                /// </summary>
                private Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerDeviceUnitsTypeModuleUnits Read19_DeviceUnitsTypeModuleUnits(bool isNullable, bool checkType) {
                    System.Xml.XmlQualifiedName xsiType = (checkType ? this.GetXsiType() : null);
                    bool isNull = false;
                    if ((isNullable == true)) {
                        isNull = this.ReadNull();
                    }
                    if ((((checkType == true) 
                                && (xsiType != null)) 
                                && ((((object)(xsiType.Name)) != ((object)(this.id2_Item))) 
                                || (((object)(xsiType.Namespace)) != ((object)(this.id2_Item)))))) {
                        throw this.CreateUnknownTypeException(xsiType);
                    }
                    if ((isNull == true)) {
                        return null;
                    }
                    // Each ModuleUnits entry starts as a new object, so no list or value is shared
                    // between entries; its UnitDefinition list is created on the next lines if the
                    // constructor left it null.
                    Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerDeviceUnitsTypeModuleUnits o = new Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerDeviceUnitsTypeModuleUnits();
                    if ((o.@UnitDefinition == null)) {
                        o.@UnitDefinition = new System.Collections.Generic.List<Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerUnitDefinitionType>();
                    }
                    System.Collections.Generic.List<Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerUnitDefinitionType> a37_a_a = o.@UnitDefinition;
                    bool[] paramsRead = new bool[2];
                    while (this.Reader.MoveToNextAttribute()) {
                        if ((this.IsXmlnsAttribute(this.Reader.Name) == false)) {
                            UnknownNode(((object)(o)));
                        }
                    }
                    this.Reader.MoveToElement();
                    // A self-closing ModuleUnits yields an entry with an empty UnitDefinition list
                    // and ModuleType as constructed; nothing after this return runs for it.
                    if ((this.Reader.IsEmptyElement == true)) {
                        this.Reader.Skip();
                        return o;
                    }
                    this.Reader.ReadStartElement();
                    this.Reader.MoveToContent();
                    int whileIterations12 = 0;
                    int readerCount12 = this.ReaderCount;
                    while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                                && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                        if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                            // UnitDefinition elements may come before or after ModuleType, or on
                            // both sides of it; each is read through Read17 and appended in file
                            // order.
                            if (((((object)(this.Reader.LocalName)) == ((object)(this.id12_UnitDefinition))) 
                                        && (((object)(this.Reader.NamespaceURI)) == ((object)(this.id2_Item))))) {
                                if ((a37_a_a != null)) {
                                    // Definitions are read by Read17 with checkType true, so a
                                    // UnitDefinition carrying an xsi:type other than
                                    // UnitDefinitionType throws and ends the whole read, not just
                                    // this entry.
                                    a37_a_a.Add(this.Read17_UnitDefinitionType(false, true));
                                }
                                else {
                                    this.Reader.Skip();
                                }
                            }
                            else {
                                if (((paramsRead[1] == false) 
                                            && ((((object)(this.Reader.LocalName)) == ((object)(this.id13_ModuleType))) 
                                            && (((object)(this.Reader.NamespaceURI)) == ((object)(this.id2_Item)))))) {
                                    // ReadElementString returns "" for <ModuleType/> and throws if
                                    // the element has child elements. An absent ModuleType leaves
                                    // the member as constructed.
                                    o.@ModuleType = this.Reader.ReadElementString();
                                    paramsRead[1] = true;
                                }
                                else {
                                    UnknownNode(((object)(o)), ":UnitDefinition, :ModuleType");
                                }
                            }
                        }
                        else {
                            UnknownNode(((object)(o)), ":UnitDefinition, :ModuleType");
                        }
                        this.Reader.MoveToContent();
                        this.CheckReaderCount(ref whileIterations12, ref readerCount12);
                    }
                    ReadEndElement();
                    return o;
                }

                /// <summary>
                /// Reads a UnitDefinition: Type and PropertyName as text, one BaseUnit and any
                /// number of ConversionUnits, all units read with the UnitDescription reader. A
                /// second Type, PropertyName or BaseUnit is reported as unknown, and the first is
                /// kept.
                /// </summary>
                private Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerUnitDefinitionType Read17_UnitDefinitionType(bool isNullable, bool checkType) {
                    System.Xml.XmlQualifiedName xsiType = (checkType ? this.GetXsiType() : null);
                    bool isNull = false;
                    if ((isNullable == true)) {
                        isNull = this.ReadNull();
                    }
                    if ((((checkType == true) 
                                && (xsiType != null)) 
                                && ((((object)(xsiType.Name)) != ((object)(this.id14_UnitDefinitionType))) 
                                || (((object)(xsiType.Namespace)) != ((object)(this.id2_Item)))))) {
                        throw this.CreateUnknownTypeException(xsiType);
                    }
                    if ((isNull == true)) {
                        return null;
                    }
                    // A new UnitDefinition object per element. Its ConversionUnits list starts
                    // empty when the constructor leaves it null, so a definition with only a
                    // BaseUnit reads back with zero conversion units rather than a null list.
                    Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerUnitDefinitionType o = new Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerUnitDefinitionType();
                    if ((o.@ConversionUnits == null)) {
                        o.@ConversionUnits = new System.Collections.Generic.List<Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerUnitDescriptionType>();
                    }
                    System.Collections.Generic.List<Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerUnitDescriptionType> a35_a_a = o.@ConversionUnits;
                    // Four flags in member order: Type, PropertyName, BaseUnit, ConversionUnits.
                    // Only the first three are ever set, because ConversionUnits repeats.
                    bool[] paramsRead = new bool[4];
                    while (this.Reader.MoveToNextAttribute()) {
                        if ((this.IsXmlnsAttribute(this.Reader.Name) == false)) {
                            UnknownNode(((object)(o)));
                        }
                    }
                    this.Reader.MoveToElement();
                    // A self-closing UnitDefinition yields a definition with Type, PropertyName
                    // and BaseUnit as constructed and no conversion units.
                    if ((this.Reader.IsEmptyElement == true)) {
                        this.Reader.Skip();
                        return o;
                    }
                    this.Reader.ReadStartElement();
                    this.Reader.MoveToContent();
                    int whileIterations16 = 0;
                    int readerCount16 = this.ReaderCount;
                    while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                                && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                        if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                            if (((paramsRead[0] == false) 
                                        && ((((object)(this.Reader.LocalName)) == ((object)(this.id15_Type))) 
                                        && (((object)(this.Reader.NamespaceURI)) == ((object)(this.id2_Item)))))) {
                                // Type is taken as raw text. <Type/> gives an empty string, while
                                // an absent Type keeps the constructed value, so empty and absent
                                // can differ after reading.
                                o.@Type = this.Reader.ReadElementString();
                                paramsRead[0] = true;
                            }
                            else {
                                if (((paramsRead[1] == false) 
                                            && ((((object)(this.Reader.LocalName)) == ((object)(this.id16_PropertyName))) 
                                            && (((object)(this.Reader.NamespaceURI)) == ((object)(this.id2_Item)))))) {
                                    // PropertyName is read the same way; an element with child
                                    // elements inside makes ReadElementString throw and ends the
                                    // read.
                                    o.@PropertyName = this.Reader.ReadElementString();
                                    paramsRead[1] = true;
                                }
                                else {
                                    if (((paramsRead[2] == false) 
                                                && ((((object)(this.Reader.LocalName)) == ((object)(this.id17_BaseUnit))) 
                                                && (((object)(this.Reader.NamespaceURI)) == ((object)(this.id2_Item)))))) {
                                        // BaseUnit and ConversionUnits share the UnitDescription
                                        // reader; only the element name tells them apart.
                                        o.@BaseUnit = this.Read16_UnitDescriptionType(false, true);
                                        paramsRead[2] = true;
                                    }
                                    else {
                                        if (((((object)(this.Reader.LocalName)) == ((object)(this.id18_ConversionUnits))) 
                                                    && (((object)(this.Reader.NamespaceURI)) == ((object)(this.id2_Item))))) {
                                            if ((a35_a_a != null)) {
                                                // ConversionUnits repeat as sibling elements, and
                                                // their file order is kept in the list.
                                                a35_a_a.Add(this.Read16_UnitDescriptionType(false, true));
                                            }
                                            else {
                                                this.Reader.Skip();
                                            }
                                        }
                                        else {
                                            UnknownNode(((object)(o)), ":Type, :PropertyName, :BaseUnit, :ConversionUnits");
                                        }
                                    }
                                }
                            }
                        }
                        else {
                            UnknownNode(((object)(o)), ":Type, :PropertyName, :BaseUnit, :ConversionUnits");
                        }
                        this.Reader.MoveToContent();
                        this.CheckReaderCount(ref whileIterations16, ref readerCount16);
                    }
                    ReadEndElement();
                    return o;
                }

                /// <summary>
                /// Reads a UnitDescription: the Unit enum and three format strings. Unit is
                /// converted by exact name, so an unknown or differently cased unit name throws and
                /// aborts the whole document.
                /// </summary>
                private Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerUnitDescriptionType Read16_UnitDescriptionType(bool isNullable, bool checkType) {
                    System.Xml.XmlQualifiedName xsiType = (checkType ? this.GetXsiType() : null);
                    bool isNull = false;
                    if ((isNullable == true)) {
                        isNull = this.ReadNull();
                    }
                    if ((((checkType == true) 
                                && (xsiType != null)) 
                                && ((((object)(xsiType.Name)) != ((object)(this.id19_UnitDescriptionType))) 
                                || (((object)(xsiType.Namespace)) != ((object)(this.id2_Item)))))) {
                        throw this.CreateUnknownTypeException(xsiType);
                    }
                    if ((isNull == true)) {
                        return null;
                    }
                    // Each BaseUnit or ConversionUnits element gets its own new object; members
                    // the element lacks keep their constructed values.
                    Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerUnitDescriptionType o = new Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerUnitDescriptionType();
                    // Four flags: Unit and the three format strings. None of these members
                    // repeats, so every flag can be set, and any later duplicate is reported as
                    // unknown.
                    bool[] paramsRead = new bool[4];
                    while (this.Reader.MoveToNextAttribute()) {
                        if ((this.IsXmlnsAttribute(this.Reader.Name) == false)) {
                            UnknownNode(((object)(o)));
                        }
                    }
                    this.Reader.MoveToElement();
                    // A self-closing BaseUnit yields an object whose Unit and format strings keep
                    // their constructed values. A UnitDescription element that lacks a Unit child
                    // does not throw; only an empty or unknown Unit text does.
                    if ((this.Reader.IsEmptyElement == true)) {
                        this.Reader.Skip();
                        return o;
                    }
                    this.Reader.ReadStartElement();
                    this.Reader.MoveToContent();
                    int whileIterations19 = 0;
                    int readerCount19 = this.ReaderCount;
                    while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                                && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                        if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                            if (((paramsRead[0] == false) 
                                        && ((((object)(this.Reader.LocalName)) == ((object)(this.id20_Unit))) 
                                        && (((object)(this.Reader.NamespaceURI)) == ((object)(this.id2_Item)))))) {
                                // The text is read first and then mapped. <Unit/> gives "", which
                                // has no mapping and throws.
                                o.@Unit = this.Read3_UnitEnum(this.Reader.ReadElementString());
                                paramsRead[0] = true;
                            }
                            else {
                                if (((paramsRead[1] == false) 
                                            && ((((object)(this.Reader.LocalName)) == ((object)(this.id21_FormatString))) 
                                            && (((object)(this.Reader.NamespaceURI)) == ((object)(this.id2_Item)))))) {
                                    // Format strings are kept exactly as read, whitespace
                                    // included; nothing here checks their syntax.
                                    o.@FormatString = this.Reader.ReadElementString();
                                    paramsRead[1] = true;
                                }
                                else {
                                    if (((paramsRead[2] == false) 
                                                && ((((object)(this.Reader.LocalName)) == ((object)(this.id22_MaskString))) 
                                                && (((object)(this.Reader.NamespaceURI)) == ((object)(this.id2_Item)))))) {
                                        o.@MaskString = this.Reader.ReadElementString();
                                        paramsRead[2] = true;
                                    }
                                    else {
                                        if (((paramsRead[3] == false) 
                                                    && ((((object)(this.Reader.LocalName)) == ((object)(this.id23_FirmwareFormatString))) 
                                                    && (((object)(this.Reader.NamespaceURI)) == ((object)(this.id2_Item)))))) {
                                            // FirmwareFormatString is the last of the four; a
                                            // second occurrence of any of them, after the first
                                            // has been read, goes to UnknownNode below.
                                            o.@FirmwareFormatString = this.Reader.ReadElementString();
                                            paramsRead[3] = true;
                                        }
                                        else {
                                            UnknownNode(((object)(o)), ":Unit, :FormatString, :MaskString, :FirmwareFormatString");
                                        }
                                    }
                                }
                            }
                        }
                        else {
                            UnknownNode(((object)(o)), ":Unit, :FormatString, :MaskString, :FirmwareFormatString");
                        }
                        this.Reader.MoveToContent();
                        this.CheckReaderCount(ref whileIterations19, ref readerCount19);
                    }
                    ReadEndElement();
                    return o;
                }

                /// <summary>
                /// Maps element text to UnitEnum by exact, case-sensitive name. The text is not
                /// trimmed, so " Time_s" or "time_s" throws. These names must stay identical to
                /// those in Write3_UnitEnum, or files written by this class stop loading.
                /// </summary>
                private Velvivel.IC.RCNet.TTEditor.UnitEnum Read3_UnitEnum(string s) {
                    switch (s) {
                        // The cases are sorted in ordinal order, in which uppercase letters come
                        // before the underscore and the underscore before lowercase: Pressure_MPa
                        // precedes Pressure_bar, and FlowRamp_ml_min2 precedes Flow_ml_min. The
                        // order does not change which case matches, but keeping it makes a missing
                        // text easy to spot.
                        case "Absorbance_AU":
                            return Velvivel.IC.RCNet.TTEditor.UnitEnum.Absorbance_AU;
                        case "Absorbance_mAU":
                            return Velvivel.IC.RCNet.TTEditor.UnitEnum.Absorbance_mAU;
                        case "Absorbance_mAU_cm":
                            return Velvivel.IC.RCNet.TTEditor.UnitEnum.Absorbance_mAU_cm;
                        case "Angstrom":
                            return Velvivel.IC.RCNet.TTEditor.UnitEnum.Angstrom;
                        case "Compress_1_GPa":
                            return Velvivel.IC.RCNet.TTEditor.UnitEnum.Compress_1_GPa;
                        case "Compress_1_bar":
                            return Velvivel.IC.RCNet.TTEditor.UnitEnum.Compress_1_bar;
                        case "Counts":
                            return Velvivel.IC.RCNet.TTEditor.UnitEnum.Counts;
                        case "Current_A":
                            return Velvivel.IC.RCNet.TTEditor.UnitEnum.Current_A;
                        case "Current_mA":
                            return Velvivel.IC.RCNet.TTEditor.UnitEnum.Current_mA;
                        case "Current_muA":
                            return Velvivel.IC.RCNet.TTEditor.UnitEnum.Current_muA;
                        case "FlowRamp_ml_min2":
                            return Velvivel.IC.RCNet.TTEditor.UnitEnum.FlowRamp_ml_min2;
                        case "Flow_ml_min":
                            return Velvivel.IC.RCNet.TTEditor.UnitEnum.Flow_ml_min;
                        case "Flow_mul_min":
                            return Velvivel.IC.RCNet.TTEditor.UnitEnum.Flow_mul_min;
                        case "Flow_nl_min":
                            return Velvivel.IC.RCNet.TTEditor.UnitEnum.Flow_nl_min;
                        case "Frequency_Hz":
                            return Velvivel.IC.RCNet.TTEditor.UnitEnum.Frequency_Hz;
                        case "Length_cm":
                            return Velvivel.IC.RCNet.TTEditor.UnitEnum.Length_cm;
                        case "Length_mm":
                            return Velvivel.IC.RCNet.TTEditor.UnitEnum.Length_mm;
                        case "Length_mum":
                            return Velvivel.IC.RCNet.TTEditor.UnitEnum.Length_mum;
                        case "Luminescence_LU":
                            return Velvivel.IC.RCNet.TTEditor.UnitEnum.Luminescence_LU;
                        case "Molarity_mM":
                            return Velvivel.IC.RCNet.TTEditor.UnitEnum.Molarity_mM;
                        case "NoUnit":
                            return Velvivel.IC.RCNet.TTEditor.UnitEnum.NoUnit;
                        case "Percent":
                            return Velvivel.IC.RCNet.TTEditor.UnitEnum.Percent;
                        case "Power_W":
                            return Velvivel.IC.RCNet.TTEditor.UnitEnum.Power_W;
                        case "Power_mW":
                            return Velvivel.IC.RCNet.TTEditor.UnitEnum.Power_mW;
                        case "Pressure_MPa":
                            return Velvivel.IC.RCNet.TTEditor.UnitEnum.Pressure_MPa;
                        case "Pressure_bar":
                            return Velvivel.IC.RCNet.TTEditor.UnitEnum.Pressure_bar;
                        case "Pressure_kPa":
                            return Velvivel.IC.RCNet.TTEditor.UnitEnum.Pressure_kPa;
                        case "Pressure_mbar":
                            return Velvivel.IC.RCNet.TTEditor.UnitEnum.Pressure_mbar;
                        case "Pressure_psi":
                            return Velvivel.IC.RCNet.TTEditor.UnitEnum.Pressure_psi;
                        case "RefractiveIndex_nRIU":
                            return Velvivel.IC.RCNet.TTEditor.UnitEnum.RefractiveIndex_nRIU;
                        case "Temperature_C":
                            return Velvivel.IC.RCNet.TTEditor.UnitEnum.Temperature_C;
                        case "Time_h":
                            return Velvivel.IC.RCNet.TTEditor.UnitEnum.Time_h;
                        case "Time_m":
                            return Velvivel.IC.RCNet.TTEditor.UnitEnum.Time_m;
                        case "Time_ms":
                            return Velvivel.IC.RCNet.TTEditor.UnitEnum.Time_ms;
                        case "Time_mus":
                            return Velvivel.IC.RCNet.TTEditor.UnitEnum.Time_mus;
                        case "Time_s":
                            return Velvivel.IC.RCNet.TTEditor.UnitEnum.Time_s;
                        case "Undefined":
                            return Velvivel.IC.RCNet.TTEditor.UnitEnum.Undefined;
                        case "Viscosity_cP":
                            return Velvivel.IC.RCNet.TTEditor.UnitEnum.Viscosity_cP;
                        case "Voltage_KV":
                            return Velvivel.IC.RCNet.TTEditor.UnitEnum.Voltage_KV;
                        case "Voltage_V":
                            return Velvivel.IC.RCNet.TTEditor.UnitEnum.Voltage_V;
                        case "Voltage_mV":
                            return Velvivel.IC.RCNet.TTEditor.UnitEnum.Voltage_mV;
                        case "Volume_l":
                            return Velvivel.IC.RCNet.TTEditor.UnitEnum.Volume_l;
                        case "Volume_ml":
                            return Velvivel.IC.RCNet.TTEditor.UnitEnum.Volume_ml;
                        case "Volume_mul":
                            return Velvivel.IC.RCNet.TTEditor.UnitEnum.Volume_mul;
                        case "Volume_nl":
                            return Velvivel.IC.RCNet.TTEditor.UnitEnum.Volume_nl;
                        case "Wavelength_nm":
                            return Velvivel.IC.RCNet.TTEditor.UnitEnum.Wavelength_nm;
                    }
                    // An unmatched name throws from inside the read. One bad unit therefore fails
                    // the whole file instead of falling back to Undefined.
                    throw this.CreateUnknownConstantException(s, typeof(Velvivel.IC.RCNet.TTEditor.UnitEnum));
                }

                /// <summary>
                /// Reads DefaultUnits. It has the same members as a ModuleUnits entry but its own
                /// xsi type name. UnitDefinition elements accumulate, and ModuleType is read once.
                /// </summary>
                private Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerUnitDictionaryType Read18_UnitDictionaryType(bool isNullable, bool checkType) {
                    System.Xml.XmlQualifiedName xsiType = (checkType ? this.GetXsiType() : null);
                    bool isNull = false;
                    if ((isNullable == true)) {
                        isNull = this.ReadNull();
                    }
                    if ((((checkType == true) 
                                && (xsiType != null)) 
                                && ((((object)(xsiType.Name)) != ((object)(this.id24_UnitDictionaryType))) 
                                || (((object)(xsiType.Namespace)) != ((object)(this.id2_Item)))))) {
                        throw this.CreateUnknownTypeException(xsiType);
                    }
                    if ((isNull == true)) {
                        return null;
                    }
                    // A new DefaultUnits object; its UnitDefinition list is prepared on the next
                    // lines so an element without definitions still gives an empty list.
                    Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerUnitDictionaryType o = new Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerUnitDictionaryType();
                    if ((o.@UnitDefinition == null)) {
                        o.@UnitDefinition = new System.Collections.Generic.List<Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerUnitDefinitionType>();
                    }
                    System.Collections.Generic.List<Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerUnitDefinitionType> a54_a_a = o.@UnitDefinition;
                    // Two flags: [0] stands for the repeating UnitDefinition list and is never
                    // set; [1] marks ModuleType, so only the first ModuleType is taken.
                    bool[] paramsRead = new bool[2];
                    while (this.Reader.MoveToNextAttribute()) {
                        if ((this.IsXmlnsAttribute(this.Reader.Name) == false)) {
                            UnknownNode(((object)(o)));
                        }
                    }
                    this.Reader.MoveToElement();
                    // A self-closing DefaultUnits yields an object with an empty UnitDefinition
                    // list; the writer produces that form when the list is empty and ModuleType is
                    // null.
                    if ((this.Reader.IsEmptyElement == true)) {
                        this.Reader.Skip();
                        return o;
                    }
                    this.Reader.ReadStartElement();
                    this.Reader.MoveToContent();
                    int whileIterations23 = 0;
                    int readerCount23 = this.ReaderCount;
                    while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                                && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                        if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                            if (((((object)(this.Reader.LocalName)) == ((object)(this.id12_UnitDefinition))) 
                                        && (((object)(this.Reader.NamespaceURI)) == ((object)(this.id2_Item))))) {
                                if ((a54_a_a != null)) {
                                    // UnitDefinition elements here go to the same reader used for
                                    // ModuleUnits entries.
                                    a54_a_a.Add(this.Read17_UnitDefinitionType(false, true));
                                }
                                else {
                                    this.Reader.Skip();
                                }
                            }
                            else {
                                // ModuleType is taken once; <ModuleType/> gives an empty string,
                                // and a second ModuleType element is reported as unknown.
                                if (((paramsRead[1] == false) 
                                            && ((((object)(this.Reader.LocalName)) == ((object)(this.id13_ModuleType))) 
                                            && (((object)(this.Reader.NamespaceURI)) == ((object)(this.id2_Item)))))) {
                                    o.@ModuleType = this.Reader.ReadElementString();
                                    paramsRead[1] = true;
                                }
                                else {
                                    UnknownNode(((object)(o)), ":UnitDefinition, :ModuleType");
                                }
                            }
                        }
                        else {
                            UnknownNode(((object)(o)), ":UnitDefinition, :ModuleType");
                        }
                        this.Reader.MoveToContent();
                        this.CheckReaderCount(ref whileIterations23, ref readerCount23);
                    }
                    ReadEndElement();
                    return o;
                }

                /// <summary>
                /// Reads one DeviceCapability and picks the concrete type from xsi:type.
                /// LCDeviceCapabilityBaseType and FlexCubeDeviceCapabilityType go to their own
                /// readers. No xsi:type, or DeviceCapabilityBaseType, reads the base members only.
                /// Any other xsi:type throws.
                /// </summary>
                private Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerDeviceCapabilityBaseType Read9_DeviceCapabilityBaseType(bool isNullable, bool checkType) {
                    // The result is always typed as the base, so code walking the DeviceCapability
                    // list has to test each entry's runtime type to reach the LC or FlexCube
                    // members.
                    System.Xml.XmlQualifiedName xsiType = (checkType ? this.GetXsiType() : null);
                    bool isNull = false;
                    if ((isNullable == true)) {
                        isNull = this.ReadNull();
                    }
                    if ((((checkType == true) 
                                && (xsiType != null)) 
                                && ((((object)(xsiType.Name)) != ((object)(this.id25_DeviceCapabilityBaseType))) 
                                || (((object)(xsiType.Namespace)) != ((object)(this.id2_Item)))))) {
                        // Both the name and the empty namespace must match. An xsi:type written
                        // with a prefix bound to some other namespace fails this test and the
                        // FlexCube test, and reaches the throw.
                        if (((((object)(xsiType.Name)) == ((object)(this.id26_LCDeviceCapabilityBaseType))) 
                                    && (((object)(xsiType.Namespace)) == ((object)(this.id2_Item))))) {
                            // checkType is false because the xsi:type was just tested. Passing
                            // true would make the derived reader compare it again against its own
                            // name only.
                            return this.Read12_LCDeviceCapabilityBaseType(isNullable, false);
                        }
                        if (((((object)(xsiType.Name)) == ((object)(this.id27_FlexCubeDeviceCapabilityType))) 
                                    && (((object)(xsiType.Namespace)) == ((object)(this.id2_Item))))) {
                            // FlexCube entries go straight to their own reader without passing
                            // through the LC reader, which could also route them there.
                            return this.Read15_FlexCubeDeviceCapabilityType(isNullable, false);
                        }
                        // An xsi:type outside this set throws, so one capability of an unknown
                        // type makes the whole file unreadable.
                        throw this.CreateUnknownTypeException(xsiType);
                    }
                    if ((isNull == true)) {
                        return null;
                    }
                    // The trace lists are created before reading, so a capability without traces
                    // still has four empty lists.
                    Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerDeviceCapabilityBaseType o = new Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerDeviceCapabilityBaseType();
                    if ((o.@ChromTraces == null)) {
                        o.@ChromTraces = new System.Collections.Generic.List<Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerSignalProperties>();
                    }
                    System.Collections.Generic.List<Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerSignalProperties> a6_a_a = o.@ChromTraces;
                    if ((o.@AuxTraces == null)) {
                        o.@AuxTraces = new System.Collections.Generic.List<Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerSignalProperties>();
                    }
                    System.Collections.Generic.List<Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerSignalProperties> a6_a_a_a = o.@AuxTraces;
                    if ((o.@MonitorTraces == null)) {
                        o.@MonitorTraces = new System.Collections.Generic.List<Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerSignalProperties>();
                    }
                    System.Collections.Generic.List<Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerSignalProperties> a6_a_a_a_a = o.@MonitorTraces;
                    if ((o.@ExpectedTraces == null)) {
                        o.@ExpectedTraces = new System.Collections.Generic.List<Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerExpectedTracesProperties>();
                    }
                    System.Collections.Generic.List<Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerExpectedTracesProperties> a7_a_a_a_a_a = o.@ExpectedTraces;
                    // Eight slots follow member order. [2..5] belong to the four trace lists and
                    // are never set, because those elements repeat.
                    bool[] paramsRead = new bool[8];
                    // Attributes on a capability element carry no data for it; each one other than
                    // a namespace declaration is reported and ignored.
                    while (this.Reader.MoveToNextAttribute()) {
                        if ((this.IsXmlnsAttribute(this.Reader.Name) == false)) {
                            UnknownNode(((object)(o)));
                        }
                    }
                    this.Reader.MoveToElement();
                    // A self-closing capability element yields a base entry with four empty trace
                    // lists and all single members as constructed.
                    if ((this.Reader.IsEmptyElement == true)) {
                        this.Reader.Skip();
                        return o;
                    }
                    this.Reader.ReadStartElement();
                    this.Reader.MoveToContent();
                    int whileIterations30 = 0;
                    int readerCount30 = this.ReaderCount;
                    while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                                && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                        if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                            // ModuleType is taken from its first occurrence; a second ModuleType
                            // element is reported as unknown, like a repeat of any other single
                            // member.
                            if (((paramsRead[0] == false) 
                                        && ((((object)(this.Reader.LocalName)) == ((object)(this.id13_ModuleType))) 
                                        && (((object)(this.Reader.NamespaceURI)) == ((object)(this.id2_Item)))))) {
                                o.@ModuleType = this.Reader.ReadElementString();
                                paramsRead[0] = true;
                            }
                            else {
                                if (((paramsRead[1] == false) 
                                            && ((((object)(this.Reader.LocalName)) == ((object)(this.id28_XMLResources))) 
                                            && (((object)(this.Reader.NamespaceURI)) == ((object)(this.id2_Item)))))) {
                                    // XMLResources is read once; a second XMLResources element is
                                    // reported as unknown.
                                    o.@XMLResources = this.Read2_XMLResourcesType(false, true);
                                    paramsRead[1] = true;
                                }
                                else {
                                    // ChromTraces, AuxTraces and MonitorTraces are separate lists
                                    // told apart only by element name; a trace under AuxTraces
                                    // never lands in ChromTraces, whatever its content.
                                    if (((((object)(this.Reader.LocalName)) == ((object)(this.id29_ChromTraces))) 
                                                && (((object)(this.Reader.NamespaceURI)) == ((object)(this.id2_Item))))) {
                                        if ((a6_a_a != null)) {
                                            // Chrom, Aux and Monitor traces share the trace
                                            // reader, and each may carry xsi:type
                                            // SpectrumProperties.
                                            a6_a_a.Add(this.Read6_SignalProperties(false, true));
                                        }
                                        else {
                                            this.Reader.Skip();
                                        }
                                    }
                                    else {
                                        if (((((object)(this.Reader.LocalName)) == ((object)(this.id30_AuxTraces))) 
                                                    && (((object)(this.Reader.NamespaceURI)) == ((object)(this.id2_Item))))) {
                                            if ((a6_a_a_a != null)) {
                                                a6_a_a_a.Add(this.Read6_SignalProperties(false, true));
                                            }
                                            else {
                                                this.Reader.Skip();
                                            }
                                        }
                                        else {
                                            if (((((object)(this.Reader.LocalName)) == ((object)(this.id31_MonitorTraces))) 
                                                        && (((object)(this.Reader.NamespaceURI)) == ((object)(this.id2_Item))))) {
                                                if ((a6_a_a_a_a != null)) {
                                                    a6_a_a_a_a.Add(this.Read6_SignalProperties(false, true));
                                                }
                                                else {
                                                    this.Reader.Skip();
                                                }
                                            }
                                            else {
                                                // ExpectedTraces entries are read by Read8, which
                                                // accepts no derived xsi:type; an ExpectedTraces
                                                // element with any other xsi:type throws.
                                                if (((((object)(this.Reader.LocalName)) == ((object)(this.id32_ExpectedTraces))) 
                                                            && (((object)(this.Reader.NamespaceURI)) == ((object)(this.id2_Item))))) {
                                                    if ((a7_a_a_a_a_a != null)) {
                                                        // Each ExpectedTraces element appends one entry in
                                                        // file order; a self-closing one appends an entry
                                                        // with constructed values rather than being skipped.
                                                        a7_a_a_a_a_a.Add(this.Read8_ExpectedTracesProperties(false, true));
                                                    }
                                                    else {
                                                        this.Reader.Skip();
                                                    }
                                                }
                                                else {
                                                    // ModuleShortName is raw text; when the element is
                                                    // absent the member keeps its constructed value,
                                                    // which the writer then saves as if it had been
                                                    // read.
                                                    if (((paramsRead[6] == false) 
                                                                && ((((object)(this.Reader.LocalName)) == ((object)(this.id33_ModuleShortName))) 
                                                                && (((object)(this.Reader.NamespaceURI)) == ((object)(this.id2_Item)))))) {
                                                        o.@ModuleShortName = this.Reader.ReadElementString();
                                                        paramsRead[6] = true;
                                                    }
                                                    else {
                                                        if (((paramsRead[7] == false) 
                                                                    && ((((object)(this.Reader.LocalName)) == ((object)(this.id34_MaxTimeTableEntries))) 
                                                                    && (((object)(this.Reader.NamespaceURI)) == ((object)(this.id2_Item)))))) {
                                                            // An empty MaxTimeTableEntries element, or text that
                                                            // is not an integer, throws: "50" gives 50, "50.0"
                                                            // fails.
                                                            o.@MaxTimeTableEntries = System.Xml.XmlConvert.ToInt32(this.Reader.ReadElementString());
                                                            paramsRead[7] = true;
                                                        }
                                                        else {
                                                            UnknownNode(((object)(o)), ":ModuleType, :XMLResources, :ChromTraces, :AuxTraces, :MonitorTraces, :ExpectedTraces, :ModuleShortName, :MaxTimeTableEntries");
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else {
                            UnknownNode(((object)(o)), ":ModuleType, :XMLResources, :ChromTraces, :AuxTraces, :MonitorTraces, :ExpectedTraces, :ModuleShortName, :MaxTimeTableEntries");
                        }
                        this.Reader.MoveToContent();
                        this.CheckReaderCount(ref whileIterations30, ref readerCount30);
                    }
                    // The capability's end tag is consumed here, and the caller's loop resumes at
                    // the next DeviceCapability or other root child.
                    ReadEndElement();
                    return o;
                }

                /// <summary>
                /// Reads one ExpectedTraces entry. All seven members are single, so each is taken
                /// from its first occurrence only.
                /// </summary>
                private Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerExpectedTracesProperties Read8_ExpectedTracesProperties(bool isNullable, bool checkType) {
                    System.Xml.XmlQualifiedName xsiType = (checkType ? this.GetXsiType() : null);
                    bool isNull = false;
                    if ((isNullable == true)) {
                        isNull = this.ReadNull();
                    }
                    if ((((checkType == true) 
                                && (xsiType != null)) 
                                && ((((object)(xsiType.Name)) != ((object)(this.id35_ExpectedTracesProperties))) 
                                || (((object)(xsiType.Namespace)) != ((object)(this.id2_Item)))))) {
                        throw this.CreateUnknownTypeException(xsiType);
                    }
                    if ((isNull == true)) {
                        return null;
                    }
                    // A new object per ExpectedTraces element, with no lists to prepare; absent
                    // members keep their constructed values.
                    Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerExpectedTracesProperties o = new Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerExpectedTracesProperties();
                    bool[] paramsRead = new bool[7];
                    while (this.Reader.MoveToNextAttribute()) {
                        if ((this.IsXmlnsAttribute(this.Reader.Name) == false)) {
                            UnknownNode(((object)(o)));
                        }
                    }
                    this.Reader.MoveToElement();
                    // A self-closing ExpectedTraces gives an entry with only constructed values.
                    // Written again, its TraceRampType and YAxisUnit go through the writer's enum
                    // maps, which throw if those constructed values have no text.
                    if ((this.Reader.IsEmptyElement == true)) {
                        this.Reader.Skip();
                        return o;
                    }
                    this.Reader.ReadStartElement();
                    this.Reader.MoveToContent();
                    int whileIterations33 = 0;
                    int readerCount33 = this.ReaderCount;
                    while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                                && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                        if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                            if (((paramsRead[0] == false) 
                                        && ((((object)(this.Reader.LocalName)) == ((object)(this.id36_TTEntryType))) 
                                        && (((object)(this.Reader.NamespaceURI)) == ((object)(this.id2_Item)))))) {
                                // The three leading strings are read as raw text with no check of
                                // what they name; each keeps its first occurrence.
                                o.@TTEntryType = this.Reader.ReadElementString();
                                paramsRead[0] = true;
                            }
                            else {
                                if (((paramsRead[1] == false) 
                                            && ((((object)(this.Reader.LocalName)) == ((object)(this.id37_TTEntryProperty))) 
                                            && (((object)(this.Reader.NamespaceURI)) == ((object)(this.id2_Item)))))) {
                                    o.@TTEntryProperty = this.Reader.ReadElementString();
                                    paramsRead[1] = true;
                                }
                                else {
                                    if (((paramsRead[2] == false) 
                                                && ((((object)(this.Reader.LocalName)) == ((object)(this.id38_MethodProperty_Home))) 
                                                && (((object)(this.Reader.NamespaceURI)) == ((object)(this.id2_Item)))))) {
                                        o.@MethodProperty_Home = this.Reader.ReadElementString();
                                        paramsRead[2] = true;
                                    }
                                    else {
                                        if (((paramsRead[3] == false) 
                                                    && ((((object)(this.Reader.LocalName)) == ((object)(this.id39_TraceRampType))) 
                                                    && (((object)(this.Reader.NamespaceURI)) == ((object)(this.id2_Item)))))) {
                                            // TraceRampType accepts exactly "RampUp" or "StepUp".
                                            o.@TraceRampType = this.Read7_Item(this.Reader.ReadElementString());
                                            paramsRead[3] = true;
                                        }
                                        else {
                                            if (((paramsRead[4] == false) 
                                                        && ((((object)(this.Reader.LocalName)) == ((object)(this.id40_TraceName))) 
                                                        && (((object)(this.Reader.NamespaceURI)) == ((object)(this.id2_Item)))))) {
                                                // TraceName is matched through id40_TraceName, the
                                                // same atomized name the two trace readers use.
                                                o.@TraceName = this.Reader.ReadElementString();
                                                paramsRead[4] = true;
                                            }
                                            else {
                                                if (((paramsRead[5] == false) 
                                                            && ((((object)(this.Reader.LocalName)) == ((object)(this.id41_YAxisUnit))) 
                                                            && (((object)(this.Reader.NamespaceURI)) == ((object)(this.id2_Item)))))) {
                                                    // YAxisUnit uses the same exact-name unit map as
                                                    // UnitDescription.
                                                    o.@YAxisUnit = this.Read3_UnitEnum(this.Reader.ReadElementString());
                                                    paramsRead[5] = true;
                                                }
                                                else {
                                                    if (((paramsRead[6] == false) 
                                                                && ((((object)(this.Reader.LocalName)) == ((object)(this.id42_YAxisMultiplier))) 
                                                                && (((object)(this.Reader.NamespaceURI)) == ((object)(this.id2_Item)))))) {
                                                        o.@YAxisMultiplier = System.Xml.XmlConvert.ToDouble(this.Reader.ReadElementString());
                                                        paramsRead[6] = true;
                                                    }
                                                    else {
                                                        UnknownNode(((object)(o)), ":TTEntryType, :TTEntryProperty, :MethodProperty_Home, :TraceRampType, :TraceName, :YAxisUnit, :YAxisMultiplier");
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else {
                            UnknownNode(((object)(o)), ":TTEntryType, :TTEntryProperty, :MethodProperty_Home, :TraceRampType, :TraceName, :YAxisUnit, :YAxisMultiplier");
                        }
                        this.Reader.MoveToContent();
                        this.CheckReaderCount(ref whileIterations33, ref readerCount33);
                    }
                    ReadEndElement();
                    return o;
                }

                /// <summary>
                /// Exact-text map for the ramp type. Only two values exist; any other text throws.
                /// </summary>
                private Velvivel.IC.RCNet.TTEditor.SerializerExpectedTracesPropertiesTraceRampType Read7_Item(string s) {
                    // s comes from ReadElementString, so it is a string; an empty TraceRampType
                    // element gives "", which matches neither text and throws.
                    if ((s == "RampUp")) {
                        return Velvivel.IC.RCNet.TTEditor.SerializerExpectedTracesPropertiesTraceRampType.RampUp;
                    }
                    if ((s == "StepUp")) {
                        return Velvivel.IC.RCNet.TTEditor.SerializerExpectedTracesPropertiesTraceRampType.StepUp;
                    }
                    // The exception names the text and the enum type; nothing in this class
                    // catches it, so it ends the whole read.
                    throw this.CreateUnknownConstantException(s, typeof(Velvivel.IC.RCNet.TTEditor.SerializerExpectedTracesPropertiesTraceRampType));
                }

                /// <summary>
                /// Reads one trace entry. An xsi:type of SpectrumProperties hands over to the
                /// spectrum reader, which accepts the same nine members plus five more. With no
                /// xsi:type, plain SignalProperties is read and any spectrum member is reported as
                /// unknown.
                /// </summary>
                private Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerSignalProperties Read6_SignalProperties(bool isNullable, bool checkType) {
                    // Each trace element is read with checkType true, so its xsi:type alone
                    // decides between a plain trace and a spectrum trace.
                    System.Xml.XmlQualifiedName xsiType = (checkType ? this.GetXsiType() : null);
                    bool isNull = false;
                    if ((isNullable == true)) {
                        isNull = this.ReadNull();
                    }
                    if ((((checkType == true) 
                                && (xsiType != null)) 
                                && ((((object)(xsiType.Name)) != ((object)(this.id43_SignalProperties))) 
                                || (((object)(xsiType.Namespace)) != ((object)(this.id2_Item)))))) {
                        // SpectrumProperties is the only derived xsi:type accepted, so each trace
                        // list holds plain SignalProperties objects, SpectrumProperties objects,
                        // or a mix of both.
                        if (((((object)(xsiType.Name)) == ((object)(this.id44_SpectrumProperties))) 
                                    && (((object)(xsiType.Namespace)) == ((object)(this.id2_Item))))) {
                            return this.Read5_SpectrumProperties(isNullable, false);
                        }
                        // Any other xsi:type, including one naming a capability type, throws and
                        // ends the read.
                        throw this.CreateUnknownTypeException(xsiType);
                    }
                    if ((isNull == true)) {
                        return null;
                    }
                    Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerSignalProperties o = new Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerSignalProperties();
                    // Nine flags, one per member from RawdataChannel to SignalIndex in the
                    // writer's order; every member is single, so each flag can be set.
                    bool[] paramsRead = new bool[9];
                    while (this.Reader.MoveToNextAttribute()) {
                        if ((this.IsXmlnsAttribute(this.Reader.Name) == false)) {
                            UnknownNode(((object)(o)));
                        }
                    }
                    this.Reader.MoveToElement();
                    // A self-closing trace element gives a trace whose members all keep their
                    // constructed values and whose Specified flags stay clear, so saving it again
                    // writes RawdataChannel, any non-null names, YAxisUnit and YAxisMultiplier,
                    // and nothing else.
                    if ((this.Reader.IsEmptyElement == true)) {
                        this.Reader.Skip();
                        return o;
                    }
                    this.Reader.ReadStartElement();
                    this.Reader.MoveToContent();
                    int whileIterations45 = 0;
                    int readerCount45 = this.ReaderCount;
                    while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                                && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                        if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                            if (((paramsRead[0] == false) 
                                        && ((((object)(this.Reader.LocalName)) == ((object)(this.id45_RawdataChannel))) 
                                        && (((object)(this.Reader.NamespaceURI)) == ((object)(this.id2_Item)))))) {
                                // RawdataChannel has no Specified flag. When absent, the member
                                // keeps its constructed value, while the writer always writes it.
                                o.@RawdataChannel = System.Xml.XmlConvert.ToInt32(this.Reader.ReadElementString());
                                paramsRead[0] = true;
                            }
                            else {
                                if (((paramsRead[1] == false) 
                                            && ((((object)(this.Reader.LocalName)) == ((object)(this.id46_TraceType))) 
                                            && (((object)(this.Reader.NamespaceURI)) == ((object)(this.id2_Item)))))) {
                                    // The Specified flag is set before the value is parsed. If
                                    // parsing throws, the whole read fails, so no object with a
                                    // set flag and an unparsed value is returned.
                                    o.@TraceTypeSpecified = true;
                                    o.@TraceType = System.Xml.XmlConvert.ToInt32(this.Reader.ReadElementString());
                                    paramsRead[1] = true;
                                }
                                else {
                                    // DetectorName and TraceName are raw text; an empty
                                    // DetectorName element gives an empty string, which the writer
                                    // later writes back as an empty element rather than leaving it
                                    // out.
                                    if (((paramsRead[2] == false) 
                                                && ((((object)(this.Reader.LocalName)) == ((object)(this.id47_DetectorName))) 
                                                && (((object)(this.Reader.NamespaceURI)) == ((object)(this.id2_Item)))))) {
                                        o.@DetectorName = this.Reader.ReadElementString();
                                        paramsRead[2] = true;
                                    }
                                    else {
                                        if (((paramsRead[3] == false) 
                                                    && ((((object)(this.Reader.LocalName)) == ((object)(this.id40_TraceName))) 
                                                    && (((object)(this.Reader.NamespaceURI)) == ((object)(this.id2_Item)))))) {
                                            o.@TraceName = this.Reader.ReadElementString();
                                            paramsRead[3] = true;
                                        }
                                        else {
                                            // YAxisUnit goes through the exact-name unit map; a
                                            // trace with an unknown unit text ends the whole read,
                                            // not just this trace.
                                            if (((paramsRead[4] == false) 
                                                        && ((((object)(this.Reader.LocalName)) == ((object)(this.id41_YAxisUnit))) 
                                                        && (((object)(this.Reader.NamespaceURI)) == ((object)(this.id2_Item)))))) {
                                                o.@YAxisUnit = this.Read3_UnitEnum(this.Reader.ReadElementString());
                                                paramsRead[4] = true;
                                            }
                                            else {
                                                if (((paramsRead[5] == false) 
                                                            && ((((object)(this.Reader.LocalName)) == ((object)(this.id42_YAxisMultiplier))) 
                                                            && (((object)(this.Reader.NamespaceURI)) == ((object)(this.id2_Item)))))) {
                                                    // YAxisMultiplier has no Specified flag; "1000"
                                                    // gives 1000.0 and " 2.5 " gives 2.5, since
                                                    // XmlConvert trims surrounding whitespace before
                                                    // parsing.
                                                    o.@YAxisMultiplier = System.Xml.XmlConvert.ToDouble(this.Reader.ReadElementString());
                                                    paramsRead[5] = true;
                                                }
                                                else {
                                                    if (((paramsRead[6] == false) 
                                                                && ((((object)(this.Reader.LocalName)) == ((object)(this.id48_CollectTrace))) 
                                                                && (((object)(this.Reader.NamespaceURI)) == ((object)(this.id2_Item)))))) {
                                                        o.@CollectTraceSpecified = true;
                                                        // XmlConvert.ToBoolean trims whitespace, then
                                                        // accepts only "true", "false", "1" and "0". "True"
                                                        // or "yes" throws.
                                                        o.@CollectTrace = System.Xml.XmlConvert.ToBoolean(this.Reader.ReadElementString());
                                                        paramsRead[6] = true;
                                                    }
                                                    else {
                                                        if (((paramsRead[7] == false) 
                                                                    && ((((object)(this.Reader.LocalName)) == ((object)(this.id49_SampleInterval))) 
                                                                    && (((object)(this.Reader.NamespaceURI)) == ((object)(this.id2_Item)))))) {
                                                            o.@SampleIntervalSpecified = true;
                                                            // SampleInterval is stored as read; nothing here
                                                            // checks that it is positive or finite.
                                                            o.@SampleInterval = System.Xml.XmlConvert.ToDouble(this.Reader.ReadElementString());
                                                            paramsRead[7] = true;
                                                        }
                                                        else {
                                                            // SignalIndex parses with XmlConvert.ToInt32, which
                                                            // allows a leading sign and surrounding whitespace:
                                                            // "+3" and " 3 " both give 3, while "0x3" throws.
                                                            if (((paramsRead[8] == false) 
                                                                        && ((((object)(this.Reader.LocalName)) == ((object)(this.id50_SignalIndex))) 
                                                                        && (((object)(this.Reader.NamespaceURI)) == ((object)(this.id2_Item)))))) {
                                                                o.@SignalIndexSpecified = true;
                                                                o.@SignalIndex = System.Xml.XmlConvert.ToInt32(this.Reader.ReadElementString());
                                                                paramsRead[8] = true;
                                                            }
                                                            else {
                                                                UnknownNode(((object)(o)), ":RawdataChannel, :TraceType, :DetectorName, :TraceName, :YAxisUnit, :YAxisMultiplier, :CollectTrace, :SampleInterval, :SignalIndex");
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else {
                            UnknownNode(((object)(o)), ":RawdataChannel, :TraceType, :DetectorName, :TraceName, :YAxisUnit, :YAxisMultiplier, :CollectTrace, :SampleInterval, :SignalIndex");
                        }
                        this.Reader.MoveToContent();
                        this.CheckReaderCount(ref whileIterations45, ref readerCount45);
                    }
                    ReadEndElement();
                    return o;
                }

                /// <summary>
                /// Reads a SpectrumProperties trace: fourteen single members in any order.
                /// X2AxisUnit, X2AxisMultiplier and SpectrumType are optional and carry Specified
                /// flags. XAxisUnit and XAxisMultiplier do not, so when absent they keep their
                /// constructed values.
                /// </summary>
                private Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerSpectrumProperties Read5_SpectrumProperties(bool isNullable, bool checkType) {
                    System.Xml.XmlQualifiedName xsiType = (checkType ? this.GetXsiType() : null);
                    bool isNull = false;
                    if ((isNullable == true)) {
                        isNull = this.ReadNull();
                    }
                    if ((((checkType == true) 
                                && (xsiType != null)) 
                                && ((((object)(xsiType.Name)) != ((object)(this.id44_SpectrumProperties))) 
                                || (((object)(xsiType.Namespace)) != ((object)(this.id2_Item)))))) {
                        throw this.CreateUnknownTypeException(xsiType);
                    }
                    if ((isNull == true)) {
                        return null;
                    }
                    // A spectrum trace object; the trace lists hold it through the
                    // SignalProperties type that Read6 returns.
                    Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerSpectrumProperties o = new Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerSpectrumProperties();
                    // Fourteen flags: [0..8] for the trace members in Read6's order, [9] and [10]
                    // for the X axis, [11] and [12] for the second X axis and [13] for
                    // SpectrumType.
                    bool[] paramsRead = new bool[14];
                    while (this.Reader.MoveToNextAttribute()) {
                        if ((this.IsXmlnsAttribute(this.Reader.Name) == false)) {
                            UnknownNode(((object)(o)));
                        }
                    }
                    this.Reader.MoveToElement();
                    // A self-closing spectrum trace keeps every member as constructed with all
                    // flags clear; on the next save XAxisUnit and XAxisMultiplier are written
                    // anyway, since they have no flag.
                    if ((this.Reader.IsEmptyElement == true)) {
                        this.Reader.Skip();
                        return o;
                    }
                    this.Reader.ReadStartElement();
                    this.Reader.MoveToContent();
                    int whileIterations48 = 0;
                    int readerCount48 = this.ReaderCount;
                    while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                                && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                        if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                            // The branches for slots 0 to 8 copy Read6 branch for branch, so a
                            // trace member added there must be added here too, or spectrum traces
                            // will report it as unknown.
                            if (((paramsRead[0] == false) 
                                        && ((((object)(this.Reader.LocalName)) == ((object)(this.id45_RawdataChannel))) 
                                        && (((object)(this.Reader.NamespaceURI)) == ((object)(this.id2_Item)))))) {
                                o.@RawdataChannel = System.Xml.XmlConvert.ToInt32(this.Reader.ReadElementString());
                                paramsRead[0] = true;
                            }
                            else {
                                if (((paramsRead[1] == false) 
                                            && ((((object)(this.Reader.LocalName)) == ((object)(this.id46_TraceType))) 
                                            && (((object)(this.Reader.NamespaceURI)) == ((object)(this.id2_Item)))))) {
                                    o.@TraceTypeSpecified = true;
                                    o.@TraceType = System.Xml.XmlConvert.ToInt32(this.Reader.ReadElementString());
                                    paramsRead[1] = true;
                                }
                                else {
                                    if (((paramsRead[2] == false) 
                                                && ((((object)(this.Reader.LocalName)) == ((object)(this.id47_DetectorName))) 
                                                && (((object)(this.Reader.NamespaceURI)) == ((object)(this.id2_Item)))))) {
                                        o.@DetectorName = this.Reader.ReadElementString();
                                        paramsRead[2] = true;
                                    }
                                    else {
                                        if (((paramsRead[3] == false) 
                                                    && ((((object)(this.Reader.LocalName)) == ((object)(this.id40_TraceName))) 
                                                    && (((object)(this.Reader.NamespaceURI)) == ((object)(this.id2_Item)))))) {
                                            o.@TraceName = this.Reader.ReadElementString();
                                            paramsRead[3] = true;
                                        }
                                        else {
                                            if (((paramsRead[4] == false) 
                                                        && ((((object)(this.Reader.LocalName)) == ((object)(this.id41_YAxisUnit))) 
                                                        && (((object)(this.Reader.NamespaceURI)) == ((object)(this.id2_Item)))))) {
                                                // All three unit members of a spectrum trace,
                                                // YAxisUnit here and XAxisUnit and X2AxisUnit below,
                                                // use the same exact-name map, so one unknown unit
                                                // text anywhere in the trace ends the read.
                                                o.@YAxisUnit = this.Read3_UnitEnum(this.Reader.ReadElementString());
                                                paramsRead[4] = true;
                                            }
                                            else {
                                                if (((paramsRead[5] == false) 
                                                            && ((((object)(this.Reader.LocalName)) == ((object)(this.id42_YAxisMultiplier))) 
                                                            && (((object)(this.Reader.NamespaceURI)) == ((object)(this.id2_Item)))))) {
                                                    o.@YAxisMultiplier = System.Xml.XmlConvert.ToDouble(this.Reader.ReadElementString());
                                                    paramsRead[5] = true;
                                                }
                                                else {
                                                    if (((paramsRead[6] == false) 
                                                                && ((((object)(this.Reader.LocalName)) == ((object)(this.id48_CollectTrace))) 
                                                                && (((object)(this.Reader.NamespaceURI)) == ((object)(this.id2_Item)))))) {
                                                        o.@CollectTraceSpecified = true;
                                                        o.@CollectTrace = System.Xml.XmlConvert.ToBoolean(this.Reader.ReadElementString());
                                                        paramsRead[6] = true;
                                                    }
                                                    else {
                                                        if (((paramsRead[7] == false) 
                                                                    && ((((object)(this.Reader.LocalName)) == ((object)(this.id49_SampleInterval))) 
                                                                    && (((object)(this.Reader.NamespaceURI)) == ((object)(this.id2_Item)))))) {
                                                            o.@SampleIntervalSpecified = true;
                                                            o.@SampleInterval = System.Xml.XmlConvert.ToDouble(this.Reader.ReadElementString());
                                                            paramsRead[7] = true;
                                                        }
                                                        else {
                                                            if (((paramsRead[8] == false) 
                                                                        && ((((object)(this.Reader.LocalName)) == ((object)(this.id50_SignalIndex))) 
                                                                        && (((object)(this.Reader.NamespaceURI)) == ((object)(this.id2_Item)))))) {
                                                                o.@SignalIndexSpecified = true;
                                                                o.@SignalIndex = System.Xml.XmlConvert.ToInt32(this.Reader.ReadElementString());
                                                                paramsRead[8] = true;
                                                            }
                                                            else {
                                                                if (((paramsRead[9] == false) 
                                                                            && ((((object)(this.Reader.LocalName)) == ((object)(this.id51_XAxisUnit))) 
                                                                            && (((object)(this.Reader.NamespaceURI)) == ((object)(this.id2_Item)))))) {
                                                                    // XAxisUnit goes through the same exact-name unit
                                                                    // map, so an unknown name throws.
                                                                    o.@XAxisUnit = this.Read3_UnitEnum(this.Reader.ReadElementString());
                                                                    paramsRead[9] = true;
                                                                }
                                                                else {
                                                                    if (((paramsRead[10] == false) 
                                                                                && ((((object)(this.Reader.LocalName)) == ((object)(this.id52_XAxisMultiplier))) 
                                                                                && (((object)(this.Reader.NamespaceURI)) == ((object)(this.id2_Item)))))) {
                                                                        o.@XAxisMultiplier = System.Xml.XmlConvert.ToDouble(this.Reader.ReadElementString());
                                                                        paramsRead[10] = true;
                                                                    }
                                                                    else {
                                                                        if (((paramsRead[11] == false) 
                                                                                    && ((((object)(this.Reader.LocalName)) == ((object)(this.id53_X2AxisUnit))) 
                                                                                    && (((object)(this.Reader.NamespaceURI)) == ((object)(this.id2_Item)))))) {
                                                                            o.@X2AxisUnitSpecified = true;
                                                                            // The flag is set before mapping; an unknown unit
                                                                            // throws and the object is discarded.
                                                                            o.@X2AxisUnit = this.Read3_UnitEnum(this.Reader.ReadElementString());
                                                                            paramsRead[11] = true;
                                                                        }
                                                                        else {
                                                                            // X2AxisMultiplier sets its flag before parsing;
                                                                            // "0.5" gives 0.5 with the flag set, and an empty
                                                                            // element throws.
                                                                            if (((paramsRead[12] == false) 
                                                                                        && ((((object)(this.Reader.LocalName)) == ((object)(this.id54_X2AxisMultiplier))) 
                                                                                        && (((object)(this.Reader.NamespaceURI)) == ((object)(this.id2_Item)))))) {
                                                                                o.@X2AxisMultiplierSpecified = true;
                                                                                o.@X2AxisMultiplier = System.Xml.XmlConvert.ToDouble(this.Reader.ReadElementString());
                                                                                paramsRead[12] = true;
                                                                            }
                                                                            else {
                                                                                if (((paramsRead[13] == false) 
                                                                                            && ((((object)(this.Reader.LocalName)) == ((object)(this.id55_SpectrumType))) 
                                                                                            && (((object)(this.Reader.NamespaceURI)) == ((object)(this.id2_Item)))))) {
                                                                                    o.@SpectrumTypeSpecified = true;
                                                                                    // The accepted texts are "2DSpectrum" and
                                                                                    // "3DSpectrum", not the enum member names.
                                                                                    o.@SpectrumType = this.Read4_SpectrumTypeEnum(this.Reader.ReadElementString());
                                                                                    paramsRead[13] = true;
                                                                                }
                                                                                else {
                                                                                    UnknownNode(((object)(o)), ":RawdataChannel, :TraceType, :DetectorName, :TraceName, :YAxisUnit, :YAxisMultiplier, :CollectTrace, :SampleInterval, :SignalIndex, :XAxisUnit, :XAxisMultiplier, :X2AxisUnit, " +
                                                                                            ":X2AxisMultiplier, :SpectrumType");
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else {
                            UnknownNode(((object)(o)), ":RawdataChannel, :TraceType, :DetectorName, :TraceName, :YAxisUnit, :YAxisMultiplier, :CollectTrace, :SampleInterval, :SignalIndex, :XAxisUnit, :XAxisMultiplier, :X2AxisUnit, :X2AxisMultiplier, " +
                                    ":SpectrumType");
                        }
                        this.Reader.MoveToContent();
                        this.CheckReaderCount(ref whileIterations48, ref readerCount48);
                    }
                    ReadEndElement();
                    return o;
                }

                /// <summary>
                /// The XML values start with a digit, which a C# identifier cannot, so the enum
                /// members carry different names and need this explicit map. Keep it in step with
                /// Write4_SpectrumTypeEnum.
                /// </summary>
                private Velvivel.IC.RCNet.TTEditor.SpectrumTypeEnum Read4_SpectrumTypeEnum(string s) {
                    // Exact, case-sensitive comparisons: "2dSpectrum" or "2D Spectrum" throws.
                    if ((s == "2DSpectrum")) {
                        return Velvivel.IC.RCNet.TTEditor.SpectrumTypeEnum.Spectrum2D;
                    }
                    if ((s == "3DSpectrum")) {
                        return Velvivel.IC.RCNet.TTEditor.SpectrumTypeEnum.Spectrum3D;
                    }
                    throw this.CreateUnknownConstantException(s, typeof(Velvivel.IC.RCNet.TTEditor.SpectrumTypeEnum));
                }

                /// <summary>
                /// Reads XMLResources: ten optional strings, each taken from its first occurrence.
                /// Absent ones keep their constructed values.
                /// </summary>
                private Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerXMLResourcesType Read2_XMLResourcesType(bool isNullable, bool checkType) {
                    System.Xml.XmlQualifiedName xsiType = (checkType ? this.GetXsiType() : null);
                    bool isNull = false;
                    if ((isNullable == true)) {
                        isNull = this.ReadNull();
                    }
                    if ((((checkType == true) 
                                && (xsiType != null)) 
                                && ((((object)(xsiType.Name)) != ((object)(this.id56_XMLResourcesType))) 
                                || (((object)(xsiType.Namespace)) != ((object)(this.id2_Item)))))) {
                        throw this.CreateUnknownTypeException(xsiType);
                    }
                    if ((isNull == true)) {
                        return null;
                    }
                    Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerXMLResourcesType o = new Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerXMLResourcesType();
                    // Ten flags, one per string in the writer's order; all can be set, and the
                    // first occurrence of each wins.
                    bool[] paramsRead = new bool[10];
                    while (this.Reader.MoveToNextAttribute()) {
                        if ((this.IsXmlnsAttribute(this.Reader.Name) == false)) {
                            UnknownNode(((object)(o)));
                        }
                    }
                    this.Reader.MoveToElement();
                    // A self-closing XMLResources yields an object with all ten strings as
                    // constructed; the writer later leaves out those that are null.
                    if ((this.Reader.IsEmptyElement == true)) {
                        this.Reader.Skip();
                        return o;
                    }
                    this.Reader.ReadStartElement();
                    this.Reader.MoveToContent();
                    int whileIterations54 = 0;
                    int readerCount54 = this.ReaderCount;
                    while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                                && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                        if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                            if (((paramsRead[0] == false) 
                                        && ((((object)(this.Reader.LocalName)) == ((object)(this.id57_MethodDefault))) 
                                        && (((object)(this.Reader.NamespaceURI)) == ((object)(this.id2_Item)))))) {
                                // Strings are stored verbatim; nothing here checks what they name.
                                o.@MethodDefault = this.Reader.ReadElementString();
                                paramsRead[0] = true;
                            }
                            else {
                                if (((paramsRead[1] == false) 
                                            && ((((object)(this.Reader.LocalName)) == ((object)(this.id58_MethodLower))) 
                                            && (((object)(this.Reader.NamespaceURI)) == ((object)(this.id2_Item)))))) {
                                    o.@MethodLower = this.Reader.ReadElementString();
                                    paramsRead[1] = true;
                                }
                                else {
                                    if (((paramsRead[2] == false) 
                                                && ((((object)(this.Reader.LocalName)) == ((object)(this.id59_MethodUpper))) 
                                                && (((object)(this.Reader.NamespaceURI)) == ((object)(this.id2_Item)))))) {
                                        o.@MethodUpper = this.Reader.ReadElementString();
                                        paramsRead[2] = true;
                                    }
                                    else {
                                        if (((paramsRead[3] == false) 
                                                    && ((((object)(this.Reader.LocalName)) == ((object)(this.id60_ConfigDefault))) 
                                                    && (((object)(this.Reader.NamespaceURI)) == ((object)(this.id2_Item)))))) {
                                            o.@ConfigDefault = this.Reader.ReadElementString();
                                            paramsRead[3] = true;
                                        }
                                        else {
                                            if (((paramsRead[4] == false) 
                                                        && ((((object)(this.Reader.LocalName)) == ((object)(this.id61_StatusDefault))) 
                                                        && (((object)(this.Reader.NamespaceURI)) == ((object)(this.id2_Item)))))) {
                                                o.@StatusDefault = this.Reader.ReadElementString();
                                                paramsRead[4] = true;
                                            }
                                            else {
                                                if (((paramsRead[5] == false) 
                                                            && ((((object)(this.Reader.LocalName)) == ((object)(this.id62_ConfigDriverItems))) 
                                                            && (((object)(this.Reader.NamespaceURI)) == ((object)(this.id2_Item)))))) {
                                                    o.@ConfigDriverItems = this.Reader.ReadElementString();
                                                    paramsRead[5] = true;
                                                }
                                                else {
                                                    if (((paramsRead[6] == false) 
                                                                && ((((object)(this.Reader.LocalName)) == ((object)(this.id63_DeviceCapabilityDriverItems))) 
                                                                && (((object)(this.Reader.NamespaceURI)) == ((object)(this.id2_Item)))))) {
                                                        o.@DeviceCapabilityDriverItems = this.Reader.ReadElementString();
                                                        paramsRead[6] = true;
                                                    }
                                                    else {
                                                        if (((paramsRead[7] == false) 
                                                                    && ((((object)(this.Reader.LocalName)) == ((object)(this.id64_StatusDriverItems))) 
                                                                    && (((object)(this.Reader.NamespaceURI)) == ((object)(this.id2_Item)))))) {
                                                            o.@StatusDriverItems = this.Reader.ReadElementString();
                                                            paramsRead[7] = true;
                                                        }
                                                        else {
                                                            if (((paramsRead[8] == false) 
                                                                        && ((((object)(this.Reader.LocalName)) == ((object)(this.id65_DiagDriverItems))) 
                                                                        && (((object)(this.Reader.NamespaceURI)) == ((object)(this.id2_Item)))))) {
                                                                o.@DiagDriverItems = this.Reader.ReadElementString();
                                                                paramsRead[8] = true;
                                                            }
                                                            else {
                                                                if (((paramsRead[9] == false) 
                                                                            && ((((object)(this.Reader.LocalName)) == ((object)(this.id66_MethodDriverItems))) 
                                                                            && (((object)(this.Reader.NamespaceURI)) == ((object)(this.id2_Item)))))) {
                                                                    o.@MethodDriverItems = this.Reader.ReadElementString();
                                                                    paramsRead[9] = true;
                                                                }
                                                                else {
                                                                    UnknownNode(((object)(o)), ":MethodDefault, :MethodLower, :MethodUpper, :ConfigDefault, :StatusDefault, :ConfigDriverItems, :DeviceCapabilityDriverItems, :StatusDriverItems, :DiagDriverItems, " +
                                                                            ":MethodDriverItems");
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else {
                            UnknownNode(((object)(o)), ":MethodDefault, :MethodLower, :MethodUpper, :ConfigDefault, :StatusDefault, :ConfigDriverItems, :DeviceCapabilityDriverItems, :StatusDriverItems, :DiagDriverItems, " +
                                    ":MethodDriverItems");
                        }
                        this.Reader.MoveToContent();
                        this.CheckReaderCount(ref whileIterations54, ref readerCount54);
                    }
                    ReadEndElement();
                    return o;
                }

                /// <summary>
                /// Reads the FlexCube capability: the LC members plus
                /// SupportedFlexCubeCapabilities. It is reached through xsi:type, either from the
                /// DeviceCapability reader or from the LC reader. Of the thirteen slots, [2..5]
                /// belong to the repeating trace lists.
                /// </summary>
                private Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerFlexCubeDeviceCapabilityType Read15_FlexCubeDeviceCapabilityType(bool isNullable, bool checkType) {
                    System.Xml.XmlQualifiedName xsiType = (checkType ? this.GetXsiType() : null);
                    bool isNull = false;
                    if ((isNullable == true)) {
                        isNull = this.ReadNull();
                    }
                    if ((((checkType == true) 
                                && (xsiType != null)) 
                                && ((((object)(xsiType.Name)) != ((object)(this.id27_FlexCubeDeviceCapabilityType))) 
                                || (((object)(xsiType.Namespace)) != ((object)(this.id2_Item)))))) {
                        throw this.CreateUnknownTypeException(xsiType);
                    }
                    if ((isNull == true)) {
                        return null;
                    }
                    // Constructed the same way as in Read9 and Read12: the four trace lists are
                    // prepared before reading, so a FlexCube entry without traces still has empty
                    // lists.
                    Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerFlexCubeDeviceCapabilityType o = new Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerFlexCubeDeviceCapabilityType();
                    if ((o.@ChromTraces == null)) {
                        o.@ChromTraces = new System.Collections.Generic.List<Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerSignalProperties>();
                    }
                    System.Collections.Generic.List<Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerSignalProperties> a15_a_a = o.@ChromTraces;
                    if ((o.@AuxTraces == null)) {
                        o.@AuxTraces = new System.Collections.Generic.List<Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerSignalProperties>();
                    }
                    System.Collections.Generic.List<Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerSignalProperties> a15_a_a_a = o.@AuxTraces;
                    if ((o.@MonitorTraces == null)) {
                        o.@MonitorTraces = new System.Collections.Generic.List<Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerSignalProperties>();
                    }
                    System.Collections.Generic.List<Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerSignalProperties> a15_a_a_a_a = o.@MonitorTraces;
                    if ((o.@ExpectedTraces == null)) {
                        o.@ExpectedTraces = new System.Collections.Generic.List<Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerExpectedTracesProperties>();
                    }
                    System.Collections.Generic.List<Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerExpectedTracesProperties> a16_a_a_a_a_a = o.@ExpectedTraces;
                    bool[] paramsRead = new bool[13];
                    while (this.Reader.MoveToNextAttribute()) {
                        if ((this.IsXmlnsAttribute(this.Reader.Name) == false)) {
                            UnknownNode(((object)(o)));
                        }
                    }
                    this.Reader.MoveToElement();
                    // A self-closing FlexCube capability yields an entry with empty trace lists
                    // and SupportedFlexCubeCapabilities as constructed.
                    if ((this.Reader.IsEmptyElement == true)) {
                        this.Reader.Skip();
                        return o;
                    }
                    this.Reader.ReadStartElement();
                    this.Reader.MoveToContent();
                    int whileIterations65 = 0;
                    int readerCount65 = this.ReaderCount;
                    while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                                && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                        if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                            // Slots 0 to 11 are handled as in Read12, branch for branch; only slot
                            // 12, SupportedFlexCubeCapabilities, is new. A member added to the LC
                            // reader must be copied here too.
                            if (((paramsRead[0] == false) 
                                        && ((((object)(this.Reader.LocalName)) == ((object)(this.id13_ModuleType))) 
                                        && (((object)(this.Reader.NamespaceURI)) == ((object)(this.id2_Item)))))) {
                                o.@ModuleType = this.Reader.ReadElementString();
                                paramsRead[0] = true;
                            }
                            else {
                                if (((paramsRead[1] == false) 
                                            && ((((object)(this.Reader.LocalName)) == ((object)(this.id28_XMLResources))) 
                                            && (((object)(this.Reader.NamespaceURI)) == ((object)(this.id2_Item)))))) {
                                    // XMLResources uses the same reader as in the base and LC
                                    // capabilities, so it has one layout whatever the capability
                                    // type.
                                    o.@XMLResources = this.Read2_XMLResourcesType(false, true);
                                    paramsRead[1] = true;
                                }
                                else {
                                    if (((((object)(this.Reader.LocalName)) == ((object)(this.id29_ChromTraces))) 
                                                && (((object)(this.Reader.NamespaceURI)) == ((object)(this.id2_Item))))) {
                                        if ((a15_a_a != null)) {
                                            // Traces are read through Read6 with checkType true,
                                            // so inside a FlexCube entry each trace's own xsi:type
                                            // still chooses plain or spectrum.
                                            a15_a_a.Add(this.Read6_SignalProperties(false, true));
                                        }
                                        else {
                                            this.Reader.Skip();
                                        }
                                    }
                                    else {
                                        if (((((object)(this.Reader.LocalName)) == ((object)(this.id30_AuxTraces))) 
                                                    && (((object)(this.Reader.NamespaceURI)) == ((object)(this.id2_Item))))) {
                                            if ((a15_a_a_a != null)) {
                                                a15_a_a_a.Add(this.Read6_SignalProperties(false, true));
                                            }
                                            else {
                                                this.Reader.Skip();
                                            }
                                        }
                                        else {
                                            if (((((object)(this.Reader.LocalName)) == ((object)(this.id31_MonitorTraces))) 
                                                        && (((object)(this.Reader.NamespaceURI)) == ((object)(this.id2_Item))))) {
                                                if ((a15_a_a_a_a != null)) {
                                                    a15_a_a_a_a.Add(this.Read6_SignalProperties(false, true));
                                                }
                                                else {
                                                    this.Reader.Skip();
                                                }
                                            }
                                            else {
                                                if (((((object)(this.Reader.LocalName)) == ((object)(this.id32_ExpectedTraces))) 
                                                            && (((object)(this.Reader.NamespaceURI)) == ((object)(this.id2_Item))))) {
                                                    if ((a16_a_a_a_a_a != null)) {
                                                        a16_a_a_a_a_a.Add(this.Read8_ExpectedTracesProperties(false, true));
                                                    }
                                                    else {
                                                        this.Reader.Skip();
                                                    }
                                                }
                                                else {
                                                    if (((paramsRead[6] == false) 
                                                                && ((((object)(this.Reader.LocalName)) == ((object)(this.id33_ModuleShortName))) 
                                                                && (((object)(this.Reader.NamespaceURI)) == ((object)(this.id2_Item)))))) {
                                                        o.@ModuleShortName = this.Reader.ReadElementString();
                                                        paramsRead[6] = true;
                                                    }
                                                    else {
                                                        if (((paramsRead[7] == false) 
                                                                    && ((((object)(this.Reader.LocalName)) == ((object)(this.id34_MaxTimeTableEntries))) 
                                                                    && (((object)(this.Reader.NamespaceURI)) == ((object)(this.id2_Item)))))) {
                                                            o.@MaxTimeTableEntries = System.Xml.XmlConvert.ToInt32(this.Reader.ReadElementString());
                                                            paramsRead[7] = true;
                                                        }
                                                        else {
                                                            if (((paramsRead[8] == false) 
                                                                        && ((((object)(this.Reader.LocalName)) == ((object)(this.id67_FirmwarePlatform))) 
                                                                        && (((object)(this.Reader.NamespaceURI)) == ((object)(this.id2_Item)))))) {
                                                                // The firmware platform text must match one of the
                                                                // three names in Read10_FirmwarePlatformEnum
                                                                // exactly.
                                                                o.@FirmwarePlatform = this.Read10_FirmwarePlatformEnum(this.Reader.ReadElementString());
                                                                paramsRead[8] = true;
                                                            }
                                                            else {
                                                                if (((paramsRead[9] == false) 
                                                                            && ((((object)(this.Reader.LocalName)) == ((object)(this.id68_Item))) 
                                                                            && (((object)(this.Reader.NamespaceURI)) == ((object)(this.id2_Item)))))) {
                                                                    // The firmware revision stays text; no version
                                                                    // parsing or comparison happens here.
                                                                    o.@MinimumRequiredFirmwareRevision = this.Reader.ReadElementString();
                                                                    paramsRead[9] = true;
                                                                }
                                                                else {
                                                                    if (((paramsRead[10] == false) 
                                                                                && ((((object)(this.Reader.LocalName)) == ((object)(this.id69_DeviceSeries))) 
                                                                                && (((object)(this.Reader.NamespaceURI)) == ((object)(this.id2_Item)))))) {
                                                                        // The device series text must match one of the two
                                                                        // names in Read11_DeviceSeriesEnum exactly.
                                                                        o.@DeviceSeries = this.Read11_DeviceSeriesEnum(this.Reader.ReadElementString());
                                                                        paramsRead[10] = true;
                                                                    }
                                                                    else {
                                                                        if (((paramsRead[11] == false) 
                                                                                    && ((((object)(this.Reader.LocalName)) == ((object)(this.id70_AuxiliaryConnectionSupported))) 
                                                                                    && (((object)(this.Reader.NamespaceURI)) == ((object)(this.id2_Item)))))) {
                                                                            // An empty AuxiliaryConnectionSupported element is
                                                                            // skipped, and the member keeps its constructed
                                                                            // value. Every other non-string member here throws
                                                                            // on an empty element instead. The slot is still
                                                                            // marked as read, so a later non-empty duplicate is
                                                                            // reported as unknown.
                                                                            if ((this.Reader.IsEmptyElement == true)) {
                                                                                this.Reader.Skip();
                                                                            }
                                                                            else {
                                                                                // Only a self-closing element takes the branch
                                                                                // above. An open and close tag with nothing between
                                                                                // is not self-closing, so it reaches this line,
                                                                                // ReadElementString gives "", and ToBoolean throws.
                                                                                o.@AuxiliaryConnectionSupported = System.Xml.XmlConvert.ToBoolean(this.Reader.ReadElementString());
                                                                            }
                                                                            paramsRead[11] = true;
                                                                        }
                                                                        else {
                                                                            if (((paramsRead[12] == false) 
                                                                                        && ((((object)(this.Reader.LocalName)) == ((object)(this.id71_SupportedFlexCubeCapabilities))) 
                                                                                        && (((object)(this.Reader.NamespaceURI)) == ((object)(this.id2_Item)))))) {
                                                                                // Only PumpCapabilities lives inside this element;
                                                                                // see Read14_Item.
                                                                                o.@SupportedFlexCubeCapabilities = this.Read14_Item(false, true);
                                                                                paramsRead[12] = true;
                                                                            }
                                                                            else {
                                                                                UnknownNode(((object)(o)), ":ModuleType, :XMLResources, :ChromTraces, :AuxTraces, :MonitorTraces, :ExpectedTraces, :ModuleShortName, :MaxTimeTableEntries, :FirmwarePlatform, " +
                                                                                        ":MinimumRequiredFirmwareRevision, :DeviceSeries, :AuxiliaryConnectionSupported, :SupportedFlexCubeCapabilities");
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else {
                            UnknownNode(((object)(o)), ":ModuleType, :XMLResources, :ChromTraces, :AuxTraces, :MonitorTraces, :ExpectedTraces, :ModuleShortName, :MaxTimeTableEntries, :FirmwarePlatform, :MinimumRequiredFirmwareRevision, " +
                                    ":DeviceSeries, :AuxiliaryConnectionSupported, :SupportedFlexCubeCapabilities");
                        }
                        this.Reader.MoveToContent();
                        this.CheckReaderCount(ref whileIterations65, ref readerCount65);
                    }
                    ReadEndElement();
                    // After the end tag the reader stands on the next sibling inside the root; the
                    // object goes back through Read9 or Read12 typed as their return type.
                    return o;
                }

                /// <summary>
                /// Reads SupportedFlexCubeCapabilities, which wraps a single PumpCapabilities
                /// element.
                /// </summary>
                private Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerSupportedFlexCubeCapabilitiesType Read14_Item(bool isNullable, bool checkType) {
                    System.Xml.XmlQualifiedName xsiType = (checkType ? this.GetXsiType() : null);
                    bool isNull = false;
                    if ((isNullable == true)) {
                        isNull = this.ReadNull();
                    }
                    if ((((checkType == true) 
                                && (xsiType != null)) 
                                && ((((object)(xsiType.Name)) != ((object)(this.id72_Item))) 
                                || (((object)(xsiType.Namespace)) != ((object)(this.id2_Item)))))) {
                        throw this.CreateUnknownTypeException(xsiType);
                    }
                    if ((isNull == true)) {
                        return null;
                    }
                    // A new wrapper object; with no lists to prepare, an absent PumpCapabilities
                    // simply leaves that member as constructed.
                    Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerSupportedFlexCubeCapabilitiesType o = new Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerSupportedFlexCubeCapabilitiesType();
                    bool[] paramsRead = new bool[1];
                    while (this.Reader.MoveToNextAttribute()) {
                        if ((this.IsXmlnsAttribute(this.Reader.Name) == false)) {
                            UnknownNode(((object)(o)));
                        }
                    }
                    this.Reader.MoveToElement();
                    // A self-closing wrapper, which Write14 produces when PumpCapabilities is
                    // null, returns here with PumpCapabilities as constructed.
                    if ((this.Reader.IsEmptyElement == true)) {
                        this.Reader.Skip();
                        return o;
                    }
                    this.Reader.ReadStartElement();
                    this.Reader.MoveToContent();
                    int whileIterations68 = 0;
                    int readerCount68 = this.ReaderCount;
                    while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                                && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                        if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                            if (((paramsRead[0] == false) 
                                        && ((((object)(this.Reader.LocalName)) == ((object)(this.id73_PumpCapabilities))) 
                                        && (((object)(this.Reader.NamespaceURI)) == ((object)(this.id2_Item)))))) {
                                // A second PumpCapabilities is reported as unknown, and the first
                                // is kept.
                                o.@PumpCapabilities = this.Read13_Item(false, true);
                                paramsRead[0] = true;
                            }
                            else {
                                UnknownNode(((object)(o)), ":PumpCapabilities");
                            }
                        }
                        else {
                            UnknownNode(((object)(o)), ":PumpCapabilities");
                        }
                        this.Reader.MoveToContent();
                        this.CheckReaderCount(ref whileIterations68, ref readerCount68);
                    }
                    ReadEndElement();
                    return o;
                }

                /// <summary>
                /// Reads the pump limits. Pressure limits are integers and flows are doubles: "400"
                /// is a valid HighPressureLimit but "400.5" throws, while MaxFlow "5.5" reads as
                /// 5.5. Nothing here checks that LowPressureLimit ≤ HighPressureLimit or that
                /// MinFlow ≤ MaxFlow; values are stored as read.
                /// </summary>
                private Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerSupportedFlexCubePumpCapabilitiesType Read13_Item(bool isNullable, bool checkType) {
                    System.Xml.XmlQualifiedName xsiType = (checkType ? this.GetXsiType() : null);
                    bool isNull = false;
                    if ((isNullable == true)) {
                        isNull = this.ReadNull();
                    }
                    if ((((checkType == true) 
                                && (xsiType != null)) 
                                && ((((object)(xsiType.Name)) != ((object)(this.id74_Item))) 
                                || (((object)(xsiType.Namespace)) != ((object)(this.id2_Item)))))) {
                        throw this.CreateUnknownTypeException(xsiType);
                    }
                    if ((isNull == true)) {
                        return null;
                    }
                    Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerSupportedFlexCubePumpCapabilitiesType o = new Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerSupportedFlexCubePumpCapabilitiesType();
                    // Five flags in the writer's order: HighPressureLimit, LowPressureLimit,
                    // FlowIncrements, MaxFlow, MinFlow; each member is single.
                    bool[] paramsRead = new bool[5];
                    while (this.Reader.MoveToNextAttribute()) {
                        if ((this.IsXmlnsAttribute(this.Reader.Name) == false)) {
                            UnknownNode(((object)(o)));
                        }
                    }
                    this.Reader.MoveToElement();
                    // A self-closing PumpCapabilities yields all five limits as constructed; the
                    // writer then writes them back, since none of them can be left out.
                    if ((this.Reader.IsEmptyElement == true)) {
                        this.Reader.Skip();
                        return o;
                    }
                    this.Reader.ReadStartElement();
                    this.Reader.MoveToContent();
                    int whileIterations71 = 0;
                    int readerCount71 = this.ReaderCount;
                    while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                                && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                        if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                            if (((paramsRead[0] == false) 
                                        && ((((object)(this.Reader.LocalName)) == ((object)(this.id75_HighPressureLimit))) 
                                        && (((object)(this.Reader.NamespaceURI)) == ((object)(this.id2_Item)))))) {
                                // Pressure limits must be integer text; a fractional value throws.
                                o.@HighPressureLimit = System.Xml.XmlConvert.ToInt32(this.Reader.ReadElementString());
                                paramsRead[0] = true;
                            }
                            else {
                                if (((paramsRead[1] == false) 
                                            && ((((object)(this.Reader.LocalName)) == ((object)(this.id76_LowPressureLimit))) 
                                            && (((object)(this.Reader.NamespaceURI)) == ((object)(this.id2_Item)))))) {
                                    // LowPressureLimit parses the same way: "-1" gives -1, since a
                                    // leading sign is allowed, and nothing rejects a negative
                                    // limit.
                                    o.@LowPressureLimit = System.Xml.XmlConvert.ToInt32(this.Reader.ReadElementString());
                                    paramsRead[1] = true;
                                }
                                else {
                                    if (((paramsRead[2] == false) 
                                                && ((((object)(this.Reader.LocalName)) == ((object)(this.id77_FlowIncrements))) 
                                                && (((object)(this.Reader.NamespaceURI)) == ((object)(this.id2_Item)))))) {
                                        // FlowIncrements, MaxFlow and MinFlow parse as invariant
                                        // doubles: "0.001" gives 0.001.
                                        o.@FlowIncrements = System.Xml.XmlConvert.ToDouble(this.Reader.ReadElementString());
                                        paramsRead[2] = true;
                                    }
                                    else {
                                        if (((paramsRead[3] == false) 
                                                    && ((((object)(this.Reader.LocalName)) == ((object)(this.id78_MaxFlow))) 
                                                    && (((object)(this.Reader.NamespaceURI)) == ((object)(this.id2_Item)))))) {
                                            // MaxFlow "5" gives 5.0 and "5.5" gives 5.5; "5,5"
                                            // throws, because only the invariant decimal point is
                                            // allowed.
                                            o.@MaxFlow = System.Xml.XmlConvert.ToDouble(this.Reader.ReadElementString());
                                            paramsRead[3] = true;
                                        }
                                        else {
                                            if (((paramsRead[4] == false) 
                                                        && ((((object)(this.Reader.LocalName)) == ((object)(this.id79_MinFlow))) 
                                                        && (((object)(this.Reader.NamespaceURI)) == ((object)(this.id2_Item)))))) {
                                                o.@MinFlow = System.Xml.XmlConvert.ToDouble(this.Reader.ReadElementString());
                                                paramsRead[4] = true;
                                            }
                                            else {
                                                UnknownNode(((object)(o)), ":HighPressureLimit, :LowPressureLimit, :FlowIncrements, :MaxFlow, :MinFlow");
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else {
                            UnknownNode(((object)(o)), ":HighPressureLimit, :LowPressureLimit, :FlowIncrements, :MaxFlow, :MinFlow");
                        }
                        this.Reader.MoveToContent();
                        this.CheckReaderCount(ref whileIterations71, ref readerCount71);
                    }
                    ReadEndElement();
                    return o;
                }

                /// <summary>
                /// Exact-text map for the two device series values. Keep it in step with
                /// Write11_DeviceSeriesEnum.
                /// </summary>
                private Velvivel.IC.RCNet.TTEditor.UserControls.Method.DeviceSeriesEnum Read11_DeviceSeriesEnum(string s) {
                    // Exact, case-sensitive comparisons; "lc1120" or "LC 1120" throws, and so does
                    // an empty element.
                    if ((s == "LC11001200")) {
                        return Velvivel.IC.RCNet.TTEditor.UserControls.Method.DeviceSeriesEnum.LC11001200;
                    }
                    if ((s == "LC1120")) {
                        return Velvivel.IC.RCNet.TTEditor.UserControls.Method.DeviceSeriesEnum.LC1120;
                    }
                    throw this.CreateUnknownConstantException(s, typeof(Velvivel.IC.RCNet.TTEditor.UserControls.Method.DeviceSeriesEnum));
                }

                /// <summary>
                /// Exact-text map for the three firmware platform values. Any other text, including
                /// a different case, throws.
                /// </summary>
                private Velvivel.IC.RCNet.TTEditor.UserControls.Method.FirmwarePlatformEnum Read10_FirmwarePlatformEnum(string s) {
                    // Three comparisons in a fixed order; the texts match the writer's switch. An
                    // empty FirmwarePlatform element gives "" and throws.
                    if ((s == "Unknown")) {
                        return Velvivel.IC.RCNet.TTEditor.UserControls.Method.FirmwarePlatformEnum.Unknown;
                    }
                    if ((s == "Leonardo")) {
                        return Velvivel.IC.RCNet.TTEditor.UserControls.Method.FirmwarePlatformEnum.Leonardo;
                    }
                    if ((s == "Nucleus")) {
                        return Velvivel.IC.RCNet.TTEditor.UserControls.Method.FirmwarePlatformEnum.Nucleus;
                    }
                    throw this.CreateUnknownConstantException(s, typeof(Velvivel.IC.RCNet.TTEditor.UserControls.Method.FirmwarePlatformEnum));
                }

                /// <summary>
                /// Reads the LC capability: the base members plus firmware platform, minimum
                /// firmware revision, device series and the auxiliary connection flag. An xsi:type
                /// of FlexCubeDeviceCapabilityType passes control to the FlexCube reader.
                /// </summary>
                private SerializerLCDeviceCapabilityBaseType Read12_LCDeviceCapabilityBaseType(bool isNullable, bool checkType) {
                    System.Xml.XmlQualifiedName xsiType = (checkType ? this.GetXsiType() : null);
                    bool isNull = false;
                    if ((isNullable == true)) {
                        isNull = this.ReadNull();
                    }
                    // xsi:type is checked only when checkType is true; Read9 passes false after
                    // its own dispatch, so on that path this block does not run.
                    if ((((checkType == true) 
                                && (xsiType != null)) 
                                && ((((object)(xsiType.Name)) != ((object)(this.id26_LCDeviceCapabilityBaseType))) 
                                || (((object)(xsiType.Namespace)) != ((object)(this.id2_Item)))))) {
                        if (((((object)(xsiType.Name)) == ((object)(this.id27_FlexCubeDeviceCapabilityType))) 
                                    && (((object)(xsiType.Namespace)) == ((object)(this.id2_Item))))) {
                            // The FlexCube reader handles all LC members too, so nothing is lost
                            // by this hand-over.
                            return this.Read15_FlexCubeDeviceCapabilityType(isNullable, false);
                        }
                        // An xsi:type naming the base capability type also fails here, so a base
                        // entry cannot be read through this method when checkType is true.
                        throw this.CreateUnknownTypeException(xsiType);
                    }
                    if ((isNull == true)) {
                        return null;
                    }
                    // Constructed the same way as in Read9: the four trace lists are prepared, so
                    // an LC entry without traces still has empty lists.
                    SerializerLCDeviceCapabilityBaseType o = new SerializerLCDeviceCapabilityBaseType();
                    if ((o.@ChromTraces == null)) {
                        o.@ChromTraces = new System.Collections.Generic.List<Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerSignalProperties>();
                    }
                    System.Collections.Generic.List<Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerSignalProperties> a6_a_a = o.@ChromTraces;
                    if ((o.@AuxTraces == null)) {
                        o.@AuxTraces = new System.Collections.Generic.List<Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerSignalProperties>();
                    }
                    System.Collections.Generic.List<Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerSignalProperties> a6_a_a_a = o.@AuxTraces;
                    if ((o.@MonitorTraces == null)) {
                        o.@MonitorTraces = new System.Collections.Generic.List<Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerSignalProperties>();
                    }
                    System.Collections.Generic.List<Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerSignalProperties> a6_a_a_a_a = o.@MonitorTraces;
                    if ((o.@ExpectedTraces == null)) {
                        o.@ExpectedTraces = new System.Collections.Generic.List<Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerExpectedTracesProperties>();
                    }
                    System.Collections.Generic.List<Velvivel.IC.RCNet.TTEditor.UserControls.Method.SerializerExpectedTracesProperties> a7_a_a_a_a_a = o.@ExpectedTraces;
                    // Twelve slots follow member order; [2..5] belong to the repeating trace
                    // lists.
                    bool[] paramsRead = new bool[12];
                    while (this.Reader.MoveToNextAttribute()) {
                        if ((this.IsXmlnsAttribute(this.Reader.Name) == false)) {
                            UnknownNode(((object)(o)));
                        }
                    }
                    this.Reader.MoveToElement();
                    // A self-closing LC capability yields an entry with every member as
                    // constructed; writing it again then depends on the constructed
                    // FirmwarePlatform and DeviceSeries having texts in the writer's maps.
                    if ((this.Reader.IsEmptyElement == true)) {
                        this.Reader.Skip();
                        return o;
                    }
                    this.Reader.ReadStartElement();
                    this.Reader.MoveToContent();
                    int whileIterations77 = 0;
                    int readerCount77 = this.ReaderCount;
                    while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                                && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                        if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                            // Slots 0 to 7 are handled as in Read9, branch for branch; slots 8 to
                            // 11 are the LC members.
                            if (((paramsRead[0] == false) 
                                        && ((((object)(this.Reader.LocalName)) == ((object)(this.id13_ModuleType))) 
                                        && (((object)(this.Reader.NamespaceURI)) == ((object)(this.id2_Item)))))) {
                                o.@ModuleType = this.Reader.ReadElementString();
                                paramsRead[0] = true;
                            }
                            else {
                                if (((paramsRead[1] == false) 
                                            && ((((object)(this.Reader.LocalName)) == ((object)(this.id28_XMLResources))) 
                                            && (((object)(this.Reader.NamespaceURI)) == ((object)(this.id2_Item)))))) {
                                    o.@XMLResources = this.Read2_XMLResourcesType(false, true);
                                    paramsRead[1] = true;
                                }
                                else {
                                    if (((((object)(this.Reader.LocalName)) == ((object)(this.id29_ChromTraces))) 
                                                && (((object)(this.Reader.NamespaceURI)) == ((object)(this.id2_Item))))) {
                                        if ((a6_a_a != null)) {
                                            a6_a_a.Add(this.Read6_SignalProperties(false, true));
                                        }
                                        else {
                                            this.Reader.Skip();
                                        }
                                    }
                                    else {
                                        if (((((object)(this.Reader.LocalName)) == ((object)(this.id30_AuxTraces))) 
                                                    && (((object)(this.Reader.NamespaceURI)) == ((object)(this.id2_Item))))) {
                                            if ((a6_a_a_a != null)) {
                                                a6_a_a_a.Add(this.Read6_SignalProperties(false, true));
                                            }
                                            else {
                                                this.Reader.Skip();
                                            }
                                        }
                                        else {
                                            if (((((object)(this.Reader.LocalName)) == ((object)(this.id31_MonitorTraces))) 
                                                        && (((object)(this.Reader.NamespaceURI)) == ((object)(this.id2_Item))))) {
                                                if ((a6_a_a_a_a != null)) {
                                                    a6_a_a_a_a.Add(this.Read6_SignalProperties(false, true));
                                                }
                                                else {
                                                    this.Reader.Skip();
                                                }
                                            }
                                            else {
                                                if (((((object)(this.Reader.LocalName)) == ((object)(this.id32_ExpectedTraces))) 
                                                            && (((object)(this.Reader.NamespaceURI)) == ((object)(this.id2_Item))))) {
                                                    if ((a7_a_a_a_a_a != null)) {
                                                        a7_a_a_a_a_a.Add(this.Read8_ExpectedTracesProperties(false, true));
                                                    }
                                                    else {
                                                        this.Reader.Skip();
                                                    }
                                                }
                                                else {
                                                    if (((paramsRead[6] == false) 
                                                                && ((((object)(this.Reader.LocalName)) == ((object)(this.id33_ModuleShortName))) 
                                                                && (((object)(this.Reader.NamespaceURI)) == ((object)(this.id2_Item)))))) {
                                                        o.@ModuleShortName = this.Reader.ReadElementString();
                                                        paramsRead[6] = true;
                                                    }
                                                    else {
                                                        if (((paramsRead[7] == false) 
                                                                    && ((((object)(this.Reader.LocalName)) == ((object)(this.id34_MaxTimeTableEntries))) 
                                                                    && (((object)(this.Reader.NamespaceURI)) == ((object)(this.id2_Item)))))) {
                                                            o.@MaxTimeTableEntries = System.Xml.XmlConvert.ToInt32(this.Reader.ReadElementString());
                                                            paramsRead[7] = true;
                                                        }
                                                        else {
                                                            if (((paramsRead[8] == false) 
                                                                        && ((((object)(this.Reader.LocalName)) == ((object)(this.id67_FirmwarePlatform))) 
                                                                        && (((object)(this.Reader.NamespaceURI)) == ((object)(this.id2_Item)))))) {
                                                                // FirmwarePlatform text must match one of the three
                                                                // names in Read10 exactly; "unknown" in lower case
                                                                // throws.
                                                                o.@FirmwarePlatform = this.Read10_FirmwarePlatformEnum(this.Reader.ReadElementString());
                                                                paramsRead[8] = true;
                                                            }
                                                            else {
                                                                if (((paramsRead[9] == false) 
                                                                            && ((((object)(this.Reader.LocalName)) == ((object)(this.id68_Item))) 
                                                                            && (((object)(this.Reader.NamespaceURI)) == ((object)(this.id2_Item)))))) {
                                                                    o.@MinimumRequiredFirmwareRevision = this.Reader.ReadElementString();
                                                                    paramsRead[9] = true;
                                                                }
                                                                else {
                                                                    if (((paramsRead[10] == false) 
                                                                                && ((((object)(this.Reader.LocalName)) == ((object)(this.id69_DeviceSeries))) 
                                                                                && (((object)(this.Reader.NamespaceURI)) == ((object)(this.id2_Item)))))) {
                                                                        o.@DeviceSeries = this.Read11_DeviceSeriesEnum(this.Reader.ReadElementString());
                                                                        paramsRead[10] = true;
                                                                    }
                                                                    else {
                                                                        if (((paramsRead[11] == false) 
                                                                                    && ((((object)(this.Reader.LocalName)) == ((object)(this.id70_AuxiliaryConnectionSupported))) 
                                                                                    && (((object)(this.Reader.NamespaceURI)) == ((object)(this.id2_Item)))))) {
                                                                            // As in the FlexCube reader: an empty element keeps
                                                                            // the constructed value, and the slot still counts
                                                                            // as read.
                                                                            if ((this.Reader.IsEmptyElement == true)) {
                                                                                this.Reader.Skip();
                                                                            }
                                                                            else {
                                                                                // Here a non-empty element is parsed: "true" gives
                                                                                // true and "false" gives false. Reading false from a
                                                                                // file is the one way to set the member to false,
                                                                                // since the writer never writes it.
                                                                                o.@AuxiliaryConnectionSupported = System.Xml.XmlConvert.ToBoolean(this.Reader.ReadElementString());
                                                                            }
                                                                            paramsRead[11] = true;
                                                                        }
                                                                        else {
                                                                            UnknownNode(((object)(o)), ":ModuleType, :XMLResources, :ChromTraces, :AuxTraces, :MonitorTraces, :ExpectedTraces, :ModuleShortName, :MaxTimeTableEntries, :FirmwarePlatform, " +
                                                                                    ":MinimumRequiredFirmwareRevision, :DeviceSeries, :AuxiliaryConnectionSupported");
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else {
                            UnknownNode(((object)(o)), ":ModuleType, :XMLResources, :ChromTraces, :AuxTraces, :MonitorTraces, :ExpectedTraces, :ModuleShortName, :MaxTimeTableEntries, :FirmwarePlatform, :MinimumRequiredFirmwareRevision, " +
                                    ":DeviceSeries, :AuxiliaryConnectionSupported");
                        }
                        this.Reader.MoveToContent();
                        this.CheckReaderCount(ref whileIterations77, ref readerCount77);
                    }
                    ReadEndElement();
                    return o;
                }

                /// <summary>
                /// Left empty: this reader handles only literal XML, with no encoded id/href
                /// references to resolve.
                /// </summary>
                protected override void InitCallbacks() {
                }

                /// <summary>
                /// Each name is added to the reader's NameTable, so the string stored here is the
                /// same instance the reader returns for that name. Every name test in this class
                /// compares by reference and depends on this. A name used in the read methods
                /// without a matching Add here never matches and is treated as unknown.
                /// </summary>
                protected override void InitIDs() {
                    // The order of these Add calls does not matter; Add returns the table's
                    // existing instance when the name is already present, so calling InitIDs again
                    // yields the same strings.
                    this.id31_MonitorTraces = Reader.NameTable.Add("MonitorTraces");
                    this.id3_xsdName = Reader.NameTable.Add("xsdName");
                    this.id69_DeviceSeries = Reader.NameTable.Add("DeviceSeries");
                    this.id70_AuxiliaryConnectionSupported = Reader.NameTable.Add("AuxiliaryConnectionSupported");
                    this.id10_DefaultUnits = Reader.NameTable.Add("DefaultUnits");
                    this.id44_SpectrumProperties = Reader.NameTable.Add("SpectrumProperties");
                    this.id58_MethodLower = Reader.NameTable.Add("MethodLower");
                    this.id12_UnitDefinition = Reader.NameTable.Add("UnitDefinition");
                    this.id72_Item = Reader.NameTable.Add("SupportedFlexCubeCapabilitiesType");
                    this.id37_TTEntryProperty = Reader.NameTable.Add("TTEntryProperty");
                    this.id23_FirmwareFormatString = Reader.NameTable.Add("FirmwareFormatString");
                    this.id46_TraceType = Reader.NameTable.Add("TraceType");
                    this.id24_UnitDictionaryType = Reader.NameTable.Add("UnitDictionaryType");
                    this.id33_ModuleShortName = Reader.NameTable.Add("ModuleShortName");
                    this.id55_SpectrumType = Reader.NameTable.Add("SpectrumType");
                    this.id39_TraceRampType = Reader.NameTable.Add("TraceRampType");
                    this.id47_DetectorName = Reader.NameTable.Add("DetectorName");
                    this.id15_Type = Reader.NameTable.Add("Type");
                    this.id67_FirmwarePlatform = Reader.NameTable.Add("FirmwarePlatform");
                    this.id19_UnitDescriptionType = Reader.NameTable.Add("UnitDescriptionType");
                    this.id13_ModuleType = Reader.NameTable.Add("ModuleType");
                    this.id4_schemaVersion = Reader.NameTable.Add("schemaVersion");
                    this.id40_TraceName = Reader.NameTable.Add("TraceName");
                    this.id64_StatusDriverItems = Reader.NameTable.Add("StatusDriverItems");
                    this.id5_schemaSI = Reader.NameTable.Add("schemaSI");
                    this.id38_MethodProperty_Home = Reader.NameTable.Add("MethodProperty_Home");
                    // The empty string stands for "no namespace". Every element and attribute test
                    // also requires NamespaceURI to be this instance. Content in any namespace,
                    // including one set by a default xmlns declaration on the root, does not
                    // match.
                    this.id2_Item = Reader.NameTable.Add("");
                    this.id25_DeviceCapabilityBaseType = Reader.NameTable.Add("DeviceCapabilityBaseType");
                    this.id53_X2AxisUnit = Reader.NameTable.Add("X2AxisUnit");
                    this.id29_ChromTraces = Reader.NameTable.Add("ChromTraces");
                    this.id45_RawdataChannel = Reader.NameTable.Add("RawdataChannel");
                    this.id71_SupportedFlexCubeCapabilities = Reader.NameTable.Add("SupportedFlexCubeCapabilities");
                    this.id57_MethodDefault = Reader.NameTable.Add("MethodDefault");
                    this.id34_MaxTimeTableEntries = Reader.NameTable.Add("MaxTimeTableEntries");
                    this.id26_LCDeviceCapabilityBaseType = Reader.NameTable.Add("LCDeviceCapabilityBaseType");
                    this.id17_BaseUnit = Reader.NameTable.Add("BaseUnit");
                    this.id9_DeviceUnitsType = Reader.NameTable.Add("DeviceUnitsType");
                    this.id30_AuxTraces = Reader.NameTable.Add("AuxTraces");
                    this.id60_ConfigDefault = Reader.NameTable.Add("ConfigDefault");
                    this.id27_FlexCubeDeviceCapabilityType = Reader.NameTable.Add("FlexCubeDeviceCapabilityType");
                    this.id41_YAxisUnit = Reader.NameTable.Add("YAxisUnit");
                    this.id20_Unit = Reader.NameTable.Add("Unit");
                    this.id50_SignalIndex = Reader.NameTable.Add("SignalIndex");
                    this.id62_ConfigDriverItems = Reader.NameTable.Add("ConfigDriverItems");
                    this.id75_HighPressureLimit = Reader.NameTable.Add("HighPressureLimit");
                    this.id59_MethodUpper = Reader.NameTable.Add("MethodUpper");
                    this.id52_XAxisMultiplier = Reader.NameTable.Add("XAxisMultiplier");
                    this.id61_StatusDefault = Reader.NameTable.Add("StatusDefault");
                    this.id49_SampleInterval = Reader.NameTable.Add("SampleInterval");
                    this.id36_TTEntryType = Reader.NameTable.Add("TTEntryType");
                    this.id65_DiagDriverItems = Reader.NameTable.Add("DiagDriverItems");
                    this.id32_ExpectedTraces = Reader.NameTable.Add("ExpectedTraces");
                    this.id48_CollectTrace = Reader.NameTable.Add("CollectTrace");
                    this.id77_FlowIncrements = Reader.NameTable.Add("FlowIncrements");
                    this.id78_MaxFlow = Reader.NameTable.Add("MaxFlow");
                    this.id56_XMLResourcesType = Reader.NameTable.Add("XMLResourcesType");
                    this.id28_XMLResources = Reader.NameTable.Add("XMLResources");
                    this.id8_EMFEvents = Reader.NameTable.Add("EMFEvents");
                    this.id54_X2AxisMultiplier = Reader.NameTable.Add("X2AxisMultiplier");
                    this.id74_Item = Reader.NameTable.Add("SupportedFlexCubePumpCapabilitiesType");
                    this.id68_Item = Reader.NameTable.Add("MinimumRequiredFirmwareRevision");
                    this.id11_ModuleUnits = Reader.NameTable.Add("ModuleUnits");
                    this.id42_YAxisMultiplier = Reader.NameTable.Add("YAxisMultiplier");
                    this.id35_ExpectedTracesProperties = Reader.NameTable.Add("ExpectedTracesProperties");
                    this.id14_UnitDefinitionType = Reader.NameTable.Add("UnitDefinitionType");
                    this.id18_ConversionUnits = Reader.NameTable.Add("ConversionUnits");
                    this.id7_DeviceUnits = Reader.NameTable.Add("DeviceUnits");
                    this.id43_SignalProperties = Reader.NameTable.Add("SignalProperties");
                    this.id79_MinFlow = Reader.NameTable.Add("MinFlow");
                    this.id76_LowPressureLimit = Reader.NameTable.Add("LowPressureLimit");
                    this.id66_MethodDriverItems = Reader.NameTable.Add("MethodDriverItems");
                    this.id73_PumpCapabilities = Reader.NameTable.Add("PumpCapabilities");
                    this.id51_XAxisUnit = Reader.NameTable.Add("XAxisUnit");
                    this.id22_MaskString = Reader.NameTable.Add("MaskString");
                    this.id16_PropertyName = Reader.NameTable.Add("PropertyName");
                    this.id6_DeviceCapability = Reader.NameTable.Add("DeviceCapability");
                    this.id21_FormatString = Reader.NameTable.Add("FormatString");
                    this.id63_DeviceCapabilityDriverItems = Reader.NameTable.Add("DeviceCapabilityDriverItems");
                    // The root name is atomized like all others, so the root test in Read23 fails
                    // for a root whose name differs even in case, such as lcCapabilitiesBaseType.
                    this.id1_LCCapabilitiesBaseType = Reader.NameTable.Add("LCCapabilitiesBaseType");
                }
            }

            /// <summary>
            /// Pairs the reader and writer classes. The base serializer calls these to get a fresh
            /// instance for every operation.
            /// </summary>
            public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {

                /// <summary>
                /// The base XmlSerializer calls this at the start of each Deserialize, initializes
                /// the new reader with the input, which runs InitIDs, and then passes it to the
                /// Deserialize override below.
                /// </summary>
                protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
                    return new FlexCubeDeviceCapabilitiesSerializer.Content.XmlSerializationReaderLCCapabilitiesBaseType();
                }

                /// <summary>
                /// Likewise at the start of each Serialize: the new writer is initialized with the
                /// output and then passed to the Serialize override below.
                /// </summary>
                protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
                    return new FlexCubeDeviceCapabilitiesSerializer.Content.XmlSerializationWriterLCCapabilitiesBaseType();
                }
            }

            /// <summary>
            /// Concrete serializer for the LCCapabilitiesBaseType root element.
            /// </summary>
            public sealed class LCCapabilitiesBaseTypeSerializer : FlexCubeDeviceCapabilitiesSerializer.Content.XmlSerializer1 {

                /// <summary>
                /// Checks only that the current start element is LCCapabilitiesBaseType in no
                /// namespace; the content may still fail to read.
                /// </summary>
                public override bool CanDeserialize(System.Xml.XmlReader xmlReader) {
                    // IsStartElement calls MoveToContent first, so it may move the reader past the
                    // declaration and comments before testing; a root with the right local name
                    // but in a namespace gives false.
                    return xmlReader.IsStartElement("LCCapabilitiesBaseType", "");
                }

                /// <summary>
                /// The cast needs the writer created by CreateWriter above; any other writer throws
                /// InvalidCastException.
                /// </summary>
                protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
                    ((FlexCubeDeviceCapabilitiesSerializer.Content.XmlSerializationWriterLCCapabilitiesBaseType)(writer)).Write23_LCCapabilitiesBaseType(objectToSerialize);
                }

                /// <summary>
                /// The cast needs the reader created by CreateReader above.
                /// </summary>
                protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
                    // Returns whatever Read23 produces, typed as object; null means a nil root or
                    // a document whose first content node is not an element.
                    return ((FlexCubeDeviceCapabilitiesSerializer.Content.XmlSerializationReaderLCCapabilitiesBaseType)(reader)).Read23_LCCapabilitiesBaseType();
                }
            }

            /// <summary>
            /// Contract that maps the root type to its read and write entry points and to the typed
            /// serializer.
            /// </summary>
            public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation {

                /// <summary>
                /// Caches the table that ReadMethods builds on first use; null until then.
                /// </summary>
                private System.Collections.Hashtable readMethods;

                private System.Collections.Hashtable writeMethods;

                /// <summary>
                /// Caches the TypedSerializers table, whose single value is one serializer instance
                /// shared by everyone who reads the table.
                /// </summary>
                private System.Collections.Hashtable typedSerializers;

                /// <summary>
                /// Returns a new reader on each access, so no state carries over between reads.
                /// </summary>
                public override System.Xml.Serialization.XmlSerializationReader Reader {
                    get {
                        return new FlexCubeDeviceCapabilitiesSerializer.Content.XmlSerializationReaderLCCapabilitiesBaseType();
                    }
                }

                /// <summary>
                /// Returns a new writer on each access, for the same reason.
                /// </summary>
                public override System.Xml.Serialization.XmlSerializationWriter Writer {
                    get {
                        return new FlexCubeDeviceCapabilitiesSerializer.Content.XmlSerializationWriterLCCapabilitiesBaseType();
                    }
                }

                /// <summary>
                /// Built on first use. Without a lock, two threads may each build a table; both
                /// hold the same single entry. The key is the type's full name, "::", then the
                /// namespace, which is empty here.
                /// </summary>
                public override System.Collections.Hashtable ReadMethods {
                    get {
                        if ((this.readMethods == null)) {
                            System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                            // The value is the name of the reader's root method as a string, not a
                            // delegate; it must keep matching Read23_LCCapabilitiesBaseType if
                            // that method is renamed.
                            _tmp["Agilent.LCDrivers.LCBaseBO.Serializer.LCCapabilitiesBaseType::"] = "Read23_LCCapabilitiesBaseType";
                            // If another thread stored its table between the two null tests, this
                            // thread's table is dropped and the stored one returned. The test does
                            // not close that race completely, as the field is read without a lock.
                            if ((readMethods == null)) {
                                readMethods = _tmp;
                            }
                        }
                        return this.readMethods;
                    }
                }

                /// <summary>
                /// Built the same way as ReadMethods, with the same key pointing at the write entry
                /// point.
                /// </summary>
                public override System.Collections.Hashtable WriteMethods {
                    get {
                        if ((this.writeMethods == null)) {
                            System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                            // The value names the writer's root method and must keep matching
                            // Write23_LCCapabilitiesBaseType.
                            _tmp["Agilent.LCDrivers.LCBaseBO.Serializer.LCCapabilitiesBaseType::"] = "Write23_LCCapabilitiesBaseType";
                            if ((writeMethods == null)) {
                                writeMethods = _tmp;
                            }
                        }
                        return this.writeMethods;
                    }
                }

                /// <summary>
                /// Built the same way; the single entry maps the root key to a serializer instance.
                /// </summary>
                public override System.Collections.Hashtable TypedSerializers {
                    get {
                        if ((this.typedSerializers == null)) {
                            System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                            // Add is used here where the other two properties use the indexer; on
                            // a fresh table the key cannot exist yet, so Add does not throw. A
                            // thread whose table loses the race also discards the serializer it
                            // created.
                            _tmp.Add("Agilent.LCDrivers.LCBaseBO.Serializer.LCCapabilitiesBaseType::", new FlexCubeDeviceCapabilitiesSerializer.Content.LCCapabilitiesBaseTypeSerializer());
                            if ((typedSerializers == null)) {
                                typedSerializers = _tmp;
                            }
                        }
                        return this.typedSerializers;
                    }
                }

                /// <summary>
                /// Only the root type is handled; every other type, including the nested ones,
                /// gives false.
                /// </summary>
                public override System.Boolean CanSerialize(System.Type type) {
                    // Exact type equality: a class derived from the root type gives false.
                    return (type == typeof(LCCapabilitiesBaseType));
                }

                /// <summary>
                /// Unlike TypedSerializers, which holds one instance, this creates a new serializer
                /// on every call for the root type.
                /// </summary>
                public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
                    if ((type == typeof(LCCapabilitiesBaseType))) {
                        return new FlexCubeDeviceCapabilitiesSerializer.Content.LCCapabilitiesBaseTypeSerializer();
                    }
                    // Null tells the caller that this contract has no serializer for the type.
                    return null;
                }
            }
        }
    }
}
