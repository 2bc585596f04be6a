// Stand-in for the CefSharp off-screen browser: it reads the page and prints its text to a PDF
// of the paper size asked.
using System;
using System.IO;
using System.Threading.Tasks;

namespace CefSharp.OffScreen
{
    public class ChromiumWebBrowser : IDisposable
    {
        private readonly Task<Page> _load;

        public ChromiumWebBrowser(string address)
        {
            _load = Page.LoadAsync(address);
        }

        public async Task<bool> WaitForInitialLoadAsync()
        {
            await _load.ConfigureAwait(false);
            return true;
        }

        public async Task<bool> PrintToPdfAsync(string path, PdfPrintSettings settings)
        {
            var page = await _load.ConfigureAwait(false);
            var width = settings.Landscape ? settings.PaperHeight : settings.PaperWidth;
            var height = settings.Landscape ? settings.PaperWidth : settings.PaperHeight;
            File.WriteAllBytes(path, PdfText.Create(page.Text, width, height));
            return true;
        }

        public void Dispose()
        {
        }
    }
}
