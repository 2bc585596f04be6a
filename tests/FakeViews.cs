/*
 * A fake of the presenter's views that records what the presenter asks of them and lets a test run
 * one action from start to end. Execute raises ExecuteClicked and then waits on a
 * TaskCompletionSource. The private End method completes it when the presenter calls one of the
 * closing methods: a warning, a success or failure message, or RetrieveToken with no host URL.
 * Calls collects both those closing call names and every status text. Progress, HiddenColumns and
 * DataSource keep the last values the presenter set. RetrieveToken fetches HostUrl + "/token" over
 * real HTTP, so it needs a server listening there.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Gardavik.EnergyLabelRegistration.Presenters.MainForm;

namespace Gardavik.Tests
{
    /// <summary>
    /// Records what the presenters ask of the views; RetrieveToken reads the token page as the
    /// browser would.
    /// </summary>
    internal sealed class FakeEpOnlineView : IEpOnlineView, IMonitoringFileGridView
    {
        /// <summary>
        /// Execute replaces this source on every run. End completes it with TrySetResult, so a
        /// second closing call in the same run is still added to Calls but does not change the
        /// result.
        /// </summary>
        private TaskCompletionSource<string> _run = new TaskCompletionSource<string>();

        public string HostUrl { get; private set; }
        public List<string> Calls { get; } = new List<string>();
        public List<int> Progress { get; } = new List<int>();
        public IList<string> HiddenColumns { get; private set; } = new List<string>();
        public object DataSource { get; private set; }

        public IMonitoringFileGridView MonitoringFileGridView => this;
        public IList<RegistrationActionType> RegistrationActions { get; private set; }
        public IList<RegistrationActionType> RegistrationActionList { set => RegistrationActions = value; }
        public RegistrationActionType RegistrationAction { get; set; }
        public bool ExecuteEnabled { get; set; }
        public bool ShadowVisible { get; set; }
        public bool ShadowChecked { get; set; } = true;
        public string LoginDetails { get; set; }
        public bool LogOutVisible { get; set; }
        public int MaxBandDepth { get; set; } = 1;

        public event EventHandler ShadowCheckedChanged;
        public event EventHandler ExecuteClicked;
        public event EventHandler LogOutClicked;

        /// <summary>
        /// Presses Execute and waits for the run to end; gives the closing call.
        /// </summary>
        public async Task<string> Execute(RegistrationActionType action)
        {
            _run = new TaskCompletionSource<string>();
            RegistrationAction = action;
            ExecuteEnabled = false;
            ExecuteClicked?.Invoke(this, EventArgs.Empty);
            // The run may take up to 30 seconds. After that, a TimeoutException fails the test
            // instead of letting it hang.
            if (await Task.WhenAny(_run.Task, Task.Delay(30000)) != _run.Task)
            {
                throw new TimeoutException("The run did not end.");
            }

            // After the closing call, the code that follows it gets 50 ms before the caller reads
            // the view's state.
            await Task.Delay(50);
            return _run.Task.Result;
        }

        public void ClickLogOut() => LogOutClicked?.Invoke(this, EventArgs.Empty);

        public void ClickShadow()
        {
            ShadowChecked = !ShadowChecked;
            ShadowCheckedChanged?.Invoke(this, EventArgs.Empty);
        }

        public void SetEpOnlineApiHostUrl(string url) => HostUrl = url;

        public async Task<KeyValuePair<bool, string>> RetrieveToken()
        {
            // With no host URL the run counts as ended with the name RetrieveToken, and the
            // presenter gets false and an empty token.
            if (string.IsNullOrWhiteSpace(HostUrl))
            {
                End(nameof(RetrieveToken));
                return new KeyValuePair<bool, string>(false, string.Empty);
            }

            using (var client = new HttpClient())
            {
                var page = await client.GetStringAsync(HostUrl + "/token");
                // Every tag is stripped and then entities are decoded. For example,
                // "<pre>a&amp;b</pre>" gives the token "a&b".
                return new KeyValuePair<bool, string>(true, WebUtility.HtmlDecode(Regex.Replace(page, "<[^>]*>", string.Empty)));
            }
        }

        /// <summary>
        /// This call is only recorded; it does not end the run.
        /// </summary>
        public void RefreshGridList() => Calls.Add(nameof(RefreshGridList));
        public void RelabelCertificateStatusProvisionalWarning() => End(nameof(RelabelCertificateStatusProvisionalWarning));
        public void RelabelDateExpiredWarning() => End(nameof(RelabelDateExpiredWarning));
        public void RegistrationCompletedSuccessfully() => End(nameof(RegistrationCompletedSuccessfully));
        public void RegistrationCompletedSuccessfullyPdfFailed() => End(nameof(RegistrationCompletedSuccessfullyPdfFailed));

        /// <summary>
        /// The presenter always gets the answer false here.
        /// </summary>
        public bool RegistrationFailedOpenLogFile()
        {
            End(nameof(RegistrationFailedOpenLogFile));
            return false;
        }

        public void SetProgress(int percentage) => Progress.Add(percentage);
        public void ResetProgress() => Progress.Clear();
        /// <summary>
        /// Status texts go into Calls together with the call names, which is where the tests look
        /// for them.
        /// </summary>
        public void SetStatus(string status) => Calls.Add(status);
        /// <summary>
        /// This call only enables Execute again; it does not complete the run, so an Execute
        /// waiting on it would time out.
        /// </summary>
        public void RetrieveTokenViewExitWithoutLoggedIn() => ExecuteEnabled = true;
        public void SetDataSource(object dataSource) => DataSource = dataSource;
        public void SetColumnsInvisible(IList<string> columnKeys) => HiddenColumns = columnKeys;

        private void End(string call)
        {
            Calls.Add(call);
            _run.TrySetResult(call);
        }
    }
}
