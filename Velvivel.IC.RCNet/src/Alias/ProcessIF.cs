/*
 * Implements the RapidControl process interfaces for the Alias device type. It holds the current
 * configuration, method and pretreat objects, turns them to and from XML through
 * SerializableHelper, and builds reporting and audit-trail XML from them. Configuration arrives
 * through SetConfigSettings and is read by the vial checks and the reports; method and pretreat
 * XML arrive through their setters and are handed back by the getters. The method object is also
 * offered as a resource under the key "method" through GetResourceInterface. Many other members
 * give fixed answers such as consistent, valid, zero, null or true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Agilent.RapidControl.AnalyticalResults;
using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.GenericInterfaces;
using Agilent.RapidControl.ProcessInterfaces;
using Agilent.RapidControl.ResourceInterfaces;
using Agilent.RapidControl.SampleExtensionInterfaces;
using Agilent.RapidControl.Types;
using Agilent.RapidControl.KeyValueInterfaces;
using log4net;
using Velvivel.IC.Control;
using Velvivel.IC.Method.Instruments.Modules;
using Velvivel.IC.RCNet.Helper;
using Velvivel.IC.RCNet.ResourceProvider;
using static Velvivel.IC.RCNet.TTEditor.TimeTableUI;

namespace Velvivel.IC.RCNet.Alias
{
    public class ProcessIF :  IRCProcessIFBase, IRCProcessIFMethod, IRCProcessIFMethodResolution, IRCProcessDeviceGroupRuntime,
                              IRCProcessIFMethodSettingsAuditTrailXML, IRCProcessIFFormatMethodSettingsXML,
                              IRCProcessIFPretreat, IRCProcessIFPretreatResolution, IRCProcessIFPretreatSettingsAuditTrailXML,
                              IRCProcessIFFormatPretreatSettingsXML,
                              IRCProcessIFChromTrace, IRCProcessIFAuxTrace, IRCResourcesProvider,
                              IRCProcessIFAnalyticalResults, IRCProcessIFOverlap, IRCProcessIFAutosampler,
                              IRCProcessIFSampleExtension
    {
        /// <summary>
        /// Resource providers by key; the constructor adds only "method", so GetResourceInterface
        /// finds nothing for an identifier that does not map to that key.
        /// </summary>
        private readonly IDictionary<string, ResourceProvider.ResourceProvider> resourceProviders;
        /// <summary>
        /// Fixed group id reported by GetDeviceRuntime, in Guid's default lowercase hyphenated form
        /// without braces.
        /// </summary>
        private readonly string manufacturerDeviceGroupId = new Guid("{EBA88CEB-AA82-44F1-9418-1CABDD150546}").ToString();
        /// <summary>
        /// Default configuration used until SetConfigSettings replaces it; ValidateVial,
        /// IncrementVial and both report builders read whichever object is current.
        /// </summary>
        private ConfigurationObject configDataObject = new ConfigurationObject("config", DeviceControl.DeviceTypeEnum.Alias);
        /// <summary>
        /// Current method; replaced by SetMethodSettings and read by GetMethodSettings and
        /// FormatMethodSettingsXML.
        /// </summary>
        private MethodDataObject methodDataObject = MethodDataObject.GetDefaultMethod();
        /// <summary>
        /// Pretreat settings use the same type as the method but are kept apart from it, starting
        /// from the same default.
        /// </summary>
        private MethodDataObject pretreatDataObject = MethodDataObject.GetDefaultMethod();
        /// <summary>
        /// IncrementVial acts only for this injector id; for any other id it returns false with no
        /// next vial.
        /// </summary>
        private string aliasInjectorId = "889"; //Constant for alias

		#region  Data
		/// <summary>
		/// Both events start with an empty handler, so raising them never meets a null delegate.
		/// </summary>
		public event DriverRequestEventHandler DriverRequest = delegate { };
        public event LogEntryEventHandler LogEntry = delegate { };
		#endregion  Data
		#region Constructor

		/// <summary>
		/// Constructor (class initializer)
		/// </summary>
		public ProcessIF()
        {
           
            //resources
            resourceProviders = new Dictionary<string, ResourceProvider.ResourceProvider>
                                        {
                                            {"method", new ResourceProvider.ResourceProvider("method")}
                                        };
            // The provider is registered with the object created by the field initializer.
            // SetMethodSettings later replaces methodDataObject with a newly deserialized object
            // and registers that one.
            resourceProviders["method"].Register(methodDataObject);
            // Changes reported by the method provider call MethodProviderChanged.
            resourceProviders["method"].Changed += MethodProviderChanged;


            DeviceRunTimeInSeconds = 0;
        }


		#endregion


		// Description copied from interface: $DISPLAYNAME
		public double DeviceRunTimeInSeconds
		{
			// Only ever assigned 0 in this class: by the constructor, SetMethodSettings and
			// SetDeviceRuntime.
			get;
			set;
		}

		

		// Description copied from interface: $DISPLAYNAME
		public void AutomaticallyResolveMethod(string oldMethod, out string resolvedMethod)
        {
            // No resolution is done; the old method XML is returned unchanged, as
            // AutomaticallyResolvePretreat does for pretreat XML.
            resolvedMethod = oldMethod;
        }

        public void AutomaticallyResolvePretreat(string xmlOldPretreat, out string xmlResolvedPretreat)
        {
            xmlResolvedPretreat = xmlOldPretreat;
        }

        // Description copied from interface: $DISPLAYNAME
        public bool CurrentSettingsSupportOverlap()
        {
            //This is a dummy method so we need it to always return true otherwise audi-trails cause errors.
            //Since the current settings from the instrument follow the method if they are incompatible one does 
            //not override the other.
            Debug.Log(1, string.Empty);

            return true;
        }

        // Description copied from interface: $DISPLAYNAME
        public string FormatMethodSettingsXML()
        {
            // The method report passes the device type, the configuration, the method and its time
            // table to ReportingHelper2, while the pretreat report passes only the device name and
            // the pretreat object to ReportingHelper.
            return ReportingHelper2.CreateReportingXml(DeviceType.Alias, "IC", configDataObject, methodDataObject,
                                                       methodDataObject.TimeTableMethod);
        }


        // Description copied from interface: $DISPLAYNAME
        public string FormatPretreatSettingsXML()
        {
            return ReportingHelper.CreateReportingXml("IC",
                                                      configDataObject.DeviceName, pretreatDataObject);
        }

        // Description copied from interface: $DISPLAYNAME
        public void GetAnalyticalResultsRunInfo(int resultNumber, out IRCAnalyticalResultRunInfo resultRunInfo)
        {
            Debug.Log(1, string.Format("resultNumber={0}", resultNumber));

            // The same fixed run-info description is returned for every resultNumber; the number
            // is only logged.
            resultRunInfo = new AnalyticalResultRunInfo("ADVANCED_RUN_INFORMATION", true, "Run Info", "Run Info Description");
        }

        public void GetAuxTraceRunInfo(int traceNumber, out IRCAuxTraceRunInfo traceRunInfo)
        {
            // No aux or chrom trace run info is offered; both getters return null for every trace
            // number.
            traceRunInfo = null;
        }

        // Description copied from interface: $DISPLAYNAME
        public void GetChromTraceRunInfo(int traceNumber, out IRCChromTraceRunInfo traceRunInfo)
        {
            traceRunInfo = null;
        }

        // Description copied from interface: $DISPLAYNAME
        public void GetDefaultMethodSettings(out string xmlMethodSettings)
        {
            // Method and pretreat defaults both serialize a fresh GetDefaultMethod result, so the
            // two produce the same XML.
            SerializableHelper.GetXml(MethodDataObject.GetDefaultMethod(), out xmlMethodSettings);
        }

        public void GetDefaultPretreatSettings(out string pretreatSettings)
        {
            SerializableHelper.GetXml(MethodDataObject.GetDefaultMethod(), out pretreatSettings);
        }

        public void GetDefaultVial(string injectorID, out string vial)
        {
            // No default vial or volume is offered for any injector; the id is only logged.
            vial = null;
            Debug.Log(1, "injectorID = " + injectorID);
        }

        public void GetDefaultVolume(string injectorID, out double volume, out string volumeUnits)
        {
            Debug.Log(1, string.Empty);
            volume = 0;
            volumeUnits = null;
        }

        // Description copied from interface: $DISPLAYNAME
        public double GetDeviceMaximumRunTime()
        {
            //No Maximum is allowed to run
            return Int32.MaxValue;
        }

        // Description copied from interface: $DISPLAYNAME
        public void GetDeviceRuntime(out double deviceRuntime, out string manufacturerDeviceGroupID)
        {
            // Reports a runtime of 0, paired with the fixed manufacturerDeviceGroupId.
            deviceRuntime = 0;
            manufacturerDeviceGroupID = manufacturerDeviceGroupId;
        }

        public void GetMethodSettings(out string xmlMethodSettings)
        {
            // Serializes whichever method object is current, so before any SetMethodSettings this
            // is the default method.
            SerializableHelper.GetXml(methodDataObject, out xmlMethodSettings);
        }

        // Description copied from interface: $DISPLAYNAME
        public string GetMethodSettingsAuditTrailXML(string xmlOldSettings, string xmlNewSettings)
        {
            MethodDataObject oldMethod;
            // Both XML strings must parse; the old one is checked first, so when both are bad the
            // exception names the old settings.
            if (!SerializableHelper.SetXml(out oldMethod, xmlOldSettings))
            {
                throw new RCFatalException("old method settings are invalid. could not create the audit-trail");
            }
            MethodDataObject newMethod;

            if (!SerializableHelper.SetXml(out newMethod, xmlNewSettings))
            {
                throw new RCFatalException("new method settings are invalid. could not create the audit-trail");
            }


            // The method audit trail also compares the two time tables, while the pretreat audit
            // trail compares only the two objects.
            return AuditTrailHelper.CreateMethodAuditTrailXml(DeviceType.Alias, oldMethod, newMethod, oldMethod.TimeTableMethod, newMethod.TimeTableMethod);
        }

		//  Description copied from interface: $DISPLAYNAME
		public void GetPretreatSettings(out string pretreatSettings)
		{
            SerializableHelper.GetXml(pretreatDataObject, out pretreatSettings);
		}

		//  Description copied from interface: $DISPLAYNAME
		public string GetPretreatSettingsAuditTrailXML(string xmlOldPretreatSettings, string xmlNewPretreatSettings)
		{
			MethodDataObject oldPretreat;
            if (!SerializableHelper.SetXml(out oldPretreat, xmlOldPretreatSettings))
            {
                throw new RCFatalException("old Pretreat settings are invalid. could not create the audit-trail");
            }
			MethodDataObject newPretreat;

            if (!SerializableHelper.SetXml(out newPretreat, xmlNewPretreatSettings))
            {
                throw new RCFatalException("new Pretreat settings are invalid. could not create the audit-trail");
            }


            return AuditTrailHelper.CreateAuditTrailXml(oldPretreat, newPretreat);
		}

		// Description copied from interface: $DISPLAYNAME
		public void GetResourceInterface(string identifier, out IRCResources resources)
		{
            try
            {
                ResourceProvider.ResourceProvider resourceProvider;
                // The requested identifier is first mapped to a compatible id, which is what the
                // dictionary is keyed by; an id with no provider yields null.
                var compatibleResourceInterfaceId = ResourceProvider.ResourceProvider.GetCompatibleResourceInterfaceId(identifier);
                if (resourceProviders.TryGetValue(compatibleResourceInterfaceId, out resourceProvider))
                {
                    resources = resourceProvider;
                }
                else
                {
                    resources = null;
                }
            }
            catch (Exception)
            {
                // Any exception from the mapping or the lookup ends in null instead of propagating
                // to the caller.
                resources = null;
                //need very defensive programming otherwise we never get the chance to delete damaged recipes
            }
		}

        public void GetValidVialDescription(string injectorID, out string shortLabel, out string completeMessage)
        {
            Debug.Log(1, string.Empty);
            // No vial or volume description is offered; both texts stay null for every injector.
            shortLabel = null;
            completeMessage = null;
        }

        // Description copied from interface: $DISPLAYNAME
        public void GetValidVolumeDescription(string injectorID, out string shortLabel, out string completeMessage)
        {
            Debug.Log(1, string.Empty);
            shortLabel = null;
            completeMessage = null;
        }

        // Description copied from interface: $DISPLAYNAME
        public bool IncrementVial(string injectorID, string currentVial, int incrementBy, out string nextVial)
        {
            Debug.Log(1, string.Format("injectorID = {0}, currentVial = {1}, incrementBy = {2} ", injectorID, currentVial, incrementBy));

            if (injectorID == aliasInjectorId)
            {
                // The injector id is compared as a string; the helper gets the current
                // configuration along with the step size incrementBy.
                return AliasRackHelper.IncrementLocation(currentVial, configDataObject, out nextVial, incrementBy);
            }

            //not our injector
            nextVial=null;
            return false;
        }

        // Description copied from interface: $DISPLAYNAME
        public EConsistentMethod IsConsistentMethod(string methodSettings, out string inconsistencies)
        {
            inconsistencies = string.Empty;
            //method is always consistent with config
            return EConsistentMethod.Consistent;
        }

        public EConsistentPretreat IsConsistentPretreat(string xmlPretreatSettings, out string inconsistencies)
        {
            inconsistencies = string.Empty;
            //method is always consistent with config
            return EConsistentPretreat.Consistent;
        }

        // Description copied from interface: $DISPLAYNAME
        public bool IsOKToExit(string status, out string whyNot)
        {
            // Exit is never blocked, whatever status is passed.
            whyNot = string.Empty;
            return true;
        }

		//  Description copied from interface: $DISPLAYNAME
		public void SetConfigSettings(string xmlConfigSettings)
		{
            Debug.Log(1,xmlConfigSettings);
			// A failed parse throws and leaves configDataObject as it was.
			if (!SerializableHelper.SetXml(out ConfigurationObject newConfigDataObject, xmlConfigSettings))
			{
                throw new RCFatalException("configuration settings are invalid. could not set the configuration settings");
			}
			configDataObject = newConfigDataObject;
		}

		//  Description copied from interface: $DISPLAYNAME
		public void SetDeviceRuntime(double deviceRuntime)
		{
		    DeviceRunTimeInSeconds = 0;
		}

		//  Description copied from interface: $DISPLAYNAME
		public void SetMethodSettings(string xmlMethodSettings)
		{
            // Null or empty XML keeps the current method and its registration; only the runtime is
            // reset.
            if (!string.IsNullOrEmpty(xmlMethodSettings))
            {
                // methodDataObject is itself the out argument, so it holds whatever SetXml
                // assigned even when this throws, unlike SetConfigSettings, which parses into a
                // local first.
                if (!SerializableHelper.SetXml(out methodDataObject, xmlMethodSettings))
                {
                    throw new RCFatalException("method settings are invalid. could not create the method");
                }
                // Sets the resource id to the same "method" key the provider is stored under,
                // overriding any id in the parsed XML.
                methodDataObject.ResourceId = "method";
                // Registers the newly parsed object with the provider in place of the one
                // registered in the constructor.
                resourceProviders["method"].Register(methodDataObject);
			}
            DeviceRunTimeInSeconds = 0;
		}

		//  Description copied from interface: $DISPLAYNAME
		public void SetPretreatSettings(string xmlPretreatSettings)
		{
            // Unlike SetMethodSettings, null or empty XML is not skipped but passed to SetXml, and
            // a false return throws; the field is again the out argument.
            if (!SerializableHelper.SetXml(out pretreatDataObject, xmlPretreatSettings))
            {
                throw new RCFatalException("Pretreat settings are invalid. could not create the pretreat");
            }
		}

		//  Description copied from interface: $DISPLAYNAME
		public bool ValidateEntireMethod()
		{
            //No need to validate no other helper objs;
		    return true;
		}

        public bool ValidateInjectionVolume(string injectorID, double vialVolume, string vial, out string error)
        {
            Debug.Log(1, string.Format("injectorID={0}, vialVolume={1}, vial={2}", injectorID, vialVolume, vial));
            //no validation for the volume of  alias
            error = null;
            return true;
        }

        // Description copied from interface: $DISPLAYNAME
        public IRCSampleExtensionValidationResult ValidateSampleExtensionValues(IRCKeyValue[] sampleExtensionValues, out IRCSampleExtensionValidationResult[] validationResults)
        {
            // No per-value results are produced: the out array is empty and the overall result is
            // null.
            validationResults = new IRCSampleExtensionValidationResult[0];
            return null;
        }

        /// <summary>
        /// Checks a rack position in the form side, row, column, such as "LB3": L or R, a row
        /// letter A–P, then a column number starting at 1. The match is anchored, so the whole
        /// string must fit. Empty input is accepted as valid.
        /// </summary>
        public bool ValidateVial(string injectorID, string vial, out string error)
        {
            
            Debug.Log(1, "injectorID=" + injectorID + ", vial=" + vial);
            // result starts true and each failed check only sets it false, so a later check cannot
            // turn a failure back to true; error holds the message of the last failed check.
            var result = true;
            error = null;

            //for now let profile check for the locations
            if (string.IsNullOrEmpty(vial))
                return true;

            // Anything thrown inside, such as Enum.Parse meeting a rack type RackType cannot
            // parse, is logged and turns into false with error left as it was.
            try
            {
                // The column has no leading zero, so multi-digit columns such as 10 match in full.
                var pattern = @"\A(?<loc>(L|R))(?<row>[A-P])(?<col>[1-9][0-9]*)\z";
                //first we check if the string format is corrrect
                var match = Regex.Match(vial,pattern);
                // A string outside the pattern, for example "LQ3" with a row past P or "L03" with
                // a leading zero, fails here before any rack is looked at.
                if (!match.Success)
                {
                    error = "Invalid rack location.";
                    result = false;
                }
                else
                {
                    // The side and row groups each capture exactly one character, so index 0 is
                    // that letter.
                    var location = match.Groups["loc"].Value.ToCharArray()[0];
                    var row = match.Groups["row"].Value.ToCharArray()[0];
                    // The column is kept as a Group; its ToString gives the captured digits, used
                    // for both parsing and messages.
                    var col = match.Groups["col"];

                    // Nullable rack types from the configuration; no value on a side makes every
                    // position on that side fail.
                    var left = configDataObject.Instrument.LeftRackType;
                    var right = configDataObject.Instrument.RightRackType;
                    if (!left.HasValue && location == 'L')
                    {
                        error = string.Format("{0} location is not available", row);
                        result = false;
                    }
                    else if (left.HasValue && location == 'L')
                    {
                        // The configured value is converted through its string form into RackType.
                        var t = (RackType)Enum.Parse( typeof(RackType),left.ToString());
                        //we need to validate only if there is a rack in the 
                        if (t != RackType.None)
                        {
                            // Rows are compared as characters, so alphabetical order decides: if
                            // GetMaxRow returned "D", "LE1" would fail and "LD1" would pass.
                            var maxRow = AliasRackHelper.GetMaxRow(t).ToCharArray()[0];
                            if (row > maxRow)
                            {
                                error = string.Format("{0} row is not a valid row  (A - {1}).", row, maxRow);
                                result = false;
                            }
                            else
                            {
                                // The pattern lets only 1-9 lead the column, so it is at least 1
                                // and only the upper bound is checked; TryParse still fails when
                                // the digits exceed the range of int.
                                var maxColumn = AliasRackHelper.GetMaxColumn(t);
                                int colValue;
                                if (!int.TryParse(col.ToString(), out colValue))
                                {
                                    error = string.Format("{0} is not a valid column number (1 - {1}).", col, maxColumn);
                                    result = false;
                                }
                                // After a failed TryParse colValue is 0, so this check does not
                                // replace the parse error message.
                                if (colValue > maxColumn)
                                {
                                    error = string.Format("Not a valid column for this rack (1 - {0}).", maxColumn);
                                    result = false;
                                }
                            }
                        }
                    }
                    else if (!right.HasValue && location == 'R')
                    {
                        error = string.Format("{0} location is not available", row);
                        result = false;
                    }
                    else if (right.HasValue && location == 'R')
                    {
                        // The right side repeats the left-side checks with its own rack type and
                        // messages.
                        var t = (RackType)Enum.Parse(typeof(RackType), right.ToString());
                        //we need to validate only if there is a rack in the 
                        if (t != RackType.None)
                        {
                            var maxRow = AliasRackHelper.GetMaxRow(t).ToCharArray()[0];
                            if (row > maxRow)
                            {
                                error = string.Format("{0} row is not available", maxRow);
                                result = false;
                            }
                            else
                            {
                                var maxColumn = AliasRackHelper.GetMaxColumn(t);
                                int colValue;
                                if (!int.TryParse(col.ToString(), out colValue))
                                {
                                    error = string.Format("Not a valid column number (1 - {0}).", maxColumn);
                                    result = false;
                                }
                                if (colValue > maxColumn)
                                {
                                    error = string.Format("Not a valid column for this rack (1 - {0}).", maxColumn);
                                    result = false;
                                }
                            }
                        }
                    }


                    // The final outcome is logged with the vial and the error text, at a different
                    // level for success and failure.
                    Debug.Log(result ? 3 : 1, string.Format("injectorID={0}, vial={1}, error={2}, result={3}", injectorID, vial, error, result));

                }

            }
            catch(Exception e)
            {
                Debug.LogError(1, e.Message);
                result = false;
            }

            return result;
        }

        private void MethodProviderChanged()
        {
            string xml;
            SerializableHelper.GetXml(methodDataObject, out xml);
        }
    }
}
