/*
 * Maps UI controls to pages of a compiled HTML help file and opens the right page, choosing the
 * file by the current UI language. The static constructor reads the install folder from the
 * registry and fills one shared lookup table from a composite control name to a topic page.
 * ShowHelp for a control asks GetTopic to climb from the focused control through its parents until
 * a name or Tag hits the table. GetCustomTopic can then override the page for a gradient time
 * program step. ShowHelp for a key looks the key up directly.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using Velvivel.IC.RCNet.Helper;
using Velvivel.IC.RCNet.TTEditor;
using Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable;
using Microsoft.Win32;

namespace Velvivel.IC.RCNet
{
    public static class HelpProvider
    {
        #region Private Data

        /// <summary>
        /// Keys are either a container's full type name plus a child control's Name, in the form
        /// GetTopic builds, or strings placed in a control's Tag. Values are page names inside the
        /// help file, and many keys share one page. The table is filled once in the static
        /// constructor and only read afterwards.
        /// </summary>
        private static readonly Dictionary<string, string> TopicLookupTable = new Dictionary<string, string>();
        /// <summary>
        /// Folder prefix for the help files. It stays null when the registry key or value is
        /// missing, and the string concatenations in ShowHelp then leave just the bare file name.
        /// </summary>
        private static readonly string HelpFileLocation;
        /// <summary>
        /// The {0} placeholder takes a two-letter ISO language code, such as "en".
        /// </summary>
        private const string HelpFileName = "VelvivelIC-{0}.CHM";

        #endregion

        static HelpProvider()
        {
            RegistryKey registryKey = null;
            try
            {
                // The key is opened read-only under HKEY_LOCAL_MACHINE. The null-conditional calls
                // cover a missing key, and the finally block closes the key even if reading the
                // value throws.
                registryKey = Registry.LocalMachine.OpenSubKey("Software\\ChromatographySystem\\OpenLABAcq", false);
                object location = registryKey?.GetValue("ChromDir");
                // The value is joined to "Velvivel\\" without adding a separator, so the folder is
                // only correct when ChromDir already ends with a backslash.
                if (location != null) HelpFileLocation = (string) location + "Velvivel\\";
            }
            finally
            {
                registryKey?.Close();
            }

            // Dictionary.Add throws on a repeated key, so every key below must be unique. A
            // duplicate would make the type initializer fail, and every later use of HelpProvider
            // would throw TypeInitializationException.
            TopicLookupTable.Add("Velvivel.IC.RCNet.Virgo.Method.MethodUI.ultraGroupBoxBasicSettings", "Start_parameters_GeneralDescription.htm");
            TopicLookupTable.Add("Velvivel.IC.RCNet.Virgo.Method.MethodUI.ultraExplorerBarContainerControlTT", "Time_Program_GeneralDescription.htm");
            TopicLookupTable.Add("Velvivel.IC.RCNet.Virgo.Method.MethodUI.tableLayoutPanelPumps", "Start_parameters_HPP.htm");
            TopicLookupTable.Add("Velvivel.IC.RCNet.Virgo.Method.MethodUI.tableLayoutPanelGradientPumps", "Start_parameters_HPG.htm");
            TopicLookupTable.Add("Velvivel.IC.RCNet.Virgo.Method.MethodUI.tableLayoutPanelInjectors", "Start_parameters_Injector.htm");
            TopicLookupTable.Add("Velvivel.IC.RCNet.Virgo.Method.MethodUI.tableLayoutPanelMSM", "Start_parameters_MSM.htm");
            TopicLookupTable.Add("Velvivel.IC.RCNet.Virgo.Method.MethodUI.tableLayoutPanelMCS", "Start_parameters_MCS.htm");
            TopicLookupTable.Add("Velvivel.IC.RCNet.Virgo.Method.MethodUI.tableLayoutPanelDegasser", "Start_parameters_Degasser.htm");
            TopicLookupTable.Add("Velvivel.IC.RCNet.Virgo.Method.MethodUI.tableLayoutPanelPerPump", "Start_parameters_PP.htm");
            TopicLookupTable.Add("Velvivel.IC.RCNet.Virgo.Method.MethodUI.tableLayoutPanelCondDetector", "Start_parameters_Conductivity_detector.htm");
            TopicLookupTable.Add("Velvivel.IC.RCNet.Virgo.Method.MethodUI.groupBoxColumnHeater", "Start_parameters_Oven.htm");
            TopicLookupTable.Add("Velvivel.IC.RCNet.Virgo.Method.MethodUI.groupBoxAmperometricDetector", "Start_parameters_VA.htm");
            TopicLookupTable.Add("Velvivel.IC.RCNet.Virgo.DoseIn.DosinoGradient.dataGridViewDosinoGradientTimeTable", "Start_parameters_DIG.htm");
            TopicLookupTable.Add("Velvivel.IC.RCNet.Virgo.Gradient.GradientTimeProgram.dataGridViewGradientTimeTable", "Start_parameters_HPG.htm");
                                                                    
            TopicLookupTable.Add("Velvivel.IC.RCNet.Alias.MethodUI", "Start_parameters_889.htm");
            TopicLookupTable.Add("Velvivel.IC.RCNet.Alias.MethodUI.ultraExplorerBarContainerControlTT", "Time_program_889.htm");
            TopicLookupTable.Add("Velvivel.IC.RCNet.Alias.MethodUI.tableLayoutPanelCooling", "Start_parameters_Cooling.htm");
            TopicLookupTable.Add("Velvivel.IC.RCNet.Alias.MethodUI.tableLayoutPanelInjector", "Start_parameters_Injector.htm");
            TopicLookupTable.Add("Velvivel.IC.RCNet.Alias.MethodUI.tableLayoutPanelCompressor", "Start_parameters_889.htm");
                                                                    
            // Keys such as "Velvivel.IC.RCNet.Flamingo.MethodUI.MethodUI" match a container
            // control itself. GetContainerControl returns the control when it is a container, so
            // the key is its type name followed by its own Name.
            TopicLookupTable.Add("Velvivel.IC.RCNet.Flamingo.MethodUI.MethodUI", "858.htm");
            TopicLookupTable.Add("Velvivel.IC.RCNet.Flamingo.MethodUI.ultraExplorerBarContainerControlTT", "Time_program_858.htm");
            TopicLookupTable.Add("Velvivel.IC.RCNet.Flamingo.MethodUI.tableLayoutPanelPerPump", "Start_parameters_858.htm");
            TopicLookupTable.Add("Velvivel.IC.RCNet.Flamingo.MethodUI.tableLayoutPanelStirrer", "Start_parameters_858.htm");

            TopicLookupTable.Add("Velvivel.IC.RCNet.Lumen.MethodUI.MethodUI", "Start_parameters_944947.htm");
            TopicLookupTable.Add("Velvivel.IC.RCNet.Lumen.MethodUI.ultraExplorerBarContainerControlAbsorbanceDetector", "Start_parameters_944947.htm");
            TopicLookupTable.Add("Velvivel.IC.RCNet.Lumen.MethodUI.ultraExplorerBarContainerControlUVLamp", "Start_parameters_944947.htm");
            TopicLookupTable.Add("Velvivel.IC.RCNet.Lumen.MethodUI.ultraExplorerBarContainerControlVISLamp", "Start_parameters_944947.htm");
            TopicLookupTable.Add("Velvivel.IC.RCNet.Lumen.MethodUI.ultraExplorerBarContainerControlTT", "Time_program_944947.htm");

            TopicLookupTable.Add("Velvivel.IC.RCNet.Virgo.ConfigUI.ConfigUI", "Configuration_930940945.htm");
            TopicLookupTable.Add("Velvivel.IC.RCNet.Alias.ConfigUI.ConfigUI", "Configuration_889.htm");
            TopicLookupTable.Add("Velvivel.IC.RCNet.Flamingo.ConfigUI.ConfigUI", "Configuration_858.htm");
            TopicLookupTable.Add("Velvivel.IC.RCNet.Flamingo.StatusPanelUI.StatusPanelUI", "LiftPositions_858.htm");
            TopicLookupTable.Add("Velvivel.IC.RCNet.Lumen.ConfigUI.ConfigUI", "Configuration_944947.htm");
            TopicLookupTable.Add("Velvivel.IC.RCNet.Lumen.StatusPanelUI.StatusPanelUI", "LampSettings_944947.htm");
                        
            TopicLookupTable.Add("Velvivel.IC.RCNet.Flamingo.StatusUI.FlamingoStatusUI", "Manual_Control_GeneralDescription.htm");
            TopicLookupTable.Add("Velvivel.IC.RCNet.Virgo.StatusUI.PumpsAndInjectorsStatusUI", "Manual_Control_GeneralDescription.htm");
            TopicLookupTable.Add("Velvivel.IC.RCNet.Virgo.StatusUI.ColumnOvensAndColumnsStatusUI", "Manual_Control_GeneralDescription.htm");
            TopicLookupTable.Add("Velvivel.IC.RCNet.Virgo.StatusUI.DetectorsStatusUI", "Manual_Control_GeneralDescription.htm");
            TopicLookupTable.Add("Velvivel.IC.RCNet.Virgo.StatusUI.AllOtherModulesStatusUI", "Manual_Control_GeneralDescription.htm");
            TopicLookupTable.Add("Velvivel.IC.RCNet.Generic.StatusUI.MSBStatusUI", "Manual_Control_GeneralDescription.htm");
            TopicLookupTable.Add("Velvivel.IC.RCNet.Lumen.StatusUI.UVVISStatusUI", "Manual_Control_GeneralDescription.htm");
            TopicLookupTable.Add("Velvivel.IC.RCNet.Alias.StatusUI.AliasStatusUI", "Manual_Control_GeneralDescription.htm");
                        
            TopicLookupTable.Add("Velvivel.IC.RCNet.Flamingo.ManualControlUI.MoveManualControlUI", "Manual_control_858.htm");
            TopicLookupTable.Add("Velvivel.IC.RCNet.Flamingo.ManualControlUI.PeristalticPumpManualControlUI", "Manual_control_PP.htm");
            TopicLookupTable.Add("Velvivel.IC.RCNet.Flamingo.ManualControlUI.StirrerManualControlUI", "Manual_control_Stirrer.htm");
            TopicLookupTable.Add("Velvivel.IC.RCNet.Generic.ManualControlUI.DosinoManualControlUI", "Manual_control_Dosino.htm");
            TopicLookupTable.Add("Velvivel.IC.RCNet.Generic.ManualControlUI.RemoteBoxSetLinesManualControlUI", "Manual_control_Remote_box.htm");
            TopicLookupTable.Add("Velvivel.IC.RCNet.Virgo.ManualControlUI.ColumnHeaterManualControlUI", "Manual_control_Oven.htm");
            TopicLookupTable.Add("Velvivel.IC.RCNet.Virgo.ManualControlUI.MSMManualControlUI", "Manual_control_MSM.htm");
            TopicLookupTable.Add("Velvivel.IC.RCNet.Virgo.ManualControlUI.PeristalticPumpManualControlUI", "Manual_control_PP.htm");
            TopicLookupTable.Add("Velvivel.IC.RCNet.Virgo.ManualControlUI.PumpManualControlUI", "Manual_control_HPP.htm");
            TopicLookupTable.Add("Velvivel.IC.RCNet.Virgo.ManualControlUI.MCSManualControlUI", "Manual_control_MCS.htm");
            TopicLookupTable.Add("Velvivel.IC.RCNet.Virgo.ManualControlUI.DegasserManualControlUI", "Manual_control_Degasser.htm");
            TopicLookupTable.Add("Velvivel.IC.RCNet.Virgo.ManualControlUI.AmperometricDetectorHeaterManualControlUI", "Manual_control_VA.htm");
            TopicLookupTable.Add("Velvivel.IC.RCNet.Lumen.ManualControlUI.DetectorManualControlUI", "Manual_control_944947.htm");
            TopicLookupTable.Add("Velvivel.IC.RCNet.Alias.ManualControlUI.CoolingManualControlUI", "Manual_control_Cooling.htm");
            TopicLookupTable.Add("Velvivel.IC.RCNet.Alias.ManualControlUI.MoveManualControlUI", "Manual_control_889.htm");
            TopicLookupTable.Add("Velvivel.IC.RCNet.Alias.ManualControlUI.TrayAssignManualControlUI", "Manual_control_889.htm");
            TopicLookupTable.Add("Velvivel.IC.RCNet.Alias.ManualControlUI.SyringeManualControlUI", "Manual_control_Syringe.htm");

            TopicLookupTable.Add("Velvivel.IC.RCNet.EluentPM.ConfigUI.ConfigUI", "Configuration_941.htm");
            TopicLookupTable.Add("Velvivel.IC.RCNet.EluentPM.StatusUI.EluentPMStatusUI", "Manual_Control_GeneralDescription.htm");
            TopicLookupTable.Add("Velvivel.IC.RCNet.EluentPM.MethodUI.tableLayoutPanelSensors", "Start_parameters_941.htm");
            TopicLookupTable.Add("Velvivel.IC.RCNet.EluentPM.ManualControlUI.EluentPMManualControlUI", "Manual_control_941.htm");
        }

        /// <summary>
        /// Displays Help documentation for the parent UserControl of UI control with focus.
        /// If the parent is a time program function, performs additional lookup 
        /// to further refine the topic.  
        /// </summary>
        /// <param name="parent">A UserControl housed in a MethodsUI or ConfigUI or ManualControlUI container control.</param>
        public static void ShowHelp(UserControl parent)
        {
            //UserControl parent may not have focus if ManualControlUI is TabbedCtrl in Dosino UI
            Debug.Log(DebugLevel.Info, $"parent.Name={parent.Name}");
            // Starts the search at the focused child so a specific panel wins over the whole
            // control, and falls back to the control itself when nothing inside has focus. parent
            // must not be null because its Name is read before this line.
            string topic = GetTopic(parent.ActiveControl ?? parent);
            // Runs after GetTopic and can replace its result, including an empty one, when a
            // gradient step of a time table has focus.
            topic = GetCustomTopic(parent, topic);

            // An empty topic means no table entry was found anywhere up the parent chain, and no
            // help window opens.
            if (topic != string.Empty)
            {
                CultureInfo culture = CultureInfo.CurrentUICulture;
                // Example: a German UI culture gives "VelvivelIC-de.CHM"; if that file is missing,
                // "VelvivelIC-en.CHM" is used.
                string fullHelpFileName = HelpFileLocation + string.Format(HelpFileName, culture.TwoLetterISOLanguageName);

                if (!File.Exists(fullHelpFileName))
                {
                    //File doesn't exist in culture language, so display the English version
                    fullHelpFileName = HelpFileLocation +
                                       string.Format(HelpFileName, "en");

                }
                Debug.Log(DebugLevel.Info, $"parent={parent.Name}, fullHelpFileName={fullHelpFileName}, topic={topic}");
                // HelpNavigator.Topic opens the help file at the named page, with parent as the
                // owning control of the help window.
                Help.ShowHelp(parent, fullHelpFileName, HelpNavigator.Topic, topic);
            }
        }

        /// <summary>
        /// Displays Help documentation for a topic key.
        /// </summary>
        /// <param name="topicKey">A key of TopicLookupTable.</param>
        public static void ShowHelp(string topicKey)
        {
            Debug.Log(DebugLevel.Info, $"topicKey={topicKey}");

            // An unknown key does nothing. Unlike the control overload, there is no parent search
            // and no custom override. A null key makes ContainsKey throw ArgumentNullException.
            if (TopicLookupTable.ContainsKey(topicKey))
            {
                string topic = TopicLookupTable[topicKey];
            
                CultureInfo culture = CultureInfo.CurrentUICulture;
                string fullHelpFileName = HelpFileLocation + string.Format(HelpFileName, culture.TwoLetterISOLanguageName);
            
                if (!File.Exists(fullHelpFileName))
                {
                    //File doesn't exist in culture language, so display the English version
                    fullHelpFileName = HelpFileLocation +
                                       string.Format(HelpFileName, "en");
                }
                Debug.Log(DebugLevel.Info, $"fullHelpFileName={fullHelpFileName}, topic={topic}");
                // The help window gets no owning control here, since only a key is supplied.
                Help.ShowHelp(null, fullHelpFileName, HelpNavigator.Topic, topic);
            }
        }

        /// <summary>
        /// Refine the topic if the parent is a time program function
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="topic"></param>
        /// <returns></returns>
        private static string GetCustomTopic(IContainerControl parent, string topic)
        {
            // Returns the incoming topic unchanged unless every check below passes.
            string result = topic;

            if (parent.ActiveControl != null)
            {
                // Only a focused TimeTableUI can change the topic; any other focused control, or
                // none, keeps GetTopic's result.
                TimeTableUI timeTableUI = parent.ActiveControl as TimeTableUI;
                if (timeTableUI == null) { return result; }

                // The direct cast expects the time table's focused child to be a
                // TimeTableUserCtrl. Another control type there would throw InvalidCastException,
                // which ShowHelp does not catch.
                TimeTableUserCtrl ttFunctionUcCurrent = (TimeTableUserCtrl)timeTableUI.ActiveControl;
                if (ttFunctionUcCurrent == null) { return result; }

                // The comparison is exact and case-sensitive: only the "TTStartGradient" function
                // switches to the gradient time program page, whatever GetTopic returned.
                if (ttFunctionUcCurrent.FunctionName == "TTStartGradient")
                {
                    result = "Time_program_HPG.htm";
                }
            }

            return result;
        }


        /// <summary>
        /// Search the control and its parent controls for a known topic.
        /// </summary>
        /// <param name="parent"></param>
        /// <returns></returns>
        private static string GetTopic(System.Windows.Forms.Control parent)
        {
            string fullControlName;

            // Each pass builds one candidate key for the current control and tries it, then tries
            // the control's Tag, and otherwise moves to the parent, so the closest matching
            // ancestor wins. Example: a child of tableLayoutPanelInjector on the Alias MethodUI
            // with no entry of its own misses; the loop then moves to tableLayoutPanelInjector and
            // returns "Start_parameters_Injector.htm".
            while (true)
            {
                // A container's ToString is its type name, which yields keys such as
                // "Velvivel.IC.RCNet.Alias.MethodUI.tableLayoutPanelInjector".
                IContainerControl parentContainer = parent.GetContainerControl();

                // The container's type name is the prefix only when it contains "Velvivel"; any
                // other container, or none, falls through to the control's own namespace.
                if (parentContainer != null && parentContainer.ToString().Contains("Velvivel"))
                {
                    fullControlName =
                        $"{parentContainer}.{parent.Name}";
                }
                else
                {
                    //Alias ManualControlUI case:  the user control Alias ManualContrlUI.ManualControlUI
                    //contains the Move, Tray Assign, Syring, and Cooling components  as non-Velvivel.
                    // When this method is called with a non-Velvivel parent, a topic lookup miss happens
                    //and the topic defaults to the Start or Time Program.
                    fullControlName =
                        $"{parent.GetType().Namespace}.{parent.Name}";
                }

                Debug.Log(DebugLevel.Info, $"fullControlName={fullControlName}");

                // A hit on the built name returns at once, before the Tag is looked at.
                if (TopicLookupTable.ContainsKey(fullControlName))
                {
                    return TopicLookupTable[fullControlName];
                }

                // The Tag is cast to string, so a Tag holding any other type throws
                // InvalidCastException. A string Tag lets a control name a table key directly,
                // whatever its position in the hierarchy.
                if ((parent.Tag != null) && TopicLookupTable.ContainsKey((string) parent.Tag))
                {
                    return TopicLookupTable[(string) parent.Tag];
                }

                // The climb ends at a control with no Parent, such as a top-level form or an
                // unparented control.
                if ((parent.Parent != null))
                {
                    //Move up the control containment hierarchy.
                    parent = parent.Parent;
                }
                else break;

            }

            // An empty string tells ShowHelp that nothing in the chain matched.
            return string.Empty;
        }
    }
}
