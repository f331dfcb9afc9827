using System;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using System.Globalization;


namespace Velvivel.IC.RCNet.TTEditor.DriverBaseBO
{
    /// <summary>
    /// Help helper for show and optionally chnage help files
    /// </summary>
    internal class HelpHelper : IDisposable, IUnitTestHelpHelper
    {
        #region Private Members

        /// <summary>
        /// This is where the user control is hosted
        /// </summary>
        private readonly Control m_host;

        /// <summary>
        /// This is the helpprovider of the control
        /// </summary>
        private readonly HelpProvider m_helpProvider;

        /// <summary>
        /// The basic help file for english.
        /// </summary>
        private string m_enuHelpFileWithoutPath;

        /// <summary>
        /// The help page for this control.
        /// </summary>
        private string m_defaultHelpPage;

        /// <summary>
        /// The help directory.
        /// </summary>
        private static readonly string m_helpDirectory;

        #endregion
        #region Public Properties
        HelpProvider IUnitTestHelpHelper.HelpProvider
        {
            get
            {
                return m_helpProvider;
            }
        }
        #endregion

        #region Constructor / Destructor

        /// <summary>
        /// Initializes the <see cref="HelpHelper"/> class.
        /// </summary>
        static HelpHelper()
        {
            // Help files are looked up next to this assembly's own file, not the process working
            // directory.
            m_helpDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="HelpHelper"/> class.
        /// </summary>
        /// <param name="host">The host.</param>
        /// <param name="helpProvider">The help provider.</param>
        /// <param name="helpFile">The basic help file for English. It should have
        /// Enu in the name.  The language dependent help file will be the same name
        /// with the Enu replaced by the ThreeLetterWindowsLanguageName.</param>
        /// <param name="defaultHelpPage">The help page for this control.</param>
        public HelpHelper(Control host, HelpProvider helpProvider, string helpFile, string defaultHelpPage)
        {
            m_host = host;
            m_helpProvider = helpProvider;

            // SetHelpInfo must run first, because it sets HelpNamespace on the provider before the
            // host is given its keyword.
            SetHelpInfo(helpFile, defaultHelpPage);

            m_helpProvider.SetHelpKeyword(host, defaultHelpPage);

        }

        /// <summary>
        /// Must be called on host closing
        /// </summary>
        public void Dispose()
        {
        }

        #endregion
        #region Public Methods



        /// <summary>
        /// Sets the help information.
        /// </summary>
        /// <param name="helpFile">The basic help file for English. It should have
        /// Enu in the name.  The language dependent help file will be the same name
        /// with the Enu replaced by the ThreeLetterWindowsLanguageName.</param>
        /// <param name="defaultHelpPage">The help page for this control.</param>
        public void SetHelpInfo(string helpFile, string defaultHelpPage)
        {
            m_enuHelpFileWithoutPath = helpFile;
            m_defaultHelpPage = defaultHelpPage;
            HelpProviderHelper.SetHelpInfo(m_helpProvider, m_helpDirectory, m_enuHelpFileWithoutPath);
        }


        #region help finder code from the DataForm control
        /// <summary>
        /// Finds the user control that has the focus. This is done by recursively 
        /// searching for focus. Winform provides the control method ContainsFocus which
        /// is handly, but the logic is really wrong. It tells you if the current control
        /// or any of its children have the focus.  The only way to know which control has the
        /// focus is to manually search for it. I also search for any child that supports
        /// context sensitive help. This can happen in a user control where the help of the user
        /// control itself must be overriden.
        /// </summary>
        /// <param name="root">The control to search within.</param>
        /// <param name="focusedControl">The control that has the focus.</param>
        /// <param name="subHelp">The child that is providing the context sensitive help.</param>
        /// <returns>True id the focus has been found.</returns>
        private bool FindFocusedControl(Control root, out Control focusedControl, out IComponentWithHelp subHelp)
        {
            // Both out parameters start as null. A true result sets exactly one of them: subHelp
            // when a help-supporting child holds the focus, otherwise focusedControl.
            subHelp = null;
            focusedControl = null;

            // This is the works-around-windows-form-can't-locate-the-current-control code - see comment above
            if (root != m_host)
            {
                // The host itself is never treated as a help-supporting child; only its
                // descendants are. A child reporting ContainsFocus together with HelpSupported
                // takes the help, even when the focus is on one of its own children.
                IComponentWithHelp helpSupportingChild = root as IComponentWithHelp;
                if ((helpSupportingChild != null) &&
                     (root.ContainsFocus) &&
                    (helpSupportingChild.HelpSupported))
                {
                    subHelp = helpSupportingChild;
                    return true;
                }
            }
            if (root.Focused)
            {
                focusedControl = root;
                return true;
            }
            else
            {
                // Depth-first search in Controls order; the first match wins.
                foreach (Control child in root.Controls)
                {
                    if (FindFocusedControl(child, out focusedControl, out subHelp))
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Finds a help keyword associated with the control in the help provider. If the 
        /// keyword is not found and the form (host) holds the help provider, then the 
        /// help keyword from the host is returned.
        /// </summary>
        /// <param name="control">The control that has the focus.</param>
        /// <returns>The context sensitive help keyword.</returns>
        private string FindHelpKeyWord(Control control)
        {
            // Find the help keyword in the help provider - we have to back up the control
            // chain until we find a control that has help - but stop at our host.
            string keyword = m_helpProvider.GetHelpKeyword(control);
            if (!String.IsNullOrEmpty(keyword))
                return keyword;

            // The search continues up the parent chain until the host itself is reached.
            // For the host, a missing keyword means no help is found.
            if (control == m_host) // we reached our host, so no more help
                return null;

            if (control.Parent == null) // no more parents, so no help
                return null;

            // The control is held on our form, so check the parent control.
            return FindHelpKeyWord(control.Parent);
        }

        #endregion

        /// <summary>
        /// Shows the help.
        /// </summary>
        public void ShowHelp()
        {
            //Find the control on the page that has the focus
            Control focusedControl;
            IComponentWithHelp overridenControlWithHelp;
            if (FindFocusedControl(m_host, out focusedControl, out overridenControlWithHelp))
            {
                // When a focused control has no keyword, the code falls through to the overriding
                // child, if any, and then to the default page.
                if (focusedControl != null)
                {
                    //use the help keyword associated with the focused control, if any
                    string helpLink = FindHelpKeyWord(focusedControl);
                    if (!String.IsNullOrEmpty(helpLink))
                    {
                        // A null parent control is passed to Help.ShowHelp, so the help window is
                        // not owned by any form.
                        Help.ShowHelp(null, m_helpProvider.HelpNamespace, HelpNavigator.Topic, helpLink);
                        return;
                    }
                }

                if (overridenControlWithHelp != null)
                {
                    // use the help supplied by an overriden control
                    overridenControlWithHelp.ShowHelp();
                    return;
                }
            }

            // Use the default data form context-sensitive help topic
            Help.ShowHelp(null, m_helpProvider.HelpNamespace, HelpNavigator.Topic, m_defaultHelpPage);
        }

        /// <summary>
        /// Set the help information.
        /// </summary>
        /// <param name="control">The control to associate with the
        /// help link.</param>
        /// <param name="helpLink">The help link in the help file directing
        /// the user're the right place.</param>
        public void SetHelpInformation(Control control, string helpLink)
        {
            // Calls are ignored when no provider was given.
            if(m_helpProvider != null)
            {
                m_helpProvider.SetHelpKeyword(control, helpLink);
                m_helpProvider.SetHelpNavigator(control, HelpNavigator.Topic);
            }
        }

        /// <summary>
        /// Set the help information recursively for all childs.
        /// </summary>
        /// <param name="control">The control to associate with the
        /// help link.</param>
        /// <param name="helpLink">The help link in the help file directing
        /// the user're the right place.</param>
        public void SetHelpInformationRecursive(Control control, string helpLink)
        {
            SetHelpInformation(control, helpLink);
            // Applies the same link to the whole subtree, overwriting any keywords already set on
            // the child controls.
            foreach(Control subControl in control.Controls)
            {
                SetHelpInformationRecursive(subControl, helpLink);
            }
        }


        /// <summary>
        /// Gets the help information.
        /// </summary>
        /// <param name="enuHelpFileWithoutPath">The enu help file without path.</param>
        /// <param name="defaultHelpPage">The default help page.</param>
        public void GetHelpInformation(out string enuHelpFileWithoutPath, out string defaultHelpPage)
        {
            enuHelpFileWithoutPath = m_enuHelpFileWithoutPath;
            defaultHelpPage = m_defaultHelpPage;
        } 
        #endregion


    }

    /// <summary>
    /// Few static method to support the help functionality of helpprovider and to help in unit testing
    /// </summary>
    public static class HelpProviderHelper
    {
        /// <summary>
        /// Sets the help information of the help provider
        /// </summary>
        /// <param name="helpProvider">Help provider to store the information</param>
        /// <param name="helpDirectory">Directory of the help information</param>
        /// <param name="helpFile">CHM File to use</param>
        public static void SetHelpInfo(HelpProvider helpProvider, string helpDirectory, string helpFile)
        {
            string localizedHelpFileName;
            // Every "Enu" in the file name is replaced, not just the first one. The match is
            // case-sensitive. For example, "AppEnu.chm" becomes "AppDeu.chm" under a German UI
            // culture.
            localizedHelpFileName = helpFile.Replace("Enu", CultureInfo.CurrentUICulture.ThreeLetterWindowsLanguageName);
            helpFile = Path.Combine(helpDirectory, helpFile);
            localizedHelpFileName = Path.Combine(helpDirectory, localizedHelpFileName);
            // Falls back to the English file when the localized file is missing. The English file
            // is not checked for existence.
            helpProvider.HelpNamespace = File.Exists(localizedHelpFileName) ? localizedHelpFileName : helpFile;
        }
    }
}
