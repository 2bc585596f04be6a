/*
 * Drives the EP-Online panel. InitView loads the monitoring files of the command-line folder into
 * the shared EpOnlineData, offers the actions that fit the run and picks the API host. An Execute
 * click signs in through the view when no token is held. It then walks the files one by one: it
 * posts each unregistered file to the endpoint of the chosen action and, on success, fetches the
 * returned PDFs or uploads the HTML report as a PDF attachment. Every request goes through Send,
 * which joins the selected host with an endpoint path and adds the token.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using log4net;
using log4net.Appender;
using Gardavik.EnergyLabelRegistration.Config;
using Gardavik.EnergyLabelRegistration.Model.General;
using Gardavik.EnergyLabelRegistration.Utils.IO;
using Gardavik.Framework.Common;
using Gardavik.Framework.Presenters;
using Gardavik.Framework.Utils;

namespace Gardavik.EnergyLabelRegistration.Presenters.MainForm
{
    /// <summary>
    /// Reads the folder, signs in at EP-Online and carries out the chosen registration action on
    /// the monitoring files.
    /// </summary>
    public class EpOnlinePresenter : Presenter<IEpOnlineView>
    {
        /// <summary>
        /// The key of the token in the text of the page that the sign-in ends on.
        /// </summary>
        private const string TokenKey = "access_token";

        private static readonly ILog Logger = LogManager.GetLogger(typeof(EpOnlinePresenter));
        /// <summary>
        /// One client serves every request of every instance; the token goes on each request
        /// message in Send rather than on the client, so a sign-out or host switch needs no new
        /// client.
        /// </summary>
        private static readonly HttpClient HttpClient = new HttpClient();

        private readonly IHtmlToPdfConverter _htmlToPdfConverter;
        private MonitoringFileGridPresenter _monitoringFileGridPresenter;
        private string _epOnlineApiHostUrl;
        private bool _disposed;
        private bool _isViewInitialized;

        /// <summary>
        /// Resolved anew on each access, so the token and file collection are whatever the
        /// container's manager holds at that moment, shared with the rest of the program.
        /// </summary>
        private static EpOnlineData EpOnlineData => ServiceLocator.Container.Resolve<IEnergyLabelRegistrationManager>().EpOnlineData;
        private UserSettings UserSettings => ServiceLocator.Container.Resolve<UserSettings>();
        private ApplicationSettings ApplicationSettings => ServiceLocator.Container.Resolve<ApplicationSettings>();

        public EpOnlinePresenter(IEpOnlineView view, IHtmlToPdfConverter htmlToPdfConverter) : base(view)
        {
            _htmlToPdfConverter = htmlToPdfConverter;
        }

        /// <summary>
        /// Must run once before any click; a second call throws, and after Dispose
        /// ValidateNonDisposedState throws ObjectDisposedException.
        /// </summary>
        public override void InitView()
        {
            ValidateNonDisposedState();

            if (_isViewInitialized)
                throw new InvalidOperationException("This object is already initialized.");

            // Replaces the shared collection with the files read from the -directory folder;
            // Execute and RelabelAllowed work only on this collection.
            EpOnlineData.MonitoringFileCollection = IoTools.GetMonitoringFileCollection(UserSettings.Directory, UserSettings.TailoredAdvice);

            // A tailored-advice run offers only its own action; otherwise the five label actions
            // are offered, and the first, RegisterEnergyLabel, is preselected.
            var actions = UserSettings.TailoredAdvice
                ? new List<RegistrationActionType> { RegistrationActionType.RegisterTailoredAdvice }
                : new List<RegistrationActionType>
                {
                    RegistrationActionType.RegisterEnergyLabel,
                    RegistrationActionType.ExpandEnergyLabel,
                    RegistrationActionType.ReplaceEnergyLabel,
                    RegistrationActionType.RelabelEnergyLabel,
                    RegistrationActionType.RetrievePdfFiles
                };
            View.RegistrationActionList = actions;
            View.RegistrationAction = actions.First();

            // A host given with -debug is used as it is; the shadow switch only serves the
            // configured hosts.
            View.ShadowVisible = !UserSettings.Debug;
            View.LogOutVisible = false;
            // Sets the host before the events are hooked, so no request can be sent without one.
            SetEpOnlineApiHostUrl();

            _monitoringFileGridPresenter = new MonitoringFileGridPresenter(View.MonitoringFileGridView);
            _monitoringFileGridPresenter.InitView();

            // Hooked last; Dispose unhooks them only when _isViewInitialized is true, and that is
            // set just below.
            View.ExecuteClicked += ViewOnExecuteClicked;
            View.LogOutClicked += ViewOnLogOutClicked;
            View.ShadowCheckedChanged += ViewOnShadowCheckedChanged;

            _isViewInitialized = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing && _isViewInitialized)
                {
                    View.ExecuteClicked -= ViewOnExecuteClicked;
                    View.LogOutClicked -= ViewOnLogOutClicked;
                    View.ShadowCheckedChanged -= ViewOnShadowCheckedChanged;
                    _monitoringFileGridPresenter.Dispose();
                }

                _disposed = true;
            }

            base.Dispose(disposing);
        }

        private void SetEpOnlineApiHostUrl()
        {
            // Example: without -debug and with the shadow box checked, the host is
            // EpOnlineShadowApiHostUrl; with -debug the configured hosts are ignored and the
            // -debug value is used even when it is null.
            _epOnlineApiHostUrl = UserSettings.Debug
                ? UserSettings.DebugApiHostUrl
                : View.ShadowChecked ? ApplicationSettings.EpOnlineShadowApiHostUrl : ApplicationSettings.EpOnlineApiHostUrl;
            View.SetEpOnlineApiHostUrl(_epOnlineApiHostUrl);
        }

        private void ViewOnShadowCheckedChanged(object sender, EventArgs e)
        {
            // A token of one host is no good at the other.
            SetEpOnlineApiHostUrl();
            // Clearing the token makes the next Execute sign in again, at the new host.
            ViewOnLogOutClicked(sender, e);
        }

        private void ViewOnLogOutClicked(object sender, EventArgs e)
        {
            EpOnlineData.JwtToken = null;
            View.LoginDetails = string.Empty;
            View.LogOutVisible = false;
        }

        /// <summary>
        /// The method is async void because it handles a view event; the finally re-enables Execute
        /// whether sign-in fails, the run completes or an exception escapes.
        /// </summary>
        private async void ViewOnExecuteClicked(object sender, EventArgs e)
        {
            try
            {
                // A held token is reused across clicks; sign-in runs only when none is stored, and
                // a failed sign-in ends the click without sending anything.
                if (string.IsNullOrEmpty(EpOnlineData.JwtToken) && !await SignIn())
                {
                    return;
                }

                await Execute(View.RegistrationAction);
            }
            finally
            {
                View.ExecuteEnabled = true;
            }
        }

        private async Task<bool> SignIn()
        {
            var page = await View.RetrieveToken();
            // A false Key, or text without the token key, leaves the token empty, so the next
            // click tries to sign in again.
            var token = page.Key ? page.Value.GetJSonValueByKey(TokenKey, false) : null;
            if (string.IsNullOrEmpty(token))
            {
                return false;
            }

            EpOnlineData.JwtToken = token;
            View.LoginDetails = _epOnlineApiHostUrl;
            View.LogOutVisible = true;
            return true;
        }

        private async Task Execute(RegistrationActionType action)
        {
            // The relabel rules are checked over the whole collection before any file is sent; one
            // offending file stops the run.
            if (action == RegistrationActionType.RelabelEnergyLabel && !RelabelAllowed())
            {
                return;
            }

            var retrievePdfFiles = action == RegistrationActionType.RetrievePdfFiles;
            // PDF retrieval covers every file; the other actions skip files already registered, so
            // a rerun after a partial failure resends only the rest.
            var monitoringFiles = EpOnlineData.MonitoringFileCollection.Where(x => retrievePdfFiles || !x.Registered).ToList();
            var failed = false;
            var pdfFailed = false;
            View.ResetProgress();
            for (var i = 0; i < monitoringFiles.Count; i++)
            {
                var monitoringFile = monitoringFiles[i];
                if (retrievePdfFiles)
                {
                    pdfFailed |= !await RetrievePdfs(monitoringFile);
                    View.SetStatus(StatusText());
                }
                else
                {
                    var registered = await Register(monitoringFile, action);
                    // The && skips the follow-up call when registration failed; a tailored-advice
                    // run uploads its report instead of fetching PDFs.
                    var pdfRetrieved = registered && (UserSettings.TailoredAdvice ? await UploadAttachment(monitoringFile) : await RetrievePdfs(monitoringFile));
                    monitoringFile.Completed = pdfRetrieved;
                    failed |= !registered;
                    // Registration failures and PDF failures are tracked apart, and a file that
                    // did not register adds nothing to pdfFailed; a file is Completed only when
                    // both steps succeed.
                    pdfFailed |= registered && !pdfRetrieved;
                    View.SetStatus(!registered ? Properties.Resources.ErrorRegistration : pdfRetrieved ? StatusText() : Properties.Resources.RegistrationSuccessfulNoPdfDownloadedFormat);
                }

                // This is an integer percentage after each file: with 3 files it goes 33, 66, 100.
                // An empty list skips the loop, so there is no division by zero.
                View.SetProgress((i + 1) * 100 / monitoringFiles.Count);
                View.RefreshGridList();
            }

            // A registration failure outranks a PDF failure in the closing message; only the
            // former offers the log file.
            if (failed)
            {
                if (View.RegistrationFailedOpenLogFile())
                {
                    OpenLogFile();
                }
            }
            else if (pdfFailed)
            {
                View.RegistrationCompletedSuccessfullyPdfFailed();
            }
            else
            {
                View.RegistrationCompletedSuccessfully();
            }
        }

        /// <summary>
        /// A new label may be asked only for a definitive or provisional certificate whose survey
        /// is at most 10 years old.
        /// </summary>
        private bool RelabelAllowed()
        {
            // Checks every file of the collection, registered or not; the first file that fails a
            // rule shows its warning and stops the check.
            foreach (var monitoringFile in EpOnlineData.MonitoringFileCollection)
            {
                if (monitoringFile.CertificateStatus != MonitoringFile.Definitive && monitoringFile.CertificateStatus != MonitoringFile.Provisional)
                {
                    View.RelabelCertificateStatusProvisionalWarning();
                    return false;
                }

                // A survey dated exactly 10 years before today still passes, and one a day earlier
                // is rejected; a date that does not convert counts as expired.
                var surveyDate = Time.ConvertDate(monitoringFile.SurveyDate);
                if (surveyDate == null || surveyDate.Value < DateTime.Today.AddYears(-10))
                {
                    View.RelabelDateExpiredWarning();
                    return false;
                }
            }

            return true;
        }

        private async Task<bool> Register(MonitoringFile monitoringFile, RegistrationActionType action)
        {
            var xml = File.ReadAllText(Path.Combine(UserSettings.Directory, monitoringFile.File));
            try
            {
                using (var response = await Send(HttpMethod.Post, EndpointPath(action), new StringContent(xml, Encoding.UTF8, "application/xml")))
                {
                    // Status and body are kept on the file even when the call fails;
                    // UploadAttachment later reads the registratienummer from this body.
                    monitoringFile.StatusCode = response.StatusCode;
                    monitoringFile.JsonResponseContent = await response.Content.ReadAsStringAsync();
                    // Only 200 OK counts as registered; any other status, 201 included, is logged
                    // and reported as a failure.
                    monitoringFile.Registered = response.StatusCode == HttpStatusCode.OK;
                    if (!monitoringFile.Registered)
                    {
                        Logger.Error(monitoringFile.File + ": " + string.Format(Properties.Resources.ObjectIdResponseFormat, response.ReasonPhrase, monitoringFile.JsonResponseContent));
                        return false;
                    }
                }
            }
            catch (HttpRequestException exception)
            {
                Logger.Error(monitoringFile.File + ": " + string.Format(Properties.Resources.ObjectIdResponseFormat, exception.GetBaseException().Message, string.Empty));
                return false;
            }

            // Reached only on a 200 response, after the response has been disposed.
            XmlTools.WriteResponseToMonitoringFile(UserSettings.Directory, monitoringFile, UserSettings.TailoredAdvice);
            return true;
        }

        /// <summary>
        /// Saves the PDF of each response of the file that has one and is not saved yet; false when
        /// a PDF is missing.
        /// </summary>
        private async Task<bool> RetrievePdfs(MonitoringFile monitoringFile)
        {
            var retrieved = true;
            // Responses already saved are skipped, so running RetrievePdfFiles again fetches only
            // what is still missing; a file with no responses returns true.
            foreach (var response in monitoringFile.XmlResponses.Where(x => !x.PdfRetrieved))
            {
                if (string.IsNullOrEmpty(response.PdfBestandId))
                {
                    // A missing PDF id marks the result false, but the loop goes on with the other
                    // responses.
                    retrieved = false;
                    continue;
                }

                try
                {
                    using (var pdf = await Send(HttpMethod.Get, string.Format(ApplicationSettings.PdfEndpointPath, response.PdfBestandId), null))
                    {
                        if (pdf.StatusCode != HttpStatusCode.OK)
                        {
                            retrieved = false;
                            continue;
                        }

                        // The PDF is saved in the -directory folder under the response's
                        // PdfBestandsnaam, replacing any file of that name; only then is the
                        // response marked as retrieved.
                        File.WriteAllBytes(Path.Combine(UserSettings.Directory, response.PdfBestandsnaam), await pdf.Content.ReadAsByteArrayAsync());
                        response.PdfRetrieved = true;
                    }
                }
                catch (HttpRequestException exception)
                {
                    Logger.Error(monitoringFile.File + ": " + exception.GetBaseException().Message);
                    retrieved = false;
                }
            }

            return retrieved;
        }

        /// <summary>
        /// Prints the file's HTML report to PDF and sends it as attachment of the registration.
        /// </summary>
        private async Task<bool> UploadAttachment(MonitoringFile monitoringFile)
        {
            try
            {
                // Example: label.xml becomes label.html in the same folder, which the converter
                // turns into a PDF whose path it returns.
                var pdfPath = await _htmlToPdfConverter.ConvertAsync(Path.ChangeExtension(Path.Combine(UserSettings.Directory, monitoringFile.File), ".html"));
                var registratienummer = monitoringFile.JsonResponseContent.GetJSonValueByKey("registratienummer", false);
                var content = new ByteArrayContent(File.ReadAllBytes(pdfPath));
                content.Headers.ContentType = new MediaTypeHeaderValue("application/pdf");
                using (var response = await Send(HttpMethod.Post, string.Format(ApplicationSettings.AttachmentEndpointPath, registratienummer), content))
                {
                    monitoringFile.BijlageStatusCode = response.StatusCode;
                    monitoringFile.BijlageResponseContent = await response.Content.ReadAsStringAsync();
                }

                return monitoringFile.BijlageStatusCode == HttpStatusCode.OK;
            }
            catch (Exception exception)
            {
                // Any exception, from conversion, file reading or the request, is logged and turns
                // into false, so one failed upload does not stop the run.
                Logger.Error(monitoringFile.File + ": " + exception.Message, exception);
                return false;
            }
        }

        private Task<HttpResponseMessage> Send(HttpMethod method, string path, HttpContent content)
        {
            // Host and path are joined as plain strings with no separator added, so one of them
            // must supply the slash.
            var request = new HttpRequestMessage(method, _epOnlineApiHostUrl + path) { Content = content };
            request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", EpOnlineData.JwtToken);
            return HttpClient.SendAsync(request);
        }

        private string EndpointPath(RegistrationActionType action)
        {
            switch (action)
            {
                case RegistrationActionType.ExpandEnergyLabel:
                    return ApplicationSettings.ExpandEnergyLabelEndpointPath;
                case RegistrationActionType.ReplaceEnergyLabel:
                    return ApplicationSettings.ReplaceEnergyLabelEndpointPath;
                case RegistrationActionType.RelabelEnergyLabel:
                    return ApplicationSettings.RelabelEnergyLabelEndpointPath;
                case RegistrationActionType.RegisterTailoredAdvice:
                    return ApplicationSettings.RegisterTailoredAdviceEndpointPath;
                // RegisterEnergyLabel and any other value, RetrievePdfFiles included, fall through
                // to the registration endpoint; Execute never sends RetrievePdfFiles here.
                default:
                    return ApplicationSettings.RegisterEnergyLabelEndpointPath;
            }
        }

        private static string StatusText()
        {
            // Joins the counts that EpOnlineData reports: registered main buildings over files,
            // registered reference buildings over reference buildings, and PDFs.
            return $"{Properties.Resources.RegisteredCertificatesFormat} {EpOnlineData.RegisteredMainBuildingsCount()}/{EpOnlineData.MonitoringFileCount()}   " +
                   $"{Properties.Resources.RegisteredReferencesFormat} {EpOnlineData.RegisteredReferenceBuildingsCount()}/{EpOnlineData.ReferenceBuildingsCount()}   " +
                   $"{Properties.Resources.RegisteredPdfFormat}: {EpOnlineData.PdfCount()}";
        }

        private static void OpenLogFile()
        {
            // Takes the file of the first log4net FileAppender in this assembly's repository; with
            // none configured, nothing opens.
            var logFile = LogManager.GetRepository(typeof(EpOnlinePresenter).Assembly).GetAppenders().OfType<FileAppender>().FirstOrDefault()?.File;
            if (logFile != null)
            {
                Process.Start(logFile);
            }
        }
    }
}
