/*
 * Converts an HTML file on disk into a PDF beside it using an off-screen Chromium browser.
 * ConvertAsync checks the path, then loads the file through a file URI and waits for the first
 * page load. Once loaded, it prints the page as A4 portrait to a .pdf file with the same base
 * name. Both waits go through WithTimeout, which limits each one to sixty seconds. The browser is
 * disposed whether conversion succeeds or throws.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using CefSharp;
using CefSharp.OffScreen;
using Gardavik.EnergyLabelRegistration.Presenters.MainForm;

namespace Gardavik.EnergyLabelRegistration.Views.MainForm
{
    /// <summary>
    /// Renders an HTML report to PDF via off-screen CefSharp.
    /// </summary>
    public sealed class CefSharpHtmlToPdfConverter : IHtmlToPdfConverter
    {
        private static readonly TimeSpan RenderTimeout = TimeSpan.FromSeconds(60);

        public async Task<string> ConvertAsync(string htmlPath)
        {
            if (string.IsNullOrEmpty(htmlPath))
            {
                throw new ArgumentException("Empty html path.", nameof(htmlPath));
            }
            if (!File.Exists(htmlPath))
            {
                throw new FileNotFoundException("HTML report not found.", htmlPath);
            }

            // For example, "C:\reports\label.html" becomes "C:\reports\label.pdf", in the same
            // folder as the source.
            string pdfPath = Path.ChangeExtension(htmlPath, ".pdf");
            string fileUri = new Uri(Path.GetFullPath(htmlPath)).AbsoluteUri;

            using (var browser = new ChromiumWebBrowser(fileUri))
            {
                await WithTimeout(
                    browser.WaitForInitialLoadAsync(), "HTML load").ConfigureAwait(false);

                // Paper size is given in inches: 8.27 by 11.69 is A4.
                var settings = new PdfPrintSettings
                {
                    PaperWidth = 8.27,
                    PaperHeight = 11.69,
                    Landscape = false
                };

                bool ok = await WithTimeout(
                    browser.PrintToPdfAsync(pdfPath, settings),
                    "PDF print").ConfigureAwait(false);
                // A false result becomes an exception, so the caller only receives a path when the
                // print step reported success.
                if (!ok)
                {
                    throw new InvalidOperationException(
                        "PrintToPdfAsync returned false for " + htmlPath);
                }
            }

            return pdfPath;
        }

        private static async Task<T> WithTimeout<T>(Task<T> task, string label)
        {
            // The task is raced against a sixty-second delay. On timeout the render task is not
            // cancelled; it is only abandoned.
            Task completed = await Task.WhenAny(task, Task.Delay(RenderTimeout))
                .ConfigureAwait(false);
            if (!ReferenceEquals(completed, task))
            {
                throw new TimeoutException(string.Format(
                    "CefSharp {0} did not complete within {1:0}s.",
                    label, RenderTimeout.TotalSeconds));
            }
            // At this point the task has already finished, so awaiting it returns its result or
            // rethrows its exception.
            return await task.ConfigureAwait(false);
        }
    }
}
