/*
 * Handles popup and close events for a CefSharp browser. Popups never open inside Chromium. An
 * absolute http or https target is handed to the operating system through Process.Start instead,
 * and any other target is dropped.
 */
using System;
using CefSharp;
using System.Diagnostics;

namespace Gardavik.EnergyLabelRegistration.Views.MainForm
{
    public class LifeSpanHandler : ILifeSpanHandler
    {
        /// <summary>
        /// Returning true cancels the popup, and newBrowser stays null because no browser is
        /// created. Unparseable or relative URLs, and schemes such as file or mailto, are ignored
        /// without notice.
        /// </summary>
        public bool OnBeforePopup(IWebBrowser browserControl, IBrowser browser, IFrame frame, string targetUrl, string targetFrameName, WindowOpenDisposition targetDisposition, bool userGesture, IPopupFeatures popupFeatures, IWindowInfo windowInfo, IBrowserSettings browserSettings, ref bool noJavaScriptAccess, out IWebBrowser newBrowser)
        {

            newBrowser = null;
            Uri uri;
            if (Uri.TryCreate(targetUrl, UriKind.Absolute, out uri) &&
                (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
            {
                Process.Start(targetUrl);
            }
            return true;
        }

        public void OnAfterCreated(IWebBrowser browserControl, IBrowser browser)
        {
        }

        /// <summary>
        /// Returning false lets the browser carry out its default close.
        /// </summary>
        public bool DoClose(IWebBrowser browserControl, IBrowser browser)
        {
            return false;
        }

        public void OnBeforeClose(IWebBrowser browserControl, IBrowser browser)
        {
            // do nothing          
        }
    }
}
