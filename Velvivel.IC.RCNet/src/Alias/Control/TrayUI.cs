/*
 * WinForms control that holds tray configuration options and exposes them through the
 * IRCConfigTrayUIOption and IRCConfigOptions interfaces. Each option is a private field behind a
 * property whose getter and setter just read and write it. There is no validation or change
 * notification, so null or empty strings are stored as given. The constructor only calls
 * InitializeComponent, so every field keeps its default (null or false) until a caller sets it.
 * InitializeComponent creates the component container that Dispose later releases.
 */
using Agilent.RapidControl.DataInterfaces;
using Velvivel.IC.RCNet.Helper;

namespace Velvivel.IC.RCNet.Alias.Control
{
    public partial class TrayUI : WinFormsControlBase, IRCConfigTrayUIOption, IRCConfigOptions
    {
        /// <summary>
        /// Each field below backs the property of the same name, except that enableSec and
        /// enablePda back EnableSEC and EnablePDA. Setters assign values without checks.
        /// </summary>
        private string uniqueStorageName;
        private string tabLabel;
        private string asTrayLabel;
        private bool wantFractionCollection;
        private bool wantPrePostSequencePhases;
        private bool wantDownloadTabSupport;
        private bool wantUploadMethodSupport;
        private bool hideExpectedTraceGraph;
        private bool enableSystemSuitability;
        private bool enableSec;
        private bool enablePda;
        private bool enableSystemCheck;
        private bool enableBaselineCheck;
        private bool sampleIdentification;
        private string serialNumber;
        private string firmwareRevision;
        private string moduleID;
        /// <summary>
        /// Backing field for EnableTrayUI, the only property here without a setter.
        /// </summary>
        private bool enableTrayUI;

        /// <summary>
        /// InitializeComponent must run before the control is used: it creates the components
        /// container that Dispose(bool) releases and switches auto scaling to font-based.
        /// </summary>
        public TrayUI()
        {
            InitializeComponent();
        }

        public string UniqueStorageName
        {
            get { return uniqueStorageName; }
            set { uniqueStorageName = value; }
        }

        public string TabLabel
        {
            get { return tabLabel; }
            set { tabLabel = value; }
        }

        public string ASTrayLabel
        {
            get { return asTrayLabel; }
            set { asTrayLabel = value; }
        }

        public bool WantFractionCollection
        {
            get { return wantFractionCollection; }
            set { wantFractionCollection = value; }
        }

        public bool WantPrePostSequencePhases
        {
            get { return wantPrePostSequencePhases; }
            set { wantPrePostSequencePhases = value; }
        }

        public bool WantDownloadTabSupport
        {
            get { return wantDownloadTabSupport; }
            set { wantDownloadTabSupport = value; }
        }

        public bool WantUploadMethodSupport
        {
            get { return wantUploadMethodSupport; }
            set { wantUploadMethodSupport = value; }
        }

        public bool HideExpectedTraceGraph
        {
            get { return hideExpectedTraceGraph; }
            set { hideExpectedTraceGraph = value; }
        }

        public bool EnableSystemSuitability
        {
            get { return enableSystemSuitability; }
            set { enableSystemSuitability = value; }
        }

        public bool EnableSEC
        {
            get { return enableSec; }
            set { enableSec = value; }
        }

        public bool EnablePDA
        {
            get { return enablePda; }
            set { enablePda = value; }
        }

        public bool EnableSystemCheck
        {
            get { return enableSystemCheck; }
            set { enableSystemCheck = value; }
        }

        public bool EnableBaselineCheck
        {
            get { return enableBaselineCheck; }
            set { enableBaselineCheck = value; }
        }

        public bool SampleIdentification
        {
            get { return sampleIdentification; }
            set { sampleIdentification = value; }
        }

        public string SerialNumber
        {
            get { return serialNumber; }
            set { serialNumber = value; }
        }

        public string FirmwareRevision
        {
            get { return firmwareRevision; }
            set { firmwareRevision = value; }
        }

        public string ModuleID
        {
            get { return moduleID; }
            set { moduleID = value; }
        }

        /// <summary>
        /// Read-only: callers can read this flag through either interface but cannot change it
        /// through this property.
        /// </summary>
        public bool EnableTrayUI
        {
            get { return enableTrayUI; }
        }
    }
}
