// Stand-in for CefSharp, which is not served here: the interfaces and event arguments that the
// views use, a string visitor and the page loading that both browsers share.
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace CefSharp
{
    public interface IStringVisitor
    {
        void Visit(string str);
    }

    /// <summary>
    /// Completes its Task with the string it visits.
    /// </summary>
    public class TaskStringVisitor : IStringVisitor
    {
        private readonly TaskCompletionSource<string> _taskCompletionSource = new TaskCompletionSource<string>();

        public Task<string> Task => _taskCompletionSource.Task;

        public void Visit(string str)
        {
            _taskCompletionSource.TrySetResult(str);
        }
    }

    /// <summary>
    /// IWebBrowser declares no members here, whereas CefSharp's carries loading, navigation and
    /// script calls; the four interfaces that follow are empty too, where CefSharp's have members.
    /// </summary>
    public interface IWebBrowser
    {
    }

    public interface IBrowser
    {
    }

    public interface IPopupFeatures
    {
    }

    public interface IWindowInfo
    {
    }

    public interface IBrowserSettings
    {
    }

    public interface IFrame
    {
        void GetText(IStringVisitor visitor);
    }

    /// <summary>
    /// Only five dispositions are declared, so the numbers differ from CefSharp's, where CurrentTab
    /// and SingletonTab come before NewForegroundTab.
    /// </summary>
    public enum WindowOpenDisposition
    {
        Unknown,
        NewForegroundTab,
        NewBackgroundTab,
        NewPopup,
        NewWindow
    }

    public interface ILifeSpanHandler
    {
        bool OnBeforePopup(IWebBrowser browserControl, IBrowser browser, IFrame frame, string targetUrl, string targetFrameName, WindowOpenDisposition targetDisposition, bool userGesture, IPopupFeatures popupFeatures, IWindowInfo windowInfo, IBrowserSettings browserSettings, ref bool noJavaScriptAccess, out IWebBrowser newBrowser);

        void OnAfterCreated(IWebBrowser browserControl, IBrowser browser);

        bool DoClose(IWebBrowser browserControl, IBrowser browser);

        void OnBeforeClose(IWebBrowser browserControl, IBrowser browser);
    }

    public class AddressChangedEventArgs : EventArgs
    {
        public AddressChangedEventArgs(string address)
        {
            Address = address;
        }

        public string Address { get; }
    }

    public class LoadingStateChangedEventArgs : EventArgs
    {
        public LoadingStateChangedEventArgs(bool isLoading)
        {
            IsLoading = isLoading;
        }

        public bool IsLoading { get; }
    }

    /// <summary>
    /// Paper size in inches.
    /// </summary>
    public class PdfPrintSettings
    {
        public double PaperWidth { get; set; }
        public double PaperHeight { get; set; }
        public bool Landscape { get; set; }
    }

    /// <summary>
    /// A loaded page: the address it ended on after redirects and its text without markup.
    /// </summary>
    internal class Page : IFrame
    {
        public string Address { get; private set; }
        public string Text { get; private set; }

        public static async Task<Page> LoadAsync(string address)
        {
            var uri = new Uri(address);
            if (uri.IsFile)
            {
                return new Page { Address = address, Text = ToText(File.ReadAllText(uri.LocalPath)) };
            }

            using (var client = new HttpClient())
            using (var response = await client.GetAsync(uri).ConfigureAwait(false))
            {
                var html = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                return new Page { Address = response.RequestMessage.RequestUri.AbsoluteUri, Text = ToText(html) };
            }
        }

        private static string ToText(string html)
        {
            var body = Regex.Replace(html, @"<(script|style|head)\b.*?</\1>", string.Empty, RegexOptions.Singleline | RegexOptions.IgnoreCase);
            body = Regex.Replace(body, @"<(br|/p|/div|/h\d|/li|/tr)\b[^>]*>", "\n", RegexOptions.IgnoreCase);
            body = Regex.Replace(body, "<[^>]*>", string.Empty);
            return WebUtility.HtmlDecode(Regex.Replace(body, @"[ \t]*\n\s*", "\n")).Trim();
        }

        public void GetText(IStringVisitor visitor)
        {
            // The visitor is called at once with text cut from the HTML by regular expressions,
            // whereas CefSharp gets the frame's text from the renderer and calls the visitor
            // later.
            visitor.Visit(Text);
        }
    }
}
