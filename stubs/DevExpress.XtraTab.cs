// Stand-in for the commercial DevExpress XtraTab control, which no registry serves: a Windows Forms
// TabControl with the members this screen calls. A page selected while the control initialises
// raises SelectedPageChanged at EndInit, once its handler is attached.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraTab
{
    public delegate void TabPageChangedEventHandler(object sender, TabPageChangedEventArgs e);

    public class TabPageChangedEventArgs : EventArgs
    {
        public TabPageChangedEventArgs(XtraTabPage page)
        {
            Page = page;
        }

        public XtraTabPage Page { get; private set; }
    }

    public class XtraTabControl : TabControl, ISupportInitialize
    {
        private XtraTabPage selectedPage;
        private bool initialising;
        private bool changedWhileInitialising;

        public event TabPageChangedEventHandler SelectedPageChanged;

        public XtraTabPage SelectedTabPage
        {
            get { return selectedPage; }
            set
            {
                if (selectedPage == value) return;
                selectedPage = value;
                if (value != null && TabPages.Contains(value)) SelectedTab = value;
                if (initialising) changedWhileInitialising = true;
                else if (SelectedPageChanged != null) SelectedPageChanged(this, new TabPageChangedEventArgs(value));
            }
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            SelectedTabPage = SelectedTab as XtraTabPage;
        }

        void ISupportInitialize.BeginInit()
        {
            initialising = true;
        }

        void ISupportInitialize.EndInit()
        {
            initialising = false;
            if (!changedWhileInitialising) return;
            changedWhileInitialising = false;
            if (selectedPage != null && TabPages.Contains(selectedPage)) SelectedTab = selectedPage;
            if (SelectedPageChanged != null) SelectedPageChanged(this, new TabPageChangedEventArgs(selectedPage));
        }
    }

    public class XtraTabPage : TabPage
    {
        private XtraTabControl owner;
        private bool pageVisible = true;

        public XtraTabPage()
        {
            Appearance = new PageAppearance();
        }

        public PageAppearance Appearance { get; private set; }

        public override Color BackColor
        {
            get { return Appearance != null && Appearance.PageClient.Options.UseBackColor ? Appearance.PageClient.BackColor : base.BackColor; }
            set { base.BackColor = value; }
        }

        /// <summary>
        /// False takes the page's tab away, true brings it back.
        /// </summary>
        public bool PageVisible
        {
            get { return pageVisible; }
            // In this stub, hiding a page removes it from the control's TabPages and showing it
            // appends it at the end, so its index can change. In DevExpress a hidden page stays in
            // TabPages.
            set
            {
                if (pageVisible == value) return;
                pageVisible = value;
                if (!value)
                {
                    owner = Parent as XtraTabControl;
                    if (owner == null) return;
                    // Mono's TabControl keeps a stale selection when its last page goes.
                    if (owner.TabCount == 1) owner.SelectedIndex = -1;
                    owner.TabPages.Remove(this);
                }
                else if (owner != null) owner.TabPages.Add(this);
            }
        }
    }

    public class PageAppearance
    {
        public AppearanceObject PageClient { get; } = new AppearanceObject();
    }

    public class AppearanceObject
    {
        public Color BackColor { get; set; }
        public AppearanceOptions Options { get; } = new AppearanceOptions();
    }

    public class AppearanceOptions
    {
        public bool UseBackColor { get; set; }
    }
}
