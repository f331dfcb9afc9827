using System;
using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
    public abstract class DeviceCapabilitiesPart : BusinessObject, IDeviceCapabilitiesPart
    {
        /// <summary>
        /// Private lock object, so only calls to CopyUnitDefinitionValues on this instance are
        /// serialized, not outside code locking on the object.
        /// </summary>
        private readonly object m_lock = new object();




        private readonly CapabilitiesBaseType m_root;
        /// <summary>
        /// Root-Objekt
        /// </summary>
        [IncludeIntoReport(false)]
        [NoLimitCheck(true)]
        public CapabilitiesBaseType Root
        {
            get
            {
                // A null root means this part is itself the capabilities root; the cast throws if
                // it is not a CapabilitiesBaseType.
                return m_root ?? (CapabilitiesBaseType)this;
            }
        }

        /// <summary>
        /// Implementation of the interface function <see cref="IDeviceCapabilitiesPart.Root"/>
        /// </summary>
        ICapabilities IDeviceCapabilitiesPart.Root
        {
            get
            {
                return Root;
            }
        }



        /// <summary>
        /// Create business object
        /// </summary>
        /// <param name="root"></param>
        protected DeviceCapabilitiesPart(CapabilitiesBaseType root)
        {
            m_root = root;
        }



        /// <summary>
        /// see <see cref="DriverBaseBO.BusinessObject.CreateSerializerObject"/>
        /// </summary>
        protected sealed override object CreateSerializerObject()
        {
            // Capability parts are read-only: writing them through the serializer is always
            // refused, and derived classes cannot override this.
            throw new NotSupportedException("Object not serializable");
        }


        /// <summary>
        /// see <see cref="DriverBaseBO.BusinessObject.OnCopyToSerializer"/>
        /// </summary>
        /// <param name="serObj"></param>
        protected sealed override void OnCopyToSerializer(object serObj)
        {
            throw new NotSupportedException("Object not serializable");
        }




        /// <summary>
        /// Sucht im gegebenen DeviceUnits-Objekt die Unitdescription von "SourceProperty" und kopiert
        /// die Einheitendefinition in den eigenen DeviceUnits-Descriptor der UnitDef von "TargetProperty".
        /// </summary>
        /// <remarks>
        /// Diese Funktion dient der Erfüllung folgender Anforderung:
        /// Für ein bestimmtes Property -welches mehrere Einheiten haben kann- muss eine Einheiten umschaltung möglich
        /// sein, obwohl nur das "Source-Device" die Unit-Deskription ausgefüllt hat.
        /// Bsp. Property "ConfigSignalProperties.SampleInterval" ist abgeleitet von "SignalProperties.SampleInterval"
        /// -so dass für dieses Property auch die UnitDeskription von SignalProperties.SampleInterval verwendet werden sollen.
        /// </remarks>
        /// <param name="sourceUnits">DeviceUnits as source for a unit description</param>
        /// <param name="sourceType">Property type to find the correct unit description</param>
        /// <param name="sourceProperty">Property of the property type to find the correct unit description</param>
        /// <param name="sourceModuleType">ModuleType to find the correct unit description when same property exists for various device types</param>
        /// <param name="targetType">Property type to find the correct unit description</param>
        /// <param name="targetProperty">Property of the property type to find the correct unit description</param>
        /// <param name="targetModuleType">ModuleType to find the correct unit description when same property exists for various device types</param>
        public void CopyUnitDefinitionValues(DeviceUnitsType sourceUnits, Type sourceType, string sourceProperty, string sourceModuleType,
                                                Type targetType, string targetProperty, string targetModuleType)
        {
            lock (this.m_lock)
            {
                // The source can come from another device's units, while the target is always
                // looked up in this object's own root.
                UnitDefinitionType source = DeviceUnitsType.FindUnitDefinition(sourceUnits, sourceType, sourceProperty, sourceModuleType);
                UnitDefinitionType target = DeviceUnitsType.FindUnitDefinition(this.Root.DeviceUnits, targetType, targetProperty, targetModuleType);

                // Wenn NULL -> Kein UnitDescriptor der beiden gefunden? -> kein Umrechnungsmöglichkeit
                if (target != null && source != null)
                {
                    // Copy the base unit of the found unit
                    target.BaseUnit.CopyFrom(source.BaseUnit);

                    // Remove all an copy the ConversionUnit-Descriptions of the found unit
                    target.ConversionUnits.Clear();
                    // Each conversion unit is copied into a new object owned by the target's root,
                    // so the target shares no description objects with the source.
                    foreach (UnitDescriptionType udt in source.ConversionUnits)
                    {
                        UnitDescriptionType possib = new UnitDescriptionType(target.Root);
                        possib.CopyFrom(udt);
                        target.ConversionUnits.Add(possib);
                    }
                }
            }
        }




        /// <summary>
        /// Mapt die Capabilities-Unit auf die .NET-Unit
        /// </summary>
        /// <param name="serEnum"></param>
        /// <returns></returns>
        protected static UnitEnum MapUnit(UnitEnum serEnum)
        {
            // Maps each known member to itself; any member not listed, including one added later
            // to UnitEnum, becomes Undefined.
            switch (serEnum)
            {
                case UnitEnum.NoUnit: return UnitEnum.NoUnit;
                case UnitEnum.Time_h: return UnitEnum.Time_h;
                case UnitEnum.Time_m: return UnitEnum.Time_m;
                case UnitEnum.Time_s: return UnitEnum.Time_s;
                case UnitEnum.Time_ms: return UnitEnum.Time_ms;
                case UnitEnum.Time_mus: return UnitEnum.Time_mus;
                case UnitEnum.Pressure_mbar: return UnitEnum.Pressure_mbar;
                case UnitEnum.Pressure_bar: return UnitEnum.Pressure_bar;
                case UnitEnum.Pressure_psi: return UnitEnum.Pressure_psi;
                case UnitEnum.Volume_l: return UnitEnum.Volume_l;
                case UnitEnum.Volume_ml: return UnitEnum.Volume_ml;
                case UnitEnum.Volume_mul: return UnitEnum.Volume_mul;
                case UnitEnum.Flow_ml_min: return UnitEnum.Flow_ml_min;
                case UnitEnum.Flow_mul_min: return UnitEnum.Flow_mul_min;
                case UnitEnum.FlowRamp_ml_min2: return UnitEnum.FlowRamp_ml_min2;
                case UnitEnum.Percent: return UnitEnum.Percent;
                case UnitEnum.Compress_1_bar: return UnitEnum.Compress_1_bar;
                case UnitEnum.Temperature_C: return UnitEnum.Temperature_C;
                case UnitEnum.Wavelength_nm: return UnitEnum.Wavelength_nm;
                case UnitEnum.Absorbance_mAU: return UnitEnum.Absorbance_mAU;
                case UnitEnum.Absorbance_AU: return UnitEnum.Absorbance_AU;
                case UnitEnum.Luminescence_LU: return UnitEnum.Luminescence_LU;
                case UnitEnum.RefractiveIndex_nRIU: return UnitEnum.RefractiveIndex_nRIU;
                case UnitEnum.Counts: return UnitEnum.Counts;
                case UnitEnum.Length_cm: return UnitEnum.Length_cm;
                case UnitEnum.Length_mm: return UnitEnum.Length_mm;
                case UnitEnum.Length_mum: return UnitEnum.Length_mum;
                case UnitEnum.Pressure_kPa: return UnitEnum.Pressure_kPa;
                case UnitEnum.Voltage_V: return UnitEnum.Voltage_V;
                case UnitEnum.Voltage_mV: return UnitEnum.Voltage_mV;
                case UnitEnum.Current_A: return UnitEnum.Current_A;
                case UnitEnum.Current_mA: return UnitEnum.Current_mA;
                case UnitEnum.Current_muA: return UnitEnum.Current_muA;
                case UnitEnum.Voltage_KV: return UnitEnum.Voltage_KV;
                case UnitEnum.Power_W: return UnitEnum.Power_W;
                case UnitEnum.Power_mW: return UnitEnum.Power_mW;
                case UnitEnum.Pressure_MPa: return UnitEnum.Pressure_MPa;
                case UnitEnum.Viscosity_cP: return UnitEnum.Viscosity_cP;
                case UnitEnum.Molarity_mM: return UnitEnum.Molarity_mM;
                case UnitEnum.Volume_nl: return UnitEnum.Volume_nl;
                case UnitEnum.Flow_nl_min: return UnitEnum.Flow_nl_min;
                case UnitEnum.Angstrom: return UnitEnum.Angstrom;
                case UnitEnum.Compress_1_GPa: return UnitEnum.Compress_1_GPa;
                case UnitEnum.Absorbance_mAU_cm: return UnitEnum.Absorbance_mAU_cm;
                case UnitEnum.Frequency_Hz: return UnitEnum.Frequency_Hz;
                default: return UnitEnum.Undefined;
            }
        }              
    }
}
