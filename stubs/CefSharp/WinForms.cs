// Stand-in for the CefSharp Windows Forms browser: it loads its address over HTTP (following
// redirects) once it is shown, shows the page text, then raises AddressChanged with the address
// it ended on and LoadingStateChanged with IsLoading false. No script runs.
using System;
using System.Net.Http;
using System.Windows.Forms;

namespace CefSharp.WinForms
{
    public class ChromiumWebBrowser : TextBox, IWebBrowser
    {
        private Page _page;

        public ChromiumWebBrowser(string address)
        {
            Address = address;
            Multiline = true;
            ReadOnly = true;
        }

        public string Address { get; private set; }

        public ILifeSpanHandler LifeSpanHandler { get; set; }

        public event EventHandler<AddressChangedEventArgs> AddressChanged;

        public event EventHandler<LoadingStateChangedEventArgs> LoadingStateChanged;

        public IFrame GetMainFrame()
        {
            return _page;
        }

        protected override async void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (_page != null)
            {
                return;
            }

            try
            {
                _page = await Page.LoadAsync(Address);
            }
            catch (HttpRequestException exception)
            {
                // As a browser shows an error page: the page text tells why, and no load completes.
                Text = exception.GetBaseException().Message;
                return;
            }

            Address = _page.Address;
            Text = _page.Text;
            AddressChanged?.Invoke(this, new AddressChangedEventArgs(Address));
            LoadingStateChanged?.Invoke(this, new LoadingStateChangedEventArgs(false));
        }
    }
}
