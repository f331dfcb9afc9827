using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Velvivel.IC.RCNet.TTEditor.DriverBaseBO
{
    /// <summary>
    /// Base class for a common display control,with help support.
    /// </summary>
    public class CommonBaseControl : UserControl, ISupportInitialize, IValidationResultClient, IUnitTestHelp
    {
        #region Fields

        /// <summary>
        /// One error provider per binding source created by CreateBindingSource.
        /// OnNotifyValidationResults walks this list.
        /// </summary>
        private readonly System.Collections.Generic.List<ErrorProvider> m_errorProviders = new System.Collections.Generic.List<ErrorProvider>();
        /// <summary>
        /// Owns the binding sources and error providers created here. It is disposed together with
        /// the control.
        /// </summary>
        private readonly IContainer m_components = new System.ComponentModel.Container();
        /// <summary>
        /// Null until InitHelp is called. Every help method checks HelpSupported and does nothing,
        /// or returns false, while it is null.
        /// </summary>
        private HelpHelper m_help;
        private bool m_bInitializing;

        #endregion

        #region Help handling

        /// <summary>
        /// Returns true if help is in use (only available if the help system was initialized).
        /// </summary>
        public bool HelpSupported
        {
            get { return (m_help != null); }
        }

        /// <summary>
        /// True if class is initialized by designer (otherwise false).
        /// </summary>
        protected bool IsInitializing
        {
            get { return m_bInitializing; }
        }

        /// <summary>
        /// Returns the <see cref="IUnitTestHelpHelper">IUnitTestHelpHelper</see> member.
        /// </summary>
        public IUnitTestHelpHelper HelpHelper
        {
            get { return m_help; }
        }

        /// <summary>
        /// Init help handling.
        /// </summary>
        /// <param name="helpProvider">HelpProvider to use.</param>
        /// <param name="helpFile">Help file without path.</param>
        /// <param name="defaultHelpPage">Default help page.</param>
        protected void InitHelp(HelpProvider helpProvider, string helpFile, string defaultHelpPage)
        {
            m_help = new HelpHelper(this, helpProvider, helpFile, defaultHelpPage);
        }

        /// <summary>
        /// SetHelpInfo:
        /// Assign the new helpFile/defaultHelpPage parameters to this control only,
        /// parent must also be changed, if different values.
        /// </summary>
        /// <param name="helpFile">Help file without path.</param>
        /// <param name="defaultHelpPage">Default help page.</param>
        public void SetHelpInfo(string helpFile, string defaultHelpPage)
        {
            if (HelpSupported)
                m_help.SetHelpInfo(helpFile, defaultHelpPage);
        }

        #endregion

        #region initialisation

        /// <summary>
        /// Constructor must be called by all derived classes.
        /// </summary>
        public CommonBaseControl()
        {
            // Groups the property assignments; ResumeLayout(false) skips an immediate layout pass.
            SuspendLayout();
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.FromKnownColor(KnownColor.Control);
            Name = "CommonBaseControl";
            ResumeLayout(false);
        }

        /// <summary>
        /// Dispose.
        /// </summary>
        /// <param name="disposing">Disposing status.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Nulling the helper makes HelpSupported false after disposal.
                if (m_help != null)
                {
                    m_help.Dispose();
                    m_help = null;
                }
                if (m_components != null)
                {
                    // Disposes every binding source and error provider created through
                    // CreateBindingSource.
                    m_components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion

        #region help handling

        /// <summary>
        /// Shows the help file and page assigned to this control.
        /// If not specific file and page is assigned, the parent is asked for help information.
        /// </summary>
        public void ShowHelp()
        {
            if (HelpSupported)
                m_help.ShowHelp();
        }

        /// <summary>
        /// Assign the new help link (which should be unique) to the control and all nested childs
        /// </summary>
        /// <param name="control">Control</param>
        /// <param name="helpLink">Help Link</param>
        protected void SetHelpInformation(Control control, string helpLink)
        {
            if (HelpSupported)
                m_help.SetHelpInformation(control, helpLink);
        }

        /// <summary>
        /// Assign the new help link (which should be unique) to the control and all nested childs
        /// </summary>
        /// <param name="control">Control</param>
        /// <param name="helpLink">Help Link</param>
        protected void SetHelpInformationRecursive(Control control, string helpLink)
        {
            if (HelpSupported)
                m_help.SetHelpInformationRecursive(control, helpLink);
        }

        /// <summary>
        /// Returns the assigned help file and page. Must not be called if help is not supported!
        /// </summary>
        /// <param name="enuHelpFileWithoutPath">Help file without path.</param>
        /// <param name="defaultHelpPage">Default help page.</param>
        /// <returns>True if help is supported, otherwise false.</returns>
        public bool TryGetHelpInformation(out string enuHelpFileWithoutPath, out string defaultHelpPage)
        {
            if (HelpSupported)
            {
                m_help.GetHelpInformation(out enuHelpFileWithoutPath, out defaultHelpPage);
                return true;
            }
            // Out parameters must be assigned on every path. Empty strings together with false
            // mean no help information.
            enuHelpFileWithoutPath = String.Empty;
            defaultHelpPage = String.Empty;
            return false;
        }
        #endregion

        #region ISupportInitialize members

        /// <summary>
        /// Called when initialization of screen is complete.
        /// </summary>
        protected virtual void OnInitializationComplete()
        {
        }

        /// <summary>
        /// Don't use this.
        /// </summary>
        public void BeginInit()//ISupportInitialize
        {
            // IsInitializing is true between the designer's BeginInit and EndInit, so derived
            // classes can skip work while designer code sets properties.
            m_bInitializing = true;
        }

        /// <summary>
        /// Don't use this.
        /// </summary>
        public void EndInit()//ISupportInitialize
        {
            // The flag is cleared before OnInitializationComplete, so overrides already see
            // IsInitializing as false.
            m_bInitializing = false;
            OnInitializationComplete();
        }

        #endregion

        #region Databinding utilities

        /// <summary>
        /// Create a new BindingSource which you can use for databinding associated to type.
        /// Add the result to the form/base class components.
        /// </summary>
        /// <param name="dataSourceType">None-singleton data-source type which you can databind with intermediate BindingSource help</param>
        /// <returns>Return BindingSource object associated to type which you can use for databinding.</returns>
        protected BindingSource CreateBindingSource(Type dataSourceType)
        {
            BindingSource bindingSource = CreateBindingSource();
            bindingSource.DataSource = dataSourceType;
            return bindingSource;
        }

        /// <summary>
        /// Create a new BindingSource which you can use for databinding associated to BusinessObject instance.
        /// </summary>
        /// <remarks>Add the result to the form/base class components.</remarks>
        /// <param name="dataSource">BusinessObject instance which you can databind with intermediate BindingSource help</param>
        /// <returns>Return BindingSource object associated to type which you can use for databinding.</returns>
        protected BindingSource CreateBindingSource(BusinessObject dataSource)
        {
            BindingSource bindingSource = CreateBindingSource();
            bindingSource.DataSource = dataSource;
            return bindingSource;
        }

        /// <summary>
        /// Create a new, nested BindingSource which you can use for databinding associated to BindingSource member.
        /// </summary>
        /// <remarks>Add the result to the form/base class components.</remarks>
        /// <param name="dataSource">Parent BindingSource instance which you can databind with nested BindingSource help</param>
        /// <param name="dataMember">Child member of parent BindingSource</param>
        /// <returns>Return child BindingSource object associated to parent BindingSource member and name which you can use for databinding.</returns>
        protected BindingSource CreateBindingSource(BindingSource dataSource, String dataMember)
        {
            BindingSource bindingSource = CreateBindingSource();
            bindingSource.DataSource = dataSource;
            bindingSource.DataMember = dataMember;
            return bindingSource;
        }

        /// <summary>
        /// Create a new BindingSource which you can use for databinding and add it to the components list to
        /// release memory when control is destroyed.
        /// </summary>
        /// <returns>Return a established BindingSource that can be associated to a BusinessObject.</returns>
        protected BindingSource CreateBindingSource()
        {
            // The binding source and its error provider both go into m_components, so they are
            // disposed with the control.
            BindingSource bindingSource = new BindingSource(m_components);

            TallalorErrorProvider errorProvider = new TallalorErrorProvider(m_components);
            ((ISupportInitialize)errorProvider).BeginInit();
            errorProvider.ContainerControl = this;
            errorProvider.DataSource = bindingSource;
            // An empty DataMember binds the provider to the binding source's current item itself.
            errorProvider.DataMember = "";
            ((ISupportInitialize)errorProvider).EndInit();
            m_errorProviders.Add(errorProvider);

            return bindingSource;
        }

        #endregion

        #region validation results handling

        /// <summary>
        /// Update labels where the text is changed afterwards to correct aligned in textHAlign.Right alignment [Hack for Ultralabels]
        /// </summary>
        /// <param name="control"></param>
        public static void UpdateRightAlignedText(Control control)
        {
            // Depth-first, so nested labels are adjusted before their container.
            foreach (Control child in control.Controls)
            {
                UpdateRightAlignedText(child);
            }

            // Matched by exact type name, so subclasses of UltraLabel are not adjusted.
            if (control.GetType().FullName == "Infragistics.Win.Misc.UltraLabel")
            {
                Infragistics.Win.Misc.UltraLabel ultralabel = (Infragistics.Win.Misc.UltraLabel)control;

                if (ultralabel.Appearance.TextHAlign == Infragistics.Win.HAlign.Right)
                {
                    Size textSize = TextRenderer.MeasureText(ultralabel.Text, ultralabel.Font);
                    // New width is the measured text plus both margins plus 10% of the text width,
                    // truncated. Example: text 100, margins 3 and 3 gives 100 + 6 + 10 = 116.
                    textSize.Width = textSize.Width + ultralabel.Margin.Left + ultralabel.Margin.Right + (int)(textSize.Width * 0.1);
                    if (textSize.Width != ultralabel.Size.Width)
                    {
                        // Moving Left by the growth keeps the right edge in place. Example: width
                        // 90 to 116 moves Left 26 pixels to the left.
                        ultralabel.Left -= (textSize.Width - ultralabel.Size.Width);
                        ultralabel.Width = textSize.Width;
                    }
                }
            }
        }


        /// <summary>
        /// Update labels where the text is changed afterwards to correct aligned in textHAlign.Right alignment [Hack for Ultralabels]
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Runs after base.OnLoad has raised Load, so texts set in Load handlers are measured.
            UpdateRightAlignedText(this);
        }

        /// <summary>
        /// Update each control if the underlining data has changed.
        /// </summary>
        /// <remarks>This can be called from "outside" to update the UI when the data set has been changed from "outside".</remarks>
        protected virtual void OnNotifyValidationResults()
        {
            foreach (ErrorProvider errorProvider in m_errorProviders)
            {
                // Providers whose binding is suspended are skipped. The cast assumes every
                // provider was created by CreateBindingSource with a BindingSource as its
                // DataSource.
                if (!((BindingSource)errorProvider.DataSource).IsBindingSuspended)
                {
                    errorProvider.UpdateBinding();
                }
            }
        }

        void IValidationResultClient.NotifyValidationResults()
        {
            OnNotifyValidationResults();
        }


        #endregion

        #region utilities

        /// <summary>
        /// Clear all databindings in component
        /// </summary>
        /// <param name="component"></param>
        protected void ClearDataBindings(IBindableComponent component)
        {
            component.DataBindings.Clear();
        }

        #endregion

        #region Error provider

        private class TallalorErrorProvider : ErrorProvider
        {
            public TallalorErrorProvider(IContainer container)
                : base(container)
            {
            }
        }

        #endregion
    }
}
