using System;
using System.Windows.Forms;
using CefSharp;
using Infragistics.Win;
using CefSharp.WinForms;
using JetBrains.Annotations;
using Gardavik.EnergyLabelRegistration.Presenters.MainForm;
using Gardavik.Framework.Common;
using Gardavik.Framework.Views;

namespace Gardavik.EnergyLabelRegistration.Views.MainForm
{
    public partial class RetrieveTokenView : FormBase, IRetrieveTokenView
    {
        [NotNull]
        private readonly IEpOnlineView _parentView;
        [NotNull]
        private readonly IStringVisitor _visitor;
        [NotNull]
        private readonly string _epOnlineApiHostUrl;

        public string EpOnlineApiHostUrl => _epOnlineApiHostUrl;

        public RetrieveTokenView([NotNull] IEpOnlineView parentView, [NotNull] IStringVisitor visitor, [NotNull] string epOnlineApiHostUrl)
        {
            InitializeComponent();
            _parentView = parentView;
            _visitor = visitor;
            _epOnlineApiHostUrl = epOnlineApiHostUrl;

            // Skipped in the designer so that opening the form there starts no presenter.
            if (!OperationInfoBase.IsInDesignMode)
            {
                Presenter = new RetrieveTokenPresenter(this);
            }
        }

        /// <summary>
        /// Null until SetBrowserUrl runs, which is why Dispose checks it before unhooking.
        /// </summary>
        private ChromiumWebBrowser _chromiumWebBrowser;

        public void SetBrowserUrl(Uri url)
        {
            _chromiumWebBrowser = new ChromiumWebBrowser(url.AbsoluteUri)
            {
                Dock = DockStyle.Fill,
                LifeSpanHandler = new LifeSpanHandler()
            };

            pnlWebBrowser.Controls.Add(_chromiumWebBrowser);
            pnlWebBrowser.Dock = DockStyle.Fill;
            pnlWebBrowser.Visible = true;

            // Listen for changes in the url address of the webbrowser. After the 'code' in the address has changed
            // (so after 'redirect_uri' -> see oAuth) and the webbrowser is no longer loading, the text of the page can be retrieved.
            // The text will contain the tokens for oAuth.
            _chromiumWebBrowser.AddressChanged += BrowserAddressChanged;
        }

        private void BrowserAddressChanged([NotNull] object sender, [NotNull] AddressChangedEventArgs eventArgs)
        {
            // Only addresses beginning with the service host trigger a read, so pages of the login
            // provider are ignored.
            if (eventArgs.Address.StartsWith(_epOnlineApiHostUrl))
            {
                // The load handler is added once; later addresses on the host add no second one.
                _chromiumWebBrowser.AddressChanged -= BrowserAddressChanged;
                _chromiumWebBrowser.LoadingStateChanged += (s, e) =>
                {
                    if (e.IsLoading == false)
                    {
                        // The page text goes to the injected visitor; this form does not parse the
                        // tokens itself.
                        _chromiumWebBrowser.GetMainFrame().GetText(_visitor);
                    }
                };
            }
        }

        private void RetrieveTokenViewFormClosing(object sender, FormClosingEventArgs e)
        {
            // FormClosing fires for any close of this window, so the parent receives this call
            // whatever the reason.
            _parentView.RetrieveTokenViewExitWithoutLoggedIn();
        }
    }
}
