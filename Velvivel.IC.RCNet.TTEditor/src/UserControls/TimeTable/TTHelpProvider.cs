/*
 * Finds the help topic for a time-table editor control and opens it in a compiled HTML help file
 * whose folder comes from the registry. The constructor reads that folder and fills a fixed table
 * from namespace-qualified control names to topic pages. One ShowHelp overload walks up from a
 * user control's active control, building a name-based key at each level and falling back to the
 * control's Tag. The other looks up a key given directly. Both then pick the help file for the
 * current UI language, or the English one when that file is missing.
 */
using Microsoft.Win32;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Globalization;
using System.IO;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable
{
    /// <summary>
    /// This class maps TT controls to help pages.  When ShowHelp is called, the name of the active control (or of one of its parents)
    /// is looked up in the topicLookupTable.  The help topic is retrieved, and the help file is displayed.  The location of the help files
    /// is sourced from the registry.
    /// <remarks>
    /// The registry entries are read from the 'Software\\ChromatographySystem\\OpenLABAcq' key, which is valid in OpenLAB and in standalone mode.
    /// </remarks>
    /// </summary>
    public class TTHelpProvider
    {
        #region Private Members
        /// <summary>
        /// Format pattern for the help file; {0} takes the two-letter UI language, so German yields
        /// "VelvivelIC-de.CHM".
        /// </summary>
        private const string HelpFileName = "VelvivelIC-{0}.CHM";
        /// <summary>
        /// Holds the registry folder plus the Velvivel subfolder. It stays null when the key or the
        /// ChromDir value is missing, and then the help path is only the bare file name, because
        /// concatenating null with a string yields the string.
        /// </summary>
        private readonly string helpFileLocation;
        /// <summary>
        /// Keys are namespace-qualified control names matching what GetTopic builds; values are
        /// topic pages inside the CHM, and several controls share one page.
        /// </summary>
        private readonly Dictionary<string, string> topicLookupTable = new Dictionary<string, string>();
        #endregion Private Members

        public TTHelpProvider()
        {
            //Get the location of where the Method Help Files are Stored
            RegistryKey regKey = null;
            try
            {
                //This key will work on OpenLAB or in standalone
                regKey = Registry.LocalMachine.OpenSubKey("Software\\ChromatographySystem\\OpenLABAcq");
                // The null-conditional call covers a missing key. A non-string value would make
                // the cast below throw, and the finally block still closes the key.
                object rkValue = regKey?.GetValue("ChromDir");
                if (rkValue != null)
                {
                    // ChromDir is concatenated without inserting a separator, so the stored value
                    // must already end in a backslash for the subfolder path to be valid.
                    helpFileLocation = (string)rkValue + @"Velvivel\";
                }
            }
            finally
            {
                regKey?.Close();
            }
            // Dictionary.Add throws on a duplicate key, so every entry here must be unique or
            // construction fails.
            topicLookupTable.Add("Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Dosino.TTAspirateControl", "Time_program_Dosino.htm");
            topicLookupTable.Add("Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Dosino.TTChangePortControl", "Time_program_Dosino.htm");
            topicLookupTable.Add("Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Dosino.TTDoseControl", "Time_program_Dosino.htm");
            topicLookupTable.Add("Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Dosino.TTEjectControl", "Time_program_Dosino.htm");
            topicLookupTable.Add("Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Dosino.TTEmptyControl", "Time_program_Dosino.htm");
            topicLookupTable.Add("Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Dosino.TTFillControl", "Time_program_Dosino.htm");
            topicLookupTable.Add("Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Dosino.TTPrepareControl", "Time_program_Dosino.htm");
            topicLookupTable.Add("Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Dosino.TTDoseInGradientControl", "Time_program_DIG.htm");
            topicLookupTable.Add("Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Events.TTEventWaitControl", "Time_Program_GeneralDescription.htm");
            topicLookupTable.Add("Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Events.TTNameControl", "Time_Program_GeneralDescription.htm");
            topicLookupTable.Add("Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Flamingo.TTMoveControl", "Time_program_858.htm");
            topicLookupTable.Add("Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Flamingo.TTPeristalticPumpControl", "Time_program_PP.htm");
            topicLookupTable.Add("Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Flamingo.TTStirrerControl", "Time_program_Stirrer.htm");
            topicLookupTable.Add("Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Events.TTWaitControl", "Time_Program_GeneralDescription.htm");
            topicLookupTable.Add("Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.RemoteBox.TTScanLinesControl", "Time_program_Remote_box.htm");
            topicLookupTable.Add("Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.RemoteBox.TTSetLinesControl", "Time_program_Remote_box.htm");
            topicLookupTable.Add("Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Virgo.Detector.TTMeasureConductivity", "Time_program_Conductivity_detector.htm");
            topicLookupTable.Add("Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Virgo.VADetector.TTMeasureCurrent", "Time_program_VA.htm");
            topicLookupTable.Add("Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Virgo.VADetector.TTMeasureCharge", "Time_program_VA.htm");
            topicLookupTable.Add("Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Virgo.Detector.TTMeasurePressure", "Time_program_HPP.htm");
            topicLookupTable.Add("Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Virgo.Injector.TTSelectStartPositionControl", "Time_program_Injector.htm");
            topicLookupTable.Add("Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Virgo.MSM.TTMsmStepControl", "Time_program_MSM.htm");
            topicLookupTable.Add("Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Virgo.PeristalticMsm.TTPeristalticMsmControl", "Time_program_PP.htm");
            topicLookupTable.Add("Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Virgo.Gradient.TTStartGradient", "Time_program_HPG.htm");
            topicLookupTable.Add("Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Lumen.Detector.TTMeasureAbsorbance", "Time_program_Absorbance_detector.htm");
            topicLookupTable.Add("Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Lumen.Detector.TTMeasureSpectrum", "Time_program_Absorbance_detector.htm");

            topicLookupTable.Add("Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Alias.TTAliasMoveControl", "Time_program_889.htm");
            topicLookupTable.Add("Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Alias.TTAliasFullLoopInjectionControl", "Time_program_889Procedures.htm");
            topicLookupTable.Add("Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Alias.TTAliasPartialLoopInjectionControl", "Time_program_889Procedures.htm");
            topicLookupTable.Add("Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Alias.TTAliasPickupLoopInjectionControl", "Time_program_889Procedures.htm");
            topicLookupTable.Add("Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Alias.TTAliasWashControl", "Time_program_889Procedures.htm");
            topicLookupTable.Add("Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Alias.Injector.TTAliasInjectorSwitchPositionControl", "Time_program_Injector.htm");
            topicLookupTable.Add("Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Alias.Syringe.TTAliasFillControl", "Time_program_Syringe.htm");
            topicLookupTable.Add("Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Alias.Syringe.TTAliasEjectControl", "Time_program_Syringe.htm");
            topicLookupTable.Add("Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Alias.Syringe.TTAliasDispenseControl", "Time_program_Syringe.htm");
            topicLookupTable.Add("Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Alias.Syringe.TTAliasAspirateControl", "Time_program_Syringe.htm");
            topicLookupTable.Add("Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Alias.Syringe.TTAliasSyringeSwitchPositionControl", "Time_program_Syringe.htm");
        }

        public void ShowHelp(UserControl parent)
        {
            // Starts from the focused child control, or from the user control itself when nothing
            // inside it is active.
            Control currentControl = parent.ActiveControl ?? parent;
            string topic = GetTopic(currentControl);

            // An empty topic means no control in the chain matched, and no help window is opened.
            if (topic != string.Empty)
            {
                //Put Together the file path, Help File + Culture Language .CHM
                CultureInfo culture = CultureInfo.CurrentUICulture;
                string fileLocation = helpFileLocation + string.Format(HelpFileName, culture.TwoLetterISOLanguageName);

                //Check the file, if it doesn't exist, revert to English
                if (!File.Exists(fileLocation))
                {
                    // Example: with UI culture fr-FR the language is "fr"; if VelvivelIC-fr.CHM is
                    // absent from the folder, VelvivelIC-en.CHM is requested instead.
                    fileLocation = helpFileLocation + string.Format(HelpFileName, "en");
                }

                // Opens the topic page within the chosen CHM, with the user control as the help
                // window's parent.
                Help.ShowHelp(parent, fileLocation, HelpNavigator.Topic, topic);
            }
        }

        /// <summary>
        /// Skips the control walk and uses the caller's key directly. Unknown keys do nothing, and
        /// a null key makes ContainsKey throw.
        /// </summary>
        public void ShowHelp(string topicKey)
        {
            if (topicLookupTable.ContainsKey(topicKey))
            {
                string topic = topicLookupTable[topicKey];

                //Put Together the file path, Help File + Culture Language .CHM
                CultureInfo culture = CultureInfo.CurrentUICulture;
                string fileLocation = helpFileLocation + string.Format(HelpFileName, culture.TwoLetterISOLanguageName);

                //Check the file, if it doesn't exist, revert to English
                if (!File.Exists(fileLocation))
                {
                    fileLocation = helpFileLocation + string.Format(HelpFileName, "en");
                }

                // Passes no parent control, unlike the overload that takes a user control.
                Help.ShowHelp(null, fileLocation, HelpNavigator.Topic, topic);
            }
        }

        /// <summary>
        /// Walks from the given control up through its parents and returns the page for the nearest
        /// level that matches. At each level, the name-based key is tried before the Tag.
        /// </summary>
        private string GetTopic(Control parent)
        {
            string topic;
            do
            {
                IContainerControl container = parent.GetContainerControl();
                //Check for Public Controls
                if (container != null && container.ToString().Contains("Velvivel"))
                {
                    // When the container's string form contains "Velvivel", the key is that string
                    // plus the control name.
                    topic = $"{container}.{parent.Name}";
                }
                else
                {
                    // Example: a control named TTDoseControl whose type is in namespace
                    // Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Dosino yields
                    // a key that maps to Time_program_Dosino.htm.
                    topic = $"{parent.GetType().Namespace}.{parent.Name}";
                }

                if (topicLookupTable.ContainsKey(topic))
                {
                    return topicLookupTable[topic];
                }

                // The Tag is cast straight to string, so a non-string Tag on any control in the
                // chain throws here.
                if (parent.Tag != null && topicLookupTable.ContainsKey((string)parent.Tag))
                {
                    return topicLookupTable[(string)parent.Tag];
                }

                parent = parent.Parent;
            }
            while (parent != null);

            // Reached after the top-level control without a match.
            return string.Empty;
        }
    }
}
