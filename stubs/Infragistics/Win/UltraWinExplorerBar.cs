// Stand-in for Infragistics.Win.UltraWinExplorerBar (outside library that cannot be had): a scrolling
// Panel that stacks its groups as collapsible sections, a header button over each group's container
// panel. In ExplorerBar style a header click folds its group; in Listbar style only the selected
// group is open and fills the space left by the headers. Hidden groups take no room.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinExplorerBar
{
    public enum AnimationSpeed { Fast, Medium }

    public enum GroupStyle { ControlContainer }

    public enum UltraExplorerBarStyle { ExplorerBar, Listbar }

    public class AppearancesHolder
    {
        internal event Action Changed;

        private Appearance headerAppearance;

        public Appearance HeaderAppearance
        {
            get => this.headerAppearance;
            set { this.headerAppearance = value; this.Changed?.Invoke(); }
        }
    }

    public class UltraExplorerBarContainerControl : Panel
    {
    }

    public class UltraExplorerBarGroup
    {
        private bool visible = true;

        internal UltraExplorerBar Owner { get; set; }

        internal Button Header { get; } = new Button { FlatStyle = FlatStyle.Flat, TextAlign = ContentAlignment.MiddleLeft, TabStop = false };

        internal bool Expanded { get; set; } = true;

        public UltraExplorerBarContainerControl Container { get; set; }

        public string ForceApplyResources { get; set; }

        public string Key { get; set; }

        public bool Visible
        {
            get => this.visible;
            set { this.visible = value; this.Owner?.PerformLayout(); }
        }
    }

    public class UltraExplorerBarGroupSettings
    {
        public AppearancesHolder AppearancesSmall { get; } = new AppearancesHolder();

        public DefaultableBoolean ShowExpansionIndicator { get; set; }

        public GroupStyle Style { get; set; }
    }

    public class UltraExplorerBarGroupsCollection : IEnumerable<UltraExplorerBarGroup>
    {
        private readonly List<UltraExplorerBarGroup> groups = new List<UltraExplorerBarGroup>();
        private readonly UltraExplorerBar owner;

        internal UltraExplorerBarGroupsCollection(UltraExplorerBar owner)
        {
            this.owner = owner;
        }

        public UltraExplorerBarGroup this[string key] => this.groups.First(group => group.Key == key);

        public void AddRange(UltraExplorerBarGroup[] groups)
        {
            foreach (UltraExplorerBarGroup group in groups)
            {
                this.groups.Add(group);
                this.owner.Attach(group);
            }

            this.owner.PerformLayout();
        }

        public IEnumerator<UltraExplorerBarGroup> GetEnumerator() => this.groups.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => this.GetEnumerator();
    }

    public class UltraExplorerBar : Panel, ISupportInitialize
    {
        private const int HeaderHeight = 24;
        private Appearance appearance;
        private UltraExplorerBarGroup selectedGroup;
        private UltraExplorerBarStyle style;
        private bool arranging;

        public UltraExplorerBar()
        {
            this.Groups = new UltraExplorerBarGroupsCollection(this);
            this.AutoScroll = true;
            this.GroupSettings.AppearancesSmall.Changed += () =>
            {
                foreach (UltraExplorerBarGroup group in this.Groups)
                {
                    this.GroupSettings.AppearancesSmall.HeaderAppearance?.ApplyTo(group.Header);
                }
            };
        }

        /// <summary>
        /// The speed is only stored. Groups open and close at once in this stub, whereas the real
        /// control can animate the change.
        /// </summary>
        public AnimationSpeed AnimationSpeed { get; set; }

        public Appearance Appearance
        {
            get => this.appearance;
            set { this.appearance = value; value?.ApplyTo(this); }
        }

        public int ColumnCount { get; set; }

        public UltraExplorerBarGroupsCollection Groups { get; }

        public UltraExplorerBarGroupSettings GroupSettings { get; } = new UltraExplorerBarGroupSettings();

        public UltraExplorerBarGroup SelectedGroup
        {
            get => this.selectedGroup;
            set
            {
                this.selectedGroup = value;
                if (value != null)
                {
                    value.Expanded = true;
                }

                this.PerformLayout();
                if (value != null && this.style == UltraExplorerBarStyle.ExplorerBar)
                {
                    this.ScrollControlIntoView(value.Header);
                }
            }
        }

        /// <summary>
        /// This setting is only stored, and right-clicking this stub shows no menu. The real
        /// control shows its default context menu when this is true.
        /// </summary>
        public bool ShowDefaultContextMenu { get; set; }

        public UltraExplorerBarStyle Style
        {
            get => this.style;
            set { this.style = value; this.PerformLayout(); }
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }

        internal void Attach(UltraExplorerBarGroup group)
        {
            group.Owner = this;
            group.Header.Text = group.Key;
            group.Header.Height = HeaderHeight;
            this.GroupSettings.AppearancesSmall.HeaderAppearance?.ApplyTo(group.Header);
            group.Header.Click += (s, e) =>
            {
                if (this.style == UltraExplorerBarStyle.Listbar)
                {
                    this.SelectedGroup = group;
                    return;
                }

                group.Expanded = !group.Expanded;
                this.PerformLayout();
            };
            this.Controls.Add(group.Header);
            if (group.Container != null && !this.Controls.Contains(group.Container))
            {
                this.Controls.Add(group.Container);
            }
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            if (this.arranging)
            {
                return;
            }

            this.arranging = true;
            try
            {
                List<UltraExplorerBarGroup> shown = this.Groups.Where(group => group.Visible).ToList();
                bool listbar = this.style == UltraExplorerBarStyle.Listbar;
                UltraExplorerBarGroup open = listbar && !shown.Contains(this.selectedGroup) ? shown.FirstOrDefault() : this.selectedGroup;
                int width = this.ClientSize.Width;
                int y = this.AutoScrollPosition.Y;
                foreach (UltraExplorerBarGroup group in this.Groups)
                {
                    bool expanded = group.Visible && (listbar ? group == open : group.Expanded);
                    group.Header.Visible = group.Visible;
                    if (group.Container != null)
                    {
                        group.Container.Visible = expanded;
                    }

                    if (!group.Visible)
                    {
                        continue;
                    }

                    group.Header.SetBounds(0, y, width, HeaderHeight);
                    y += HeaderHeight;
                    if (expanded && group.Container != null)
                    {
                        int height = listbar ? Math.Max(0, this.ClientSize.Height - shown.Count * HeaderHeight) : group.Container.Height;
                        group.Container.SetBounds(0, y, width, height);
                        y += height;
                    }
                }

                this.AutoScrollMinSize = listbar ? Size.Empty : new Size(0, y - this.AutoScrollPosition.Y);
            }
            finally
            {
                this.arranging = false;
            }
        }
    }
}
