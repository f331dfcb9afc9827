/*
 * A plain bag of configuration values for three RapidControl option interfaces, with no logic of
 * its own. Booleans other than EnablePretreatment start false, and strings start null until set.
 */
using Agilent.RapidControl.DataInterfaces;
using System.Runtime.CompilerServices;
using Velvivel.IC.RCNet.DataHelpers;

namespace Velvivel.IC.RCNet.Helper
{
    public class ConfigOptions : IRCConfigPretreatmentOption, IRCConfigOptions, IRCConfigMethodVolumeOption
    {
        public const string VelvivelICModuleId = "IC";
        public string UniqueStorageName { get; set; }
        public string TabLabel { get; set; }
        public string ASTrayLabel { get; set; }
        public bool WantFractionCollection { get; set; }
        public bool WantPrePostSequencePhases { get; set; }
        public bool WantDownloadTabSupport { get; set; }
        public bool WantUploadMethodSupport { get; set; }
        public bool HideExpectedTraceGraph { get; set; }
        /// <summary>
        /// The initializer keeps pretreatment enabled unless a caller turns it off.
        /// </summary>
        public bool EnablePretreatment { get; set; } = true;
        public bool EnableSystemSuitability { get; set; }
        public bool EnableSEC { get; set; }
        public bool EnablePDA { get; set; }
        public bool EnableSystemCheck { get; set; }
        public bool EnableBaselineCheck { get; set; }
        public bool SampleIdentification { get; set; }
        public string SerialNumber { get; set; }
        public string FirmwareRevision { get; set; }
        public string ModuleID { get; set; }
        public bool EnableTrayUI { get; set; }
        public bool MethodVolumeOption { get; set; }
    }
}
