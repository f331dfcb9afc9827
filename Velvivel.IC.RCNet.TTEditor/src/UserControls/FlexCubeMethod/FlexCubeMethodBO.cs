/*
 * Supplies the FlexCube-specific parts of a method business object built on LCMethodBaseBO. It
 * provides factories for method instances and resource mappers, plus the XML schema, resource
 * managers and serializer used to read and write method files. It also supplies localized text for
 * reports and error messages, and the validation rules. Per-entry validation tests a timetable
 * entry against each instruction type in turn and checks its values against fixed bounds or
 * against the ConfigurationObject given to the constructor, adding one BOValidationError per
 * failed rule. A method-level check covers the main pump flow, and OnMakePlausible resets off-step
 * rates and flows to the full-default method's values.
 */
namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Resources;
    using System.Xml.Serialization;
    using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeConfig;
    using Velvivel.IC.RCNet.TTEditor.UserControls.Method;
    using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Flamingo.Move;
    using static Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.Helper;
    using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.Injector;
    using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.ConductivityDetector;
    using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.AmperometricDetector;
    using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.Pump;
    using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Lumen.AbsorbanceDetector;
    using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.RemoteBox;
    using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino;
    using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Events;
    using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.PeristalticPump;
    using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Flamingo.PeristalticPump;
    using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Flamingo.Stirrer;
    using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.MSM;
    using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.AliasMove;
    using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.FullLoop;
    using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.PartialLoop;
    using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.PickupLoop;
    using Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Alias;

    /// <summary>
    /// FlexCube method business object.
    /// </summary>
    public sealed class FlexCubeMethodBO : LCMethodBaseBO<FlexCubeMethod, FlexCubeConfig>
    {
        /// <summary>
        /// The resource mapper
        /// </summary>
        private readonly FlexCubeMethodResourceMapper m_resourceMapper;

        /// <summary>
        /// The error margin for floating point values division.
        /// </summary>
        private double TOLERANCE;

        /// <summary>
        /// Gets the configuration object.
        /// </summary>
        /// <value>
        /// The configuration object.
        /// </value>
        private ConfigurationObject ConfigurationObject { get; }

        /// <summary>
        /// Gets the resource mapper.
        /// </summary>
        /// <value>
        /// The resource mapper.
        /// </value>
        protected override ResourceMapper ResourceMapper
        {
            // Returns the mapper built once in the constructor, so every lookup made through the
            // base class uses the configuration given at construction.
            get
            {
                return m_resourceMapper;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FlexCubeMethodBO"/> class.
        /// </summary>
        /// <param name="flexCubeConfig">FlexCubeMethod flexCubeConfig.</param>
        /// <param name="configurationObject">Configuration object.</param>
        internal FlexCubeMethodBO(FlexCubeConfig flexCubeConfig, ConfigurationObject configurationObject)
            : base(flexCubeConfig)
        {
            // Get-only property, assigned only here, so the instrument counts, detectors, MSB
            // devices and alias settings read by every plausibility check stay fixed for this
            // object's lifetime.
            this.ConfigurationObject = configurationObject;
            // This mapper backs ResourceMapper, GetResourceString and both report methods, pairing
            // the FlexCube method resources with this configuration; GetNewMethodResourceMapper
            // builds separate mappers for other configurations.
            m_resourceMapper = new FlexCubeMethodResourceMapper(FlexCubeMethodResources.ResourceManager, flexCubeConfig);
        }

        /// <summary>
        /// Gets the new infrastructure method instance.
        /// </summary>
        /// <param name="boType">Type of the bo.</param>
        /// <param name="dataType">Type of the data.</param>
        /// <param name="configuration">The configuration.</param>
        /// <returns>
        /// Infrastructure method instance
        /// </returns>
        protected override IMethod GetNewInfrastructureMethodInstance(Type boType, MethodPart.DataType dataType, IConfiguration configuration)
        {
            // boType is not used; the new instance gets this object as its owner, together with
            // the service provider, the configuration and the requested data type.
            return new FlexCubeMethod(this.ServiceProvider, this, configuration, dataType);
        }

        /// <summary>
        /// Gets the new method instance.
        /// </summary>
        /// <param name="boType">Type of the bo.</param>
        /// <param name="configuration">The configuration.</param>
        /// <param name="fullDefault">The full default.</param>
        /// <param name="defaultMethod">The default method.</param>
        /// <param name="lowerLimit">The lower limit.</param>
        /// <param name="upperLimit">The upper limit.</param>
        /// <returns>
        /// Method instance
        /// </returns>
        protected override IMethod GetNewMethodInstance(Type boType, IConfiguration configuration, IMethod fullDefault, IMethod defaultMethod, IMethod lowerLimit, IMethod upperLimit)
        {
            // Each limit and default argument is cast to FlexCubeMethod, so a method of another
            // type throws InvalidCastException, while a null argument passes through the cast as
            // null; boType is not used.
            return new FlexCubeMethod(this.ServiceProvider, this, configuration, (FlexCubeMethod)lowerLimit, (FlexCubeMethod)upperLimit, (FlexCubeMethod)fullDefault, (FlexCubeMethod)defaultMethod);
        }

        /// <summary>
        /// Gets the new method resource mapper.
        /// </summary>
        /// <param name="configuration">The configuration.</param>
        /// <returns>
        /// Method resource mapper.
        /// </returns>
        protected override ResourceMapper GetNewMethodResourceMapper(IConfiguration configuration)
        {
            // Unlike the ResourceMapper property, this creates a new mapper for the given
            // configuration on each call, and the cast throws InvalidCastException if that
            // configuration is not a FlexCubeConfig.
            return new FlexCubeMethodResourceMapper(FlexCubeMethodResources.ResourceManager, (FlexCubeConfig)configuration);
        }

        /// <summary>
        /// Gets the XML schema string.
        /// </summary>
        /// <returns>XML string.</returns>
        protected override string GetXmlSchemaString()
        {
            // The schema text comes from the current schema resources, while the resource managers
            // that go with it come from GetXmlSchemaResources.
            return CurrentXmlSchemaResources.FlexCubeMETHOD_XSD;
        }

        /// <summary>
        ///  Returns list of resource hierarchy for a method instance
        /// </summary>
        /// <returns>XML schema resource hierarchy</returns>
        protected override List<ResourceManager> GetXmlSchemaResources()
        {
            // Delegates to the static helper, which builds the list without asking the base class
            // for its own entries.
            return ResourceHierarchyGetXmlSchemaResources();
        }

        /// <summary>
        ///  Returns list of resource hierarchy for a method instance
        ///  !IMPORTANT!
        ///  No base class call
        /// </summary>
        /// <returns>XML schema resource hierarchy</returns>
        private static List<ResourceManager> ResourceHierarchyGetXmlSchemaResources()
        {
            // A new list is built on each call, so a caller may change it without affecting later
            // calls.
            var resourceManagers = new List<ResourceManager>();

            // The base schema manager goes first, so the list is ordered from base entry to
            // extension entries.
            resourceManagers.Add(XmlSchemaResources.ResourceManager);
            // AddRange appends the helper's entries after the first one, keeping their order.
            resourceManagers.AddRange(ResourceHierarchyGetXmlSchemaResourcesEx());
            return resourceManagers;
        }

        /// <summary>
        /// Returns list of resource hierarchy for a method instance
        /// </summary>
        /// <returns>XML schema resource hierarchy</returns>
        private static List<ResourceManager> ResourceHierarchyGetXmlSchemaResourcesEx()
        {
            // A separate list from the caller's; the caller copies its entries with AddRange, so
            // later changes to this list do not reach the caller.
            List<ResourceManager> resourceManagers = new List<ResourceManager>();

            // The only entry added here; any further manager added in this method ends up after
            // the base entry in ResourceHierarchyGetXmlSchemaResources.
            resourceManagers.Add(XmlSchemaResources.ResourceManager);

            return resourceManagers;
        }

        /// <summary>
        /// Gets the XML resource manager.
        /// </summary>
        /// <returns>Resource manager for localization.</returns>
        protected override ResourceManager GetXmlResourceManager()
        {
            // Localized XML texts come from one fixed resource manager that does not depend on the
            // configuration.
            return XmlResources.ResourceManager;
        }

        /// <summary>
        /// Creates the XML serializer.
        /// </summary>
        /// <returns>Serializer that support the serialization of FlexCube method to and from a configuration file.</returns>
        protected override XmlSerializer CreateXMLSerializer()
        {
            // Serializer setup lives in FlexCubeMethodSerializer.Create; this override only hands
            // its result to the base class.
            return FlexCubeMethodSerializer.Create();
        }

        /// <summary>
        /// Gets the resource string.
        /// </summary>
        /// <param name="resourceName">Name of the resource.</param>
        /// <returns>
        /// Resource string.
        /// </returns>
        public override string GetResourceString(string resourceName)
        {
            // Goes through the mapper built in the constructor, so the lookup uses the
            // construction-time configuration.
            return m_resourceMapper.GetString(resourceName);
        }

        /// <summary>
        /// Gets the attributes from resources to build a text report.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="value">The method parameter value.</param>
        /// <param name="formatString">The format string, can be null.</param>
        /// <param name="localizedName">Name is the label name and the value name bundles into one.</param>
        /// <param name="localizedValue">Value is the method parameter value and the unit, if it exist, without any reference to IFormatProvider.</param>
        /// <param name="bExcludeFromReport">flag, indicating if a attribute must not be exported (TextReportWriter).</param>
        public override void GetReportPropertyAttributes(string propertyName, object value, string formatString, out string localizedName, out string localizedValue, out bool bExcludeFromReport)
        {
            // The mapper fills both out values, taking -1 as its index argument and the caller's
            // format string; the value may be replaced below.
            m_resourceMapper.GetPropertyStrings(propertyName, value, -1, formatString, out localizedName, out localizedValue);
            // This override never excludes a property from the text report.
            bExcludeFromReport = false;

            // Only the timetable function property gets special handling: its value is looked up
            // as a function name, and if value is not a string the as cast hands null to
            // GetTimetableFunction.
            if (propertyName == "Timetable_TimetableEntry_Function")
            {
                // try to get a more detail description of the function parameter
                localizedValue = m_resourceMapper.GetTimetableFunction(value as string);
            }
        }

        /// <summary>
        /// Gets the property name from the resources to build a text report.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="localizedName">Localized name of the property.</param>
        /// <param name="bExcludeFromReport">flag, indicating if a property name attribute must not be exported (TextReportWriter).</param>
        public override void GetReportPropertyName(string propertyName, out string localizedName, out bool bExcludeFromReport)
        {
            // The name comes straight from the mapper, and because bExcludeFromReport is always
            // false, every property name appears in the report.
            localizedName = m_resourceMapper.GetPropertyName(propertyName);
            bExcludeFromReport = false;
        }

        /// <summary>
        /// Builds the limit error text from entries 1 and 2 of error.Values and the error's unit;
        /// entry 0 is not used here.
        /// </summary>
        protected override string GetLimitErrorText(BOValidationError error)
        {
            // No format provider is passed, so the numbers are formatted with the current culture.
            return string.Format(FlexCubeMethodResources.Validation_ErrorEntryLimit, error.Values.GetValue(1), error.Values.GetValue(2), error.Unit);
        }

        /// <summary>
        /// Do the plausibility check for an TimetableEntryBaseType entity.
        /// </summary>
        /// <param name="context">The validation context.</param>
        /// <param name="errors">The list of errors during the validation.</param>
        /// <param name="ttEntry">The timetable entry to validate.</param>
        /// <param name="idx">The index number, needed for the error object.</param>
        protected override void DoPlausibilityCheck(IValidationContext context, List<BOValidationError> errors, ITimetableEntry ttEntry, int idx)
        {
            // Base checks run first, so their errors come before the FlexCube-specific ones in the
            // list.
            base.DoPlausibilityCheck(context, errors, ttEntry, idx);

            // Scratch bounds shared by all blocks below. The MSB rate and volume helpers write
            // them through ref, and the alias needle-height checks set them to 2 and 6, so each
            // message reads the values set just before it.
            double minValue = 0.00;
            double maxValue = 0.00;
            // Each block tests the entry with an as cast and runs only for that type. No block
            // returns early, so one entry can collect several errors, and inside a block each rule
            // reports its own error unless the rules are joined by else.
            Injector injector = ttEntry as Injector;
            if (injector != null)
            {
                // Only negative start positions fail; zero passes.
                if (injector.StartPosition < 0)
                {
                    string description = string.Format(CultureInfo.CurrentCulture, FlexCubeMethodResources.Validation_InjectorStartPositionError, injector.StartPosition);
                    // Each error records the property name, the formatted description, the entry
                    // and the current Method; the property string is the entry's property name.
                    errors.Add(BoErrorHelper.CreatePlausibilityError("StartPosition", null, description, ttEntry, Method));
                }

                // Injector indexes are 1-based and capped by the configured count: with
                // InjectorsCount 2, indexes 0 and 3 fail, while 1 and 2 pass.
                if (injector.Index < 1 || injector.Index > ConfigurationObject.InjectorsCount)
                {
                    string description = string.Format(CultureInfo.CurrentCulture, FlexCubeMethodResources.Validation_InjectorIndexError, injector.Index);
                    errors.Add(BoErrorHelper.CreatePlausibilityError("Index", null, description, ttEntry, Method));
                }
            }

            MeasureConductivity measureConductivity = ttEntry as MeasureConductivity;
            if (measureConductivity != null)
            {
                // The < 1 test short-circuits the lookup; otherwise the index must match a
                // configured detector named "Detector", using the 1-based to 0-based mapping in
                // ValidateDetectorIndex.
                if (measureConductivity.Index < 1 || !this.ValidateDetectorIndex("Detector", measureConductivity.Index))
                {
                    string description = string.Format(CultureInfo.CurrentCulture, FlexCubeMethodResources.Validation_DetectorIndexError, measureConductivity.Index);
                    errors.Add(BoErrorHelper.CreatePlausibilityError("Index", null, description, ttEntry, Method));
                }
            }

            MeasureCurrent measureCurrent = ttEntry as MeasureCurrent;
            if (measureCurrent != null)
            {
                // Current measurements look up detectors named "VADetector", unlike conductivity;
                // charge measurements below use the same name.
                if (measureCurrent.Index < 1 || !this.ValidateDetectorIndex("VADetector", measureCurrent.Index))
                {
                    string description = string.Format(CultureInfo.CurrentCulture, FlexCubeMethodResources.Validation_DetectorIndexError, measureCurrent.Index);
                    errors.Add(BoErrorHelper.CreatePlausibilityError("Index", null, description, ttEntry, Method));
                }
            }

            MeasureCharge measureCharge = ttEntry as MeasureCharge;
            if (measureCharge != null)
            {
                if (measureCharge.Index < 1 || !this.ValidateDetectorIndex("VADetector", measureCharge.Index))
                {
                    string description = string.Format(CultureInfo.CurrentCulture, FlexCubeMethodResources.Validation_DetectorIndexError, measureCharge.Index);
                    errors.Add(BoErrorHelper.CreatePlausibilityError("Index", null, description, ttEntry, Method));
                }
            }

            MeasurePressure measurePressure = ttEntry as MeasurePressure;
            if (measurePressure != null)
            {
                // Pressure readings are checked against a pump index, bounded by PumpsCount in
                // ValidatePumpIndex, which also applies the lower bound tested here.
                if (measurePressure.Index < 1 || !this.ValidatePumpIndex(measurePressure.Index))
                {
                    string description = string.Format(CultureInfo.CurrentCulture, FlexCubeMethodResources.Validation_PumpIndexError, measurePressure.Index);
                    errors.Add(BoErrorHelper.CreatePlausibilityError("Index", null, description, ttEntry, Method));
                }
            }

            MeasureAbsorbance measureAbsorbance = ttEntry as MeasureAbsorbance;
            if (measureAbsorbance != null)
            {
                // The channel has a fixed range of 1 to 8, inclusive, and does not depend on the
                // configuration.
                if (measureAbsorbance.Channel < 1 || measureAbsorbance.Channel > 8)
                {
                    string description = string.Format(CultureInfo.CurrentCulture, FlexCubeMethodResources.Validation_ChannelError, measureAbsorbance.Channel);
                    errors.Add(BoErrorHelper.CreatePlausibilityError("Channel", null, description, ttEntry, Method));
                }
            }

            Move move = ttEntry as Move;
            if (move != null)
            {
                // Vial bounds come from the configuration: with MaxVial 120, vials 1 to 120 pass
                // and 0 or 121 fail.
                if (move.Vial < 1 || move.Vial > ConfigurationObject.MaxVial)
                {
                    string description = string.Format(CultureInfo.CurrentCulture, FlexCubeMethodResources.Validation_MoveVialError, move.Vial, 1, ConfigurationObject.MaxVial);
                    // This message gets the bad value together with both bounds, 1 and MaxVial,
                    // while the fixed-range messages below get only the value.
                    errors.Add(BoErrorHelper.CreatePlausibilityError("Vial", null, description, ttEntry, Method));
                }

                // External position and depth use fixed inclusive bounds of 1 to 4 and 0 to 235.
                if (move.ExternalPosition < 1 || move.ExternalPosition > 4)
                {
                    string description = string.Format(CultureInfo.CurrentCulture, FlexCubeMethodResources.Validation_MoveExternalPositionError, move.ExternalPosition);
                    errors.Add(BoErrorHelper.CreatePlausibilityError("ExternalPosition", null, description, ttEntry, Method));
                }

                // The three Move rules are independent, so one entry can add up to three errors;
                // both ends of the depth range pass.
                if (move.Depth < 0 || move.Depth > 235)
                {
                    string description = string.Format(CultureInfo.CurrentCulture, FlexCubeMethodResources.Validation_MoveDepthError, move.Depth);
                    errors.Add(BoErrorHelper.CreatePlausibilityError("Depth", null, description, ttEntry, Method));
                }
            }

            SetLines setLines = ttEntry as SetLines;
            if (setLines != null)
            {
                // There is no < 1 test here, so the lookup alone decides: the entry index must
                // equal one plus the parsed index of a configured MSB device of type "770".
                if (!this.ValidateMsbDeviceIndex("770", setLines.Index))
                {
                    string description = string.Format(CultureInfo.CurrentCulture, FlexCubeMethodResources.Validation_RemoteBoxIndexError, setLines.Index);
                    errors.Add(BoErrorHelper.CreatePlausibilityError("Index", null, description, ttEntry, Method));
                }

                // Pulse length must lie between 100 and 1000, inclusive.
                if (setLines.PulseLength < 100 || setLines.PulseLength > 1000)
                {
                    string description = string.Format(CultureInfo.CurrentCulture, FlexCubeMethodResources.Validation_SetLinesPulselengthError, setLines.PulseLength);
                    errors.Add(BoErrorHelper.CreatePlausibilityError("PulseLength", null, description, ttEntry, Method));
                }
            }

            ScanLines scanLines = ttEntry as ScanLines;
            if (scanLines != null)
            {
                // Uses the same type "770" device lookup as SetLines.
                if (!this.ValidateMsbDeviceIndex("770", scanLines.Index))
                {
                    string description = string.Format(CultureInfo.CurrentCulture, FlexCubeMethodResources.Validation_RemoteBoxIndexError, scanLines.Index);
                    errors.Add(BoErrorHelper.CreatePlausibilityError("Index", null, description, ttEntry, Method));
                }

                // The time-out range of 0.0 to 9999.9 is inclusive at both ends, so zero passes.
                if (scanLines.TimeOut < 0.0 || scanLines.TimeOut > 9999.9)
                {
                    string description = string.Format(CultureInfo.CurrentCulture, FlexCubeMethodResources.Validation_ScanLinesTimeOutError, scanLines.TimeOut);
                    errors.Add(BoErrorHelper.CreatePlausibilityError("TimeOut", null, description, ttEntry, Method));
                }
            }

            Dose dose = ttEntry as Dose;
            if (dose != null)
            {
                // Rate checks run only after the index is found, because the rate helper needs
                // that device's cylinder volume; a bad index adds only the index error.
                if (!this.ValidateMsbDeviceIndex("800", dose.Index))
                {
                    string description = string.Format(CultureInfo.CurrentCulture, FlexCubeMethodResources.Validation_DosinoIndexError, dose.Index);
                    errors.Add(BoErrorHelper.CreatePlausibilityError("Index", null, description, ttEntry, Method));
                }
                else
                {
                    // When this fails, minValue and maxValue hold whatever the helper left in them
                    // for this device, and the message shows them as the allowed range.
                    if (!this.ValidateMsbDeviceRate("800", dose.Index, dose.Rate, ref minValue, ref maxValue))
                    {
                        string description = string.Format(CultureInfo.CurrentCulture, FlexCubeMethodResources.Validation_DosinoRateError, dose.Rate, minValue, maxValue);
                        errors.Add(BoErrorHelper.CreatePlausibilityError("Rate", null, description, ttEntry, Method));
                    }

                    // Checked whether or not Rate failed, so a dose can report both rate errors;
                    // the helper runs again and refreshes minValue and maxValue before this
                    // message reads them.
                    if (!this.ValidateMsbDeviceRate("800", dose.Index, dose.FillingRate, ref minValue, ref maxValue))
                    {
                        string description = string.Format(CultureInfo.CurrentCulture, FlexCubeMethodResources.Validation_DosinoFillingRateError, dose.FillingRate, minValue, maxValue);
                        errors.Add(BoErrorHelper.CreatePlausibilityError("FillingRate", null, description, ttEntry, Method));
                    }
                }
            }

            Aspirate aspirate = ttEntry as Aspirate;
            if (aspirate != null)
            {
                // Uses the same type "800" device lookup as Dose.
                if (!this.ValidateMsbDeviceIndex("800", aspirate.Index))
                {
                    string description = string.Format(CultureInfo.CurrentCulture, FlexCubeMethodResources.Validation_DosinoIndexError, aspirate.Index);
                    errors.Add(BoErrorHelper.CreatePlausibilityError("Index", null, description, ttEntry, Method));
                }
                else
                {
                    // The volume check runs only when the rate passes, so at most one of rate and
                    // volume is reported for an aspirate entry.
                    if (!this.ValidateMsbDeviceRate("800", aspirate.Index, aspirate.Rate, ref minValue, ref maxValue))
                    {
                        string description = string.Format(CultureInfo.CurrentCulture, FlexCubeMethodResources.Validation_DosinoRateError, aspirate.Rate, minValue, maxValue);
                        errors.Add(BoErrorHelper.CreatePlausibilityError("Rate", null, description, ttEntry, Method));
                    }
                    else if (!this.ValidateMsbDeviceVolume("800", aspirate.Index, aspirate.Volume, ref minValue))
                    {
                        // The volume helper fails only when a matching device's cylinder volume is
                        // below the requested volume, and then sets minValue to 0.01; the message
                        // pairs that minimum with the entry's own CylinderVolume as the maximum.
                        string description = string.Format(CultureInfo.CurrentCulture, FlexCubeMethodResources.Validation_DosinoVolumeError, aspirate.Volume, minValue, aspirate.CylinderVolume);
                        errors.Add(BoErrorHelper.CreatePlausibilityError("Volume", null, description, ttEntry, Method));
                    }
                }
            }

            Fill fill = ttEntry as Fill;
            if (fill != null)
            {
                // Fill, and Eject below, check only the index and the rate, and the rate only when
                // the index is found.
                if (!this.ValidateMsbDeviceIndex("800", fill.Index))
                {
                    string description = string.Format(CultureInfo.CurrentCulture, FlexCubeMethodResources.Validation_DosinoIndexError, fill.Index);
                    errors.Add(BoErrorHelper.CreatePlausibilityError("Index", null, description, ttEntry, Method));
                }
                else if (!this.ValidateMsbDeviceRate("800", fill.Index, fill.Rate, ref minValue, ref maxValue))
                {
                    string description = string.Format(CultureInfo.CurrentCulture, FlexCubeMethodResources.Validation_DosinoRateError, fill.Rate, minValue, maxValue);
                    errors.Add(BoErrorHelper.CreatePlausibilityError("Rate", null, description, ttEntry, Method));
                }
            }

            Eject eject = ttEntry as Eject;
            if (eject != null)
            {
                if (!this.ValidateMsbDeviceIndex("800", eject.Index))
                {
                    string description = string.Format(CultureInfo.CurrentCulture, FlexCubeMethodResources.Validation_DosinoIndexError, eject.Index);
                    errors.Add(BoErrorHelper.CreatePlausibilityError("Index", null, description, ttEntry, Method));
                }
                else if (!this.ValidateMsbDeviceRate("800", eject.Index, eject.Rate, ref minValue, ref maxValue))
                {
                    string description = string.Format(CultureInfo.CurrentCulture, FlexCubeMethodResources.Validation_DosinoRateError, eject.Rate, minValue, maxValue);
                    errors.Add(BoErrorHelper.CreatePlausibilityError("Rate", null, description, ttEntry, Method));
                }
            }

            ChangePort changePort = ttEntry as ChangePort;
            if (changePort != null)
            {
                // ChangePort, Empty, Prepare and DoseInGradient entries are checked for the device
                // index only.
                if (!this.ValidateMsbDeviceIndex("800", changePort.Index))
                {
                    string description = string.Format(CultureInfo.CurrentCulture, FlexCubeMethodResources.Validation_DosinoIndexError, changePort.Index);
                    errors.Add(BoErrorHelper.CreatePlausibilityError("Index", null, description, ttEntry, Method));
                }
            }

            Empty empty = ttEntry as Empty;
            if (empty != null)
            {
                if (!this.ValidateMsbDeviceIndex("800", empty.Index))
                {
                    string description = string.Format(CultureInfo.CurrentCulture, FlexCubeMethodResources.Validation_DosinoIndexError, empty.Index);
                    errors.Add(BoErrorHelper.CreatePlausibilityError("Index", null, description, ttEntry, Method));
                }
            }

            Prepare prepare = ttEntry as Prepare;
            if (prepare != null)
            {
                if (!this.ValidateMsbDeviceIndex("800", prepare.Index))
                {
                    string description = string.Format(CultureInfo.CurrentCulture, FlexCubeMethodResources.Validation_DosinoIndexError, prepare.Index);
                    errors.Add(BoErrorHelper.CreatePlausibilityError("Index", null, description, ttEntry, Method));
                }
            }

            DoseInGradient doseInGradient = ttEntry as DoseInGradient;
            if (doseInGradient != null)
            {
                if (!this.ValidateMsbDeviceIndex("800", doseInGradient.Index))
                {
                    string description = string.Format(CultureInfo.CurrentCulture, FlexCubeMethodResources.Validation_DosinoIndexError, doseInGradient.Index);
                    errors.Add(BoErrorHelper.CreatePlausibilityError("Index", null, description, ttEntry, Method));
                }
            }

            EventSet eventSet = ttEntry as EventSet;
            if (eventSet != null)
            {
                // Event entries only need a name: null and "" both fail, while a name of only
                // spaces passes.
                if (string.IsNullOrEmpty(eventSet.Name))
                {
                    // The format call has no arguments, so the resource text is used as it stands
                    // apart from brace escapes; a placeholder in that text would throw
                    // FormatException.
                    string description = string.Format(CultureInfo.CurrentCulture, FlexCubeMethodResources.Validation_EventError);
                    errors.Add(BoErrorHelper.CreatePlausibilityError("Name", null, description, ttEntry, Method));
                }
            }

            EventReset eventReset = ttEntry as EventReset;
            if (eventReset != null)
            {
                if (string.IsNullOrEmpty(eventReset.Name))
                {
                    string description = string.Format(CultureInfo.CurrentCulture, FlexCubeMethodResources.Validation_EventError);
                    errors.Add(BoErrorHelper.CreatePlausibilityError("Name", null, description, ttEntry, Method));
                }
            }

            EventWait eventWait = ttEntry as EventWait;
            if (eventWait != null)
            {
                if (string.IsNullOrEmpty(eventWait.Name))
                {
                    string description = string.Format(CultureInfo.CurrentCulture, FlexCubeMethodResources.Validation_EventError);
                    errors.Add(BoErrorHelper.CreatePlausibilityError("Name", null, description, ttEntry, Method));
                }
            }

            PeristalticMsm peristalticMsm = ttEntry as PeristalticMsm;
            if (peristalticMsm != null)
            {
                // The rate must be a whole number: % 1 keeps the fractional part, so 12.5 gives
                // 0.5, and any remainder above TOLERANCE is reported. Math.Abs is needed because
                // C# % keeps the dividend's sign, so -12.5 % 1 is -0.5.
                if (Math.Abs(peristalticMsm.Rate % 1) > TOLERANCE)
                {
                    string description = string.Format(CultureInfo.CurrentCulture, FlexCubeMethodResources.Validation_RateDivisionError, FlexCubeMethodResources.Property_Timetable_TimetableEntry_Rate, 1);
                    errors.Add(BoErrorHelper.CreatePlausibilityError("Rate", null, description, ttEntry, Method));
                }

                // A zero rate is reported on its own; the message reads the rates of LowerLimit
                // and UpperLimit cast to PeristalticMsm, so if either is null the property access
                // throws NullReferenceException.
                if (peristalticMsm.Rate == 0)
                {
                    string description = string.Format(CultureInfo.CurrentCulture, FlexCubeMethodResources.Validation_PeristalticMsmRateError, peristalticMsm.Rate, ((PeristalticMsm)peristalticMsm.LowerLimit).Rate, ((PeristalticMsm)peristalticMsm.UpperLimit).Rate, 0);
                    errors.Add(BoErrorHelper.CreatePlausibilityError("Rate", null, description, ttEntry, Method));
                }

                // The index must lie between 1 and PeristalticPumpsCount; the peristaltic pump and
                // stirrer entries below have no index check.
                if (peristalticMsm.Index < 1 || peristalticMsm.Index > ConfigurationObject.PeristalticPumpsCount)
                {
                    string description = string.Format(CultureInfo.CurrentCulture, FlexCubeMethodResources.Validation_PeristalticMsmIndexError, peristalticMsm.Index);
                    errors.Add(BoErrorHelper.CreatePlausibilityError("Index", null, description, ttEntry, Method));
                }
            }

            PeristalticPump peristalticPump = ttEntry as PeristalticPump;
            if (peristalticPump != null)
            {
                // Same whole-number rate rule as for PeristalticMsm, with the same step of 1 in
                // the message.
                if (Math.Abs(peristalticPump.Rate % 1) > TOLERANCE)
                {
                    string description = string.Format(CultureInfo.CurrentCulture, FlexCubeMethodResources.Validation_RateDivisionError, FlexCubeMethodResources.Property_Timetable_TimetableEntry_Rate, 1);
                    errors.Add(BoErrorHelper.CreatePlausibilityError("Rate", null, description, ttEntry, Method));
                }

                // The zero-rate message casts the limit objects to PeristalticPump to read their
                // rates.
                if (peristalticPump.Rate == 0)
                {
                    string description = string.Format(CultureInfo.CurrentCulture, FlexCubeMethodResources.Validation_PeristalticPumpRateError, peristalticPump.Rate, ((PeristalticPump)peristalticPump.LowerLimit).Rate, ((PeristalticPump)peristalticPump.UpperLimit).Rate, 0);
                    errors.Add(BoErrorHelper.CreatePlausibilityError("Rate", null, description, ttEntry, Method));
                }
            }

            Stirrer stirrer = ttEntry as Stirrer;
            if (stirrer != null)
            {
                // Stirrer rates follow the same two rules: whole numbers only, and nonzero.
                if (Math.Abs(stirrer.Rate % 1) > TOLERANCE)
                {
                    string description = string.Format(CultureInfo.CurrentCulture, FlexCubeMethodResources.Validation_RateDivisionError, FlexCubeMethodResources.Property_Timetable_TimetableEntry_Rate, 1);
                    errors.Add(BoErrorHelper.CreatePlausibilityError("Rate", null, description, ttEntry, Method));
                }

                if (stirrer.Rate == 0)
                {
                    string description = string.Format(CultureInfo.CurrentCulture, FlexCubeMethodResources.Validation_StirrerRateError, stirrer.Rate, ((Stirrer)stirrer.LowerLimit).Rate, ((Stirrer)stirrer.UpperLimit).Rate, 0);
                    errors.Add(BoErrorHelper.CreatePlausibilityError("Rate", null, description, ttEntry, Method));
                }
            }

            PumpForVolume pfv = ttEntry as PumpForVolume;
            // Flow must be a multiple of 0.5, so 1.25 gives a remainder of 0.25 and is reported,
            // while 1.5 gives 0. PumpForTime below and the method-level pump flow share this rule.
            if (pfv != null && Math.Abs(pfv.Flow % 0.5) > TOLERANCE)
            {
                string description = string.Format(CultureInfo.CurrentCulture, FlexCubeMethodResources.Validation_FlowDivisionError, FlexCubeMethodResources.Property_Timetable_TimetableEntry_Flow, 0.5);
                errors.Add(BoErrorHelper.CreatePlausibilityError("Flow", null, description, ttEntry, Method));
            }

            PumpForTime pft = ttEntry as PumpForTime;
            if (pft != null && Math.Abs(pft.Flow % 0.5) > TOLERANCE)
            {
                string description = string.Format(CultureInfo.CurrentCulture, FlexCubeMethodResources.Validation_FlowDivisionError, FlexCubeMethodResources.Property_Timetable_TimetableEntry_Flow, 0.5);
                errors.Add(BoErrorHelper.CreatePlausibilityError("Flow", null, description, ttEntry, Method));
            }

            MsmStep msmStep = ttEntry as MsmStep;
            if (msmStep != null)
            {
                // The MSM step index must lie between 1 and MSMCount.
                if (msmStep.Index < 1 || msmStep.Index > ConfigurationObject.MSMCount)
                {
                    string description = string.Format(CultureInfo.CurrentCulture, FlexCubeMethodResources.Validation_MsmIndexError, msmStep.Index);
                    errors.Add(BoErrorHelper.CreatePlausibilityError("Index", null, description, ttEntry, Method));
                }
            }

            AliasMove aliasMove = ttEntry as AliasMove;
            if (aliasMove != null)
            {
                // Rack is the only position type whose column, row and rack are checked. The three
                // vial-from-sequence types check only the depth; any other type (wash, waste) is not checked here.
                if (aliasMove.PositionType == (int)TTAliasPositionType.Rack)
                {
                    // Columns reuse MaxVial as their upper bound, so MaxVial 12 allows columns 1
                    // to 12.
                    if (aliasMove.Column < 1 || aliasMove.Column > ConfigurationObject.MaxVial)
                    {
                        string description = string.Format(CultureInfo.CurrentCulture, FlexCubeMethodResources.Validation_AliasMoveColumnError, aliasMove.Column, 1, ConfigurationObject.MaxVial);
                        errors.Add(BoErrorHelper.CreatePlausibilityError("Column", null, description, ttEntry, Method));
                    }

                    // The allowed rows run from firstRow to lastRow, which is derived below from
                    // the rack type configured at the entry's rack position.
                    char firstRow = 'A'; // The first row is always A
                    char lastRow = 'A'; // Lets assume there is no row to select
                    int rackType = 5; // By default, the rack type is Generic, ie. no rack can be selected

                    // Determine if the left rack position can have rows to select.
                    if (aliasMove.RackPosition == (int)TTRackPosition.Left)
                    {
                        // A configured type of 5 leaves rackType at its default, which gives the
                        // same result as copying it; a rack position other than Left or Right also
                        // leaves it at 5.
                        if (ConfigurationObject.AliasLeftRackType != 5) // The rack type is not Generic
                        {
                            // The left rack's configured type replaces the default only when it is
                            // not 5.
                            rackType = ConfigurationObject.AliasLeftRackType;
                        }
                    }

                    // Determine if the right rack position can have rows to select.
                    else if (aliasMove.RackPosition == (int)TTRackPosition.Right)
                    {
                        if (ConfigurationObject.AliasRightRackType != 5) // The rack type is not Generic
                        {
                            // Same rule for the right rack: its configured type is used only when
                            // it is not 5.
                            rackType = ConfigurationObject.AliasRightRackType;
                        }
                    }

                    // Types 0 to 4 set the last row, while 5 and any other value match no case, so
                    // lastRow stays 'A' and only row A passes. For example, type 3 allows rows A
                    // to F, so "G" fails.
                    switch (rackType)
                    {
                        case 0: // Metal 49/49 rack
                            // Types 0 and 1 share the same last row, H.
                            lastRow = 'H';
                            break;
                        case 1: // Plastic 49/49 rack
                            lastRow = 'H';
                            break;
                        case 2: // Plastic 16/54 + 10/40 rack
                            lastRow = 'P';
                            break;
                        case 3: // 31 x 2ml rack
                            lastRow = 'F';
                            break;
                        case 4: // 24 x 2ml rack
                            lastRow = 'C';
                            break;
                    }

                    // A null row skips every row check; only an empty string gets the empty-row
                    // error.
                    if (aliasMove.Row != null)
                    {
                        if (string.IsNullOrEmpty(aliasMove.Row))
                        {
                            // The message receives the empty row together with the bounds A and
                            // lastRow.
                            string description = string.Format(CultureInfo.CurrentCulture, FlexCubeMethodResources.Validation_AliasMoveEmptyRowError, aliasMove.Row, firstRow, lastRow);
                            errors.Add(BoErrorHelper.CreatePlausibilityError("Row", null, description, ttEntry, Method));
                        }
                        else if (aliasMove.Row.ToCharArray().Length > 1 || aliasMove.Row.ToCharArray()[0] > lastRow)
                        {
                            // A row fails when it has more than one character or its single
                            // character has a higher char code than lastRow: with lastRow 'H', "I"
                            // and "AB" fail, while "C" passes.
                            string description = string.Format(CultureInfo.CurrentCulture, FlexCubeMethodResources.Validation_AliasMoveInvalidRowError, aliasMove.Row, firstRow, lastRow);
                            errors.Add(BoErrorHelper.CreatePlausibilityError("Row", null, description, ttEntry, Method));
                        }
                    }

                    // Depth must lie between 2 and 6, inclusive; minValue and maxValue are set
                    // here only so the message can show them with one decimal.
                    if (aliasMove.Depth < 2f || aliasMove.Depth > 6f)
                    {
                        minValue = 2.00;
                        maxValue = 6.00;
                        string description = string.Format(CultureInfo.CurrentCulture, FlexCubeMethodResources.Validation_AliasNeedleHeightError, aliasMove.Depth.ToString("F1"), minValue.ToString("F1"), maxValue.ToString("F1"));
                        errors.Add(BoErrorHelper.CreatePlausibilityError("Depth", null, description, ttEntry, Method));
                    }
                    else if (((decimal)aliasMove.Depth % 0.5m) != 0)
                    {
                        // The step check runs only for in-range depths. Casting to decimal rounds
                        // the float to about seven significant digits before % 0.5m, so 3.5 gives
                        // exactly 0, while 3.2 gives 0.2 and fails.
                        string description = string.Format(CultureInfo.CurrentCulture, FlexCubeMethodResources.Validation_AliasNeedleHeightIncrementError, aliasMove.Depth.ToString("F1"));
                        errors.Add(BoErrorHelper.CreatePlausibilityError("Depth", null, description, ttEntry, Method));
                    }

                }
                else if (aliasMove.PositionType == (int)TTAliasPositionType.VialFromSequence || aliasMove.PositionType == (int)TTAliasPositionType.VialFromSequencePlusOne || aliasMove.PositionType == (int)TTAliasPositionType.NextVialFromSequence)
                {

                    // Vial-from-sequence positions have no column, row or rack to check, so only
                    // the needle depth rules apply, the same as in the rack case.
                    if (aliasMove.Depth < 2f || aliasMove.Depth > 6f)
                    {
                        minValue = 2.00;
                        maxValue = 6.00;
                        string description = string.Format(CultureInfo.CurrentCulture, FlexCubeMethodResources.Validation_AliasNeedleHeightError, aliasMove.Depth.ToString("F1"), minValue.ToString("F1"), maxValue.ToString("F1"));
                        errors.Add(BoErrorHelper.CreatePlausibilityError("Depth", null, description, ttEntry, Method));
                    }
                    else if (((decimal)aliasMove.Depth % 0.5m) != 0)
                    {
                        string description = string.Format(CultureInfo.CurrentCulture, FlexCubeMethodResources.Validation_AliasNeedleHeightIncrementError, aliasMove.Depth.ToString("F1"));
                        errors.Add(BoErrorHelper.CreatePlausibilityError("Depth", null, description, ttEntry, Method));
                    }
                }
            }

            AliasFullLoopInjection aliasFullLoop = ttEntry as AliasFullLoopInjection;
            if (aliasFullLoop != null)
            {
                // Full-loop injection uses the same needle-height rules as the AliasMove depth: 2
                // to 6 inclusive, then steps of 0.5.
                if (aliasFullLoop.NeedleHeight < 2f || aliasFullLoop.NeedleHeight > 6f)
                {
                    minValue = 2.00;
                    maxValue = 6.00;
                    string description = string.Format(CultureInfo.CurrentCulture, FlexCubeMethodResources.Validation_AliasNeedleHeightError, aliasFullLoop.NeedleHeight.ToString("F1"), minValue.ToString("F1"), maxValue.ToString("F1"));
                    errors.Add(BoErrorHelper.CreatePlausibilityError("NeedleHeight", null, description, ttEntry, Method));
                }
                else if (((decimal)aliasFullLoop.NeedleHeight % 0.5m) != 0)
                {
                    string description = string.Format(CultureInfo.CurrentCulture, FlexCubeMethodResources.Validation_AliasNeedleHeightIncrementError, aliasFullLoop.NeedleHeight.ToString("F1"));
                    errors.Add(BoErrorHelper.CreatePlausibilityError("NeedleHeight", null, description, ttEntry, Method));
                }

                // Rinsing volume must lie between 0 and 9999, inclusive.
                if (aliasFullLoop.RinsingVolume < 0 || aliasFullLoop.RinsingVolume > 9999)
                {
                    string description = string.Format(CultureInfo.CurrentCulture, FlexCubeMethodResources.Validation_AliasRinsingVolumeError, aliasFullLoop.RinsingVolume, 0, 9999);
                    errors.Add(BoErrorHelper.CreatePlausibilityError("RinsingVolume", null, description, ttEntry, Method));
                }
            }

            AliasPartialLoopInjection aliasPartialLoop = ttEntry as AliasPartialLoopInjection;
            if (aliasPartialLoop != null)
            {
                // Partial-loop injection repeats the needle-height and rinsing-volume rules of the
                // full-loop case.
                if (aliasPartialLoop.NeedleHeight < 2f || aliasPartialLoop.NeedleHeight > 6f)
                {
                    minValue = 2.00;
                    maxValue = 6.00;
                    string description = string.Format(CultureInfo.CurrentCulture, FlexCubeMethodResources.Validation_AliasNeedleHeightError, aliasPartialLoop.NeedleHeight.ToString("F1"), minValue.ToString("F1"), maxValue.ToString("F1"));
                    errors.Add(BoErrorHelper.CreatePlausibilityError("NeedleHeight", null, description, ttEntry, Method));
                }
                else if (((decimal)aliasPartialLoop.NeedleHeight % 0.5m) != 0)
                {
                    string description = string.Format(CultureInfo.CurrentCulture, FlexCubeMethodResources.Validation_AliasNeedleHeightIncrementError, aliasPartialLoop.NeedleHeight.ToString("F1"));
                    errors.Add(BoErrorHelper.CreatePlausibilityError("NeedleHeight", null, description, ttEntry, Method));
                }

                if (aliasPartialLoop.RinsingVolume < 0 || aliasPartialLoop.RinsingVolume > 9999)
                {
                    string description = string.Format(CultureInfo.CurrentCulture, FlexCubeMethodResources.Validation_AliasRinsingVolumeError, aliasPartialLoop.RinsingVolume, 0, 9999);
                    errors.Add(BoErrorHelper.CreatePlausibilityError("RinsingVolume", null, description, ttEntry, Method));
                }

                // Partial-loop injection may use at most half the configured sample loop volume,
                // so a loop volume of 20 allows 0 to 10; the same product is passed to the
                // message.
                if (aliasPartialLoop.InjectionVolume < 0 || aliasPartialLoop.InjectionVolume > 0.5 * ConfigurationObject.AliasSampleLoopVolume)
                {
                    string description = string.Format(CultureInfo.CurrentCulture, FlexCubeMethodResources.Validation_AliasInjectionVolumeError, aliasPartialLoop.InjectionVolume, 0, 0.5 * ConfigurationObject.AliasSampleLoopVolume);
                    errors.Add(BoErrorHelper.CreatePlausibilityError("InjectionVolume", null, description, ttEntry, Method));
                }
            }

            AliasPickupLoopInjection aliasPickupLoop = ttEntry as AliasPickupLoopInjection;
            if (aliasPickupLoop != null)
            {
                // Pickup-loop injection repeats the same needle-height rules.
                if (aliasPickupLoop.NeedleHeight < 2f || aliasPickupLoop.NeedleHeight > 6f)
                {
                    minValue = 2.00;
                    maxValue = 6.00;
                    string description = string.Format(CultureInfo.CurrentCulture, FlexCubeMethodResources.Validation_AliasNeedleHeightError, aliasPickupLoop.NeedleHeight.ToString("F1"), minValue.ToString("F1"), maxValue.ToString("F1"));
                    errors.Add(BoErrorHelper.CreatePlausibilityError("NeedleHeight", null, description, ttEntry, Method));
                }
                else if (((decimal)aliasPickupLoop.NeedleHeight % 0.5m) != 0)
                {
                    string description = string.Format(CultureInfo.CurrentCulture, FlexCubeMethodResources.Validation_AliasNeedleHeightIncrementError, aliasPickupLoop.NeedleHeight.ToString("F1"));
                    errors.Add(BoErrorHelper.CreatePlausibilityError("NeedleHeight", null, description, ttEntry, Method));
                }

                // Transport volume must lie between 1 and 9, inclusive.
                if (aliasPickupLoop.TransportVolume < 1 || aliasPickupLoop.TransportVolume > 9)
                {
                    string description = string.Format(CultureInfo.CurrentCulture, FlexCubeMethodResources.Validation_AliasTransportVolumeError, aliasPickupLoop.TransportVolume, 1, 9);
                    errors.Add(BoErrorHelper.CreatePlausibilityError("TransportVolume", null, description, ttEntry, Method));
                }

                // The pickup limit subtracts three needle volumes from the loop volume, halves the
                // rest and rounds down: a loop of 20 and a needle of 3 give floor(0.5 * 11) = 5.
                // If three needle volumes exceed the loop volume, the limit is negative and every
                // injection volume fails.
                int maxInjectionVolume = (int)Math.Floor(0.5 * (ConfigurationObject.AliasSampleLoopVolume - 3 * ConfigurationObject.AliasNeedleVolume));
                if (aliasPickupLoop.InjectionVolume < 0 || aliasPickupLoop.InjectionVolume > maxInjectionVolume)
                {
                    string description = string.Format(CultureInfo.CurrentCulture, FlexCubeMethodResources.Validation_AliasInjectionVolumeError, aliasPickupLoop.InjectionVolume, 0, maxInjectionVolume);
                    errors.Add(BoErrorHelper.CreatePlausibilityError("InjectionVolume", null, description, ttEntry, Method));
                }
            }
        }

        /// <summary>
        /// Do the plausibility check for a FlexCubeMethod entity.
        /// </summary>
        /// <param name="context">The validation context.</param>
        /// <param name="errors">The list of errors during the validation.</param>
        /// <param name="method">The method to validate.</param>
        protected override void DoPlausibilityCheck(IValidationContext context, List<BOValidationError> errors, FlexCubeMethod method)
        {
            // Base checks run first, so their errors come before the pump flow error.
            base.DoPlausibilityCheck(context, errors, method);

            // The main pump flow follows the same 0.5 step rule as the pump timetable entries; the
            // error is attached to method.Pump rather than to the method itself.
            if (Math.Abs(method.Pump.Flow % 0.5) > TOLERANCE)
            {
                string description = string.Format(CultureInfo.CurrentCulture, FlexCubeMethodResources.Validation_FlowDivisionError, FlexCubeMethodResources.Property_Pump_Flow, 0.5);
                errors.Add(BoErrorHelper.CreatePlausibilityError("Flow", null, description, method.Pump, method));
            }
        }

        /// <summary>
        /// Called when a method is made plausible.
        /// </summary>
        protected override void OnMakePlausible()
        {
            // Base repairs run first. The steps below only reset off-step rates and flows to
            // full-default values and leave zero rates and out-of-range indexes as they are.
            base.OnMakePlausible();

            // A method-level rate with a fractional part, such as 12.5, is replaced by the
            // full-default method's rate rather than rounded.
            if (Math.Abs(Method.PeristalticMsm.Rate % 1) > TOLERANCE)
            {
                Method.PeristalticMsm.Rate = Method.FullDefault.PeristalticMsm.Rate;
            }

            // Timetable entries are reset to the method-level default, so every off-step
            // PeristalticMsm entry gets the same value.
            foreach (TimeTableEntryBaseType instruction in Method.Timetable.TimetableEntry)
            {
                PeristalticMsm peristalticMsm = instruction as PeristalticMsm;
                if (peristalticMsm != null && Math.Abs(peristalticMsm.Rate % 1) > TOLERANCE)
                {
                    peristalticMsm.Rate = Method.FullDefault.PeristalticMsm.Rate;
                }
            }

            // The method-level peristaltic pump and stirrer rates follow the same whole-number
            // repair.
            if (Math.Abs(Method.PeristalticPump.Rate % 1) > TOLERANCE)
            {
                Method.PeristalticPump.Rate = Method.FullDefault.PeristalticPump.Rate;
            }

            if (Math.Abs(Method.Stirrer.Rate % 1) > TOLERANCE)
            {
                Method.Stirrer.Rate = Method.FullDefault.Stirrer.Rate;
            }

            // One pass fixes both peristaltic pump and stirrer entries, each taking the full
            // default of its own method-level section.
            foreach (TimeTableEntryBaseType instruction in Method.Timetable.TimetableEntry)
            {
                PeristalticPump peristalticPump = instruction as PeristalticPump;
                if (peristalticPump != null && Math.Abs(peristalticPump.Rate % 1) > TOLERANCE)
                {
                    peristalticPump.Rate = Method.FullDefault.PeristalticPump.Rate;
                }

                Stirrer stirrer = instruction as Stirrer;
                if (stirrer != null && Math.Abs(stirrer.Rate % 1) > TOLERANCE)
                {
                    stirrer.Rate = Method.FullDefault.Stirrer.Rate;
                }
            }

            // The method pump flow, and the PumpForTime and PumpForVolume entries below, fall back
            // to the full-default pump flow when they are not a multiple of 0.5.
            if (Math.Abs(Method.Pump.Flow % 0.5) > TOLERANCE)
            {
                Method.Pump.Flow = Method.FullDefault.Pump.Flow;
            }

            foreach (TimeTableEntryBaseType instruction in Method.Timetable.TimetableEntry)
            {
                PumpForTime pumpforTime = instruction as PumpForTime;
                if (pumpforTime != null && Math.Abs(pumpforTime.Flow % 0.5) > TOLERANCE)
                {
                    pumpforTime.Flow = Method.FullDefault.Pump.Flow;
                }
            }

            // A separate pass handles PumpForVolume; the passes touch different entry types, so
            // their order does not change the result.
            foreach (TimeTableEntryBaseType instruction in Method.Timetable.TimetableEntry)
            {
                PumpForVolume pumpforVolume = instruction as PumpForVolume;
                if (pumpforVolume != null && Math.Abs(pumpforVolume.Flow % 0.5) > TOLERANCE)
                {
                    pumpforVolume.Flow = Method.FullDefault.Pump.Flow;
                }
            }
        }

        private bool IsValidValvePosition(int position, int maxNumPositions)
        {
            return position <= maxNumPositions;
        }

        /// <summary>
        /// Searches the configured detectors for one with the given name whose index string parses
        /// to index - 1, since configured indexes are 0-based and entry indexes are 1-based: entry
        /// Index 1 matches detector Index "0".
        /// </summary>
        private bool ValidateDetectorIndex(string name, int index)
        {
            foreach (InstrumentDetector detector in ConfigurationObject.Detectors)
            {
                int detectorIndex;
                // Names must match exactly, case included, because == compares strings ordinally;
                // detectors whose index does not parse are skipped.
                if (detector.Name == name && int.TryParse(detector.Index, out detectorIndex))
                {
                    if (detectorIndex == index - 1)
                    {
                        return true;
                    }
                }
            }

            // Reached when no detector matches, including when the list is empty.
            return false;
        }

        /// <summary>
        /// Valid pump indexes run from 1 to PumpsCount, so with PumpsCount 0 every index fails.
        /// </summary>
        private bool ValidatePumpIndex(int index)
        {
            return index > 0 && index <= ConfigurationObject.PumpsCount;
        }

        /// <summary>
        /// Same search as ValidateDetectorIndex, but over MSB devices matched by type string: entry
        /// Index 2 matches a device of that type with Index "1".
        /// </summary>
        private bool ValidateMsbDeviceIndex(string type, int index)
        {
            foreach (InstrumentMsbDevice device in ConfigurationObject.MsbDevices)
            {
                int deviceIndex;
                if (device.Type == type && int.TryParse(device.Index, out deviceIndex))
                {
                    if (deviceIndex == index - 1)
                    {
                        // The first match ends the search.
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Returns true as soon as one matching device with a parseable cylinder volume accepts the
        /// rate. It returns false when no device matches or the matching device's volume does not
        /// parse. min and max change only through GetMaxRate, so if no device reaches that call
        /// they keep the caller's values.
        /// </summary>
        private bool ValidateMsbDeviceRate(string type, int index, double rate, ref double min, ref double max)
        {
            foreach (InstrumentMsbDevice device in ConfigurationObject.MsbDevices)
            {
                int deviceIndex, cylinderVolume;
                // All four conditions must hold on the same device; a device whose Volume does not
                // parse as an integer is treated as not matching.
                if (device.Type == type && int.TryParse(device.Index, out deviceIndex) && deviceIndex == index - 1 && int.TryParse(device.Volume, out cylinderVolume))
                {
                    // C# evaluates the left operand first, so min is compared only after
                    // GetMaxRate has received it by ref; the rate must lie between min and the
                    // returned maximum, inclusive at both ends.
                    if (rate <= TTGeneralHelper.GetMaxRate(cylinderVolume, ref min, ref max) && rate >= min)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Unlike the rate helper, a missing device passes. The result is false only when a
        /// matching device's cylinder volume is below the requested volume, and only then is min
        /// written, to 0.01.
        /// </summary>
        private bool ValidateMsbDeviceVolume(string type, int index, double volume, ref double min)
        {
            foreach (InstrumentMsbDevice device in ConfigurationObject.MsbDevices)
            {
                int deviceIndex, cylinderVolume;
                if (device.Type == type && int.TryParse(device.Index, out deviceIndex) && deviceIndex == index - 1 && int.TryParse(device.Volume, out cylinderVolume))
                {
                    // Equal volumes pass, so a cylinder volume of 10 accepts 10 and rejects 10.5.
                    if (volume > cylinderVolume)
                    {
                        min = 0.01;
                        return false;
                    }
                }
            }

            // Reached when no matching device rejects the volume, including when no device matches
            // at all.
            return true;
        }
    }
}
