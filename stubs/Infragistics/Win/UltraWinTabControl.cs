// Stand-in for Infragistics.Win.UltraWinTabControl (outside library that cannot be had): UltraTabControl
// on TabControl, each UltraTab showing its page while Visible (hiding a tab takes its page out of
// TabPages). The shared controls page is not shown as a tab.
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTabControl
{
    public class UltraTabPageControl : TabPage
    {
    }

    public class UltraTabSharedControlsPage : TabPage
    {
    }

    public class UltraTab
    {
        private bool visible = true;

        internal UltraTabControl Owner { get; set; }

        public string ForceApplyResources { get; set; }

        public string Key { get; set; }

        public UltraTabPageControl TabPage { get; set; }

        public bool Visible
        {
            get => this.visible;
            set { this.visible = value; this.Owner?.ShowTabs(); }
        }
    }

    public class UltraTabsCollection : IEnumerable<UltraTab>
    {
        private readonly List<UltraTab> tabs = new List<UltraTab>();
        private readonly UltraTabControl owner;

        internal UltraTabsCollection(UltraTabControl owner)
        {
            this.owner = owner;
        }

        public UltraTab this[int index] => this.tabs[index];

        public void AddRange(UltraTab[] tabs)
        {
            foreach (UltraTab tab in tabs)
            {
                tab.Owner = this.owner;
                // Lacking the Infragistics UltraTab.Text, an untitled page is captioned with its
                // tab's Key.
                if (tab.TabPage != null && string.IsNullOrEmpty(tab.TabPage.Text))
                {
                    tab.TabPage.Text = tab.Key;
                }

                this.tabs.Add(tab);
            }

            this.owner.ShowTabs();
        }

        public IEnumerator<UltraTab> GetEnumerator() => this.tabs.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => this.GetEnumerator();
    }

    public class UltraTabControl : TabControl, ISupportInitialize
    {
        public UltraTabControl()
        {
            this.Tabs = new UltraTabsCollection(this);
        }

        /// <summary>
        /// Only stored here; Infragistics shows the shared page's controls on every tab.
        /// </summary>
        public UltraTabSharedControlsPage SharedControlsPage { get; set; }

        public UltraTabsCollection Tabs { get; }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }

        // TabPages become the pages of the visible tabs, in tab order; the selection is kept.
        internal void ShowTabs()
        {
            TabPage selected = this.SelectedTab;
            this.SuspendLayout();
            this.TabPages.Clear();
            foreach (UltraTab tab in this.Tabs)
            {
                if (tab.Visible && tab.TabPage != null)
                {
                    this.TabPages.Add(tab.TabPage);
                }
            }

            if (selected != null && this.TabPages.Contains(selected))
            {
                this.SelectedTab = selected;
            }

            this.ResumeLayout();
        }
    }
}
