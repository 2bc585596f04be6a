/*
 * A passive WinForms view: button and checkbox handlers only re-raise the control's own events for
 * the presenter, and the presenter drives the screen back through properties, message boxes and
 * two status-bar panels looked up by key. Outside design mode the constructor builds the
 * monitoring grid and then an EpOnlinePresenter with a CefSharp PDF converter. RetrieveToken opens
 * a separate token window and awaits a TaskStringVisitor for its result. It needs
 * SetEpOnlineApiHostUrl to have been called first; otherwise it warns and returns false. Execute
 * disables itself on click, and it stays disabled until the presenter or
 * RetrieveTokenViewExitWithoutLoggedIn sets ExecuteEnabled again.
 */
using Gardavik.EnergyLabelRegistration.Presenters.MainForm;
using Gardavik.Framework.Common;
using Gardavik.Framework.Presenters;
using Gardavik.Framework.Views;
using Gardavik.EnergyLabelRegistration.Views.MainForm.Properties;
using CefSharp;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Gardavik.EnergyLabelRegistration.Views.MainForm
{
    public partial class EpOnlineUserControl : BindingUserControl, IEpOnlineView
    {
        private string _epOnlineApiHostUrl;
        private MonitoringFileGridUserControl _monitoringFileGridUserControl;

        /// <summary>
        /// Controls that this class creates in code and owns; Dispose releases them in reverse
        /// order of creation.
        /// </summary>
        private readonly List<IDisposable> _disposableControls = new List<IDisposable>();

        /// <summary>
        /// Keys shared with the designer, which assigns them to the two status-bar panels;
        /// SetProgress and SetStatus look the panels up by these same strings.
        /// </summary>
        private const string ProgressKey = "Progress";
        private const string StatusKey = "Status";

        public EpOnlineUserControl()
        {
            InitializeComponent();
            // In design mode the grid and presenter are skipped, so the designer can render the
            // control without running presenter logic.
            if (!OperationInfoBase.IsInDesignMode)
            {
                CreateMonitoringFileGridUserControl();

                Presenter = new EpOnlinePresenter(this, new CefSharpHtmlToPdfConverter());
            }
        }
        
        public IMonitoringFileGridView MonitoringFileGridView => _monitoringFileGridUserControl;
         
        public IList<RegistrationActionType> RegistrationActionList
        {
            set
            {
                // Builds pairs for every value of the enum, then drops any key not in the given
                // list, so the combo offers only the allowed actions. A null list throws when
                // RemoveAll calls Contains.
                var list = GetKeyValueListOfEnum<RegistrationActionType>();
                list.RemoveAll(x => !value.Contains(x.Key));

                cmbRegistrationAction.DataSource = list;
                cmbRegistrationAction.DisplayMember = nameof(KeyValuePair<RegistrationActionType, string>.Value);
                cmbRegistrationAction.ValueMember = nameof(KeyValuePair<RegistrationActionType, string>.Key);
            }
        }

        public RegistrationActionType RegistrationAction
        {
            // Reads the selected item's DataValue and casts it back to the enum, so it relies on
            // an item being selected.
            get => (RegistrationActionType)cmbRegistrationAction.SelectedItem.DataValue;
            set => cmbRegistrationAction.Value = value;
        }

        public bool ExecuteEnabled
        {
            get => btnExecute.Enabled;
            set => btnExecute.Enabled = value;
        }

        public bool ShadowVisible
        {
            get => chkShadow.Visible;
            set => chkShadow.Visible = value;
        }

        public bool ShadowChecked => chkShadow.Checked;
        
        public string LoginDetails
        {
            get => lblLoginDetails.Text;
            set => lblLoginDetails.Text = value;
        }

        public bool LogOutVisible
        {
            get => btnLogOut.Visible;
            set => btnLogOut.Visible = value;
        }

        public event EventHandler ShadowCheckedChanged;

        public event EventHandler ExecuteClicked;

        public event EventHandler LogOutClicked;

        public void SetEpOnlineApiHostUrl(string url)
        {
            _epOnlineApiHostUrl = url;
        }

        /// <summary>
        /// Returns (true, token) only for a non-empty result; a missing URL or an empty or null
        /// result gives (false, "").
        /// </summary>
        public async Task<KeyValuePair<bool, string>> RetrieveToken()
        {
            if (!IsApiHostUrlSet())
            {
                return new KeyValuePair<bool, string>(false, string.Empty);
            }

            var visitor = new TaskStringVisitor();

            // The token window is shown non-modally with this control as owner; the using block
            // disposes it once the awaited result arrives.
            using (var retrieveTokenForm = new RetrieveTokenView(this, visitor, _epOnlineApiHostUrl))
            {
                retrieveTokenForm.Show(this);

                var result = await visitor.Task;

                if (!string.IsNullOrEmpty(result))
                {
                    return new KeyValuePair<bool, string>(true, result);
                }
            }
            
            return new KeyValuePair<bool, string>(false, string.Empty);
        }

        public void RefreshGridList()
        {
            _monitoringFileGridUserControl.RefreshGridList();
        }

        public void RelabelCertificateStatusProvisionalWarning()
        {
            MessageBox.Show(ParentForm, Resources.RelabelCertificateStatusWarning, Resources.Warning, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        public void RelabelDateExpiredWarning()
        {
            MessageBox.Show(ParentForm, Resources.RelabelDateExpiredWarning, Resources.Warning, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        public void RegistrationCompletedSuccessfully()
        {
            MessageBox.Show(ParentForm, Resources.RegistrationCompletedSuccessfully, Resources.Notice, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        public void RegistrationCompletedSuccessfullyPdfFailed()
        {
            MessageBox.Show(ParentForm, Resources.RegistrationCompletedSuccessfullyPdfFailed, Resources.Notice, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        public bool RegistrationFailedOpenLogFile()
        {
            return MessageBox.Show(ParentForm, string.Format(Resources.RegistrationFailedOpenLogFileQuestion, Environment.NewLine), Resources.Warning, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
        }

        public void SetProgress(int percentage)
        {
            // The label is shown for 0 to 100 and hidden otherwise. Only 1 to 100 moves the bar:
            // SetProgress(0) shows the label but keeps the old value, SetProgress(50) sets 50 and
            // repaints, and SetProgress(150) hides the label and changes nothing else.
            tlbStatus.Panels[ProgressKey].ProgressBarInfo.ShowLabel = percentage >= 0 && percentage <= 100;

            if (percentage > 0 && percentage <= 100)
            {
                tlbStatus.Panels[ProgressKey].ProgressBarInfo.ShowLabel = true;
                tlbStatus.Panels[ProgressKey].ProgressBarInfo.Value = percentage;
                // Forces an immediate repaint so the new percentage is drawn without waiting for a
                // later paint pass.
                tlbStatus.Refresh();
            }
        }

        public void ResetProgress()
        {
            tlbStatus.Panels[ProgressKey].ProgressBarInfo.Reset();
        }

        public void SetStatus(string status)
        {
            tlbStatus.Panels[StatusKey].Text = status;
        }

        /// <summary>
        /// Undoes the disable that BtnExecuteClick applies, when the token window closes without a
        /// login.
        /// </summary>
        public void RetrieveTokenViewExitWithoutLoggedIn()
        {
            ExecuteEnabled = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Null entries are skipped; Reverse disposes the most recently created control
                // first.
                foreach (var disposableControl in _disposableControls.Where(disposableControl => disposableControl != null).Reverse())
                {
                    disposableControl.Dispose();
                }

                components?.Dispose();
            }

            base.Dispose(disposing);
        }

        private void CreateMonitoringFileGridUserControl()
        {
            _monitoringFileGridUserControl = new MonitoringFileGridUserControl();
            _disposableControls.Add(_monitoringFileGridUserControl);
            pnlMonitoringFile.ClientArea.Controls.Add(_monitoringFileGridUserControl);
            _monitoringFileGridUserControl.Dock = DockStyle.Fill;
        }

        private void ChkShadowCheckedChanged(object sender, EventArgs e)
        {
            ShadowCheckedChanged?.Invoke(this, e);
        }

        private void BtnExecuteClick(object sender, EventArgs e)
        {
            // Disabled before the event is raised, so further clicks are ignored while the
            // presenter works; something must set ExecuteEnabled back afterwards.
            ExecuteEnabled = false;

            ExecuteClicked?.Invoke(this, e);
        }

        private void BtnLogOutClick(object sender, EventArgs e)
        {
            LogOutClicked?.Invoke(this, e);
        }

        private bool IsApiHostUrlSet()
        {
            // A null, empty or whitespace-only URL counts as unset and triggers a warning owned by
            // the parent form.
            if (string.IsNullOrWhiteSpace(_epOnlineApiHostUrl))
            {
                MessageBox.Show(ParentForm, Resources.ApiHostUrlRequired, Resources.Warning, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }

            return true;
        }
    }
}
