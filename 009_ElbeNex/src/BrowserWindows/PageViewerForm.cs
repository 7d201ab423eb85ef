/*
 * Hosts a web browser and a result panel that both fill the same client area, and shows one or the
 * other. NavigateTo hides the panel so the browser underneath shows a page, while ShowHand reveals
 * the panel and hands it the text to display. The panel is added to Controls first, so it sits
 * above the browser whenever it is visible.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace BrowserWindows
{
    class PageViewerForm : Form
    {
        private IContainer components;
        internal TSCustomControls.EnhancedWebBrowser Browser;
        private ResultViews.ResultPanel resultPanel;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            // The constructor leaves components null and InitializeComponent never assigns it, so
            // this guard skips its disposal; only the base form is disposed.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PageViewerForm));
            this.Browser = new TSCustomControls.EnhancedWebBrowser();
            this.resultPanel = new ResultViews.ResultPanel();
            this.SuspendLayout();
            // 
            // webBrowser1
            // 
            this.Browser.AllowWebBrowserDrop = false;
            this.Browser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Browser.IsWebBrowserContextMenuEnabled = false;
            this.Browser.Location = new System.Drawing.Point(0, 0);
            this.Browser.MinimumSize = new System.Drawing.Size(20, 20);
            this.Browser.Name = "webBrowser1";
            this.Browser.ProxyServer = null;
            this.Browser.ScriptErrorsSuppressed = true;
            this.Browser.Size = new System.Drawing.Size(884, 664);
            this.Browser.TabIndex = 6;
            this.Browser.WebBrowserShortcutsEnabled = false;
            // 
            // handDetailWindow1
            // 
            this.resultPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.resultPanel.Location = new System.Drawing.Point(0, 0);
            this.resultPanel.Name = "handDetailWindow1";
            this.resultPanel.Size = new System.Drawing.Size(884, 664);
            this.resultPanel.TabIndex = 7;
            this.resultPanel.Visible = false;
            // 
            // PageViewerForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(884, 664);
            this.Controls.Add(this.resultPanel);
            this.Controls.Add(this.Browser);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "PageViewerForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "HandDetailForm";
            this.Load += new System.EventHandler(this.PageViewerForm_Load);
            this.ResumeLayout(false);

        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal PageViewerForm()
        {
            components = null;
            // Builds both controls and wires the Load handler; the result panel starts hidden, so
            // the browser is what shows first.
            InitializeComponent();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void NavigateTo(string url)
        {
            // The panel is hidden before navigating because, while visible, it covers the browser
            // in the shared fill area.
            resultPanel.Hide();
            Browser.Navigate(url);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void PageViewerForm_Load(object sender, EventArgs e)
        {
            
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void ShowHand(string text, string detail, bool flag)
        {
            // The panel is made visible before it is filled, so the hand replaces the browser view
            // straight away.
            resultPanel.Show();
            resultPanel.ShowHand(text, detail, flag);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void PageViewerForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Clears the hand held by the result panel.
            resultPanel.ClearHand();
        }
    }
}
