using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Gardavik.Framework.Presenters;

namespace Gardavik.EnergyLabelRegistration.Presenters.MainForm
{
    /// <summary>
    /// The EP-Online panel: the action choice, sign-in, progress and the closing messages.
    /// </summary>
    public interface IEpOnlineView : IView
    {
        IMonitoringFileGridView MonitoringFileGridView { get; }

        IList<RegistrationActionType> RegistrationActionList { set; }

        RegistrationActionType RegistrationAction { get; set; }

        bool ExecuteEnabled { get; set; }

        bool ShadowVisible { get; set; }

        bool ShadowChecked { get; }

        string LoginDetails { get; set; }

        bool LogOutVisible { get; set; }

        event EventHandler ShadowCheckedChanged;

        event EventHandler ExecuteClicked;

        event EventHandler LogOutClicked;

        void SetEpOnlineApiHostUrl(string url);

        /// <summary>
        /// Key true with the text of the page that the sign-in ends on; false when there is none.
        /// </summary>
        Task<KeyValuePair<bool, string>> RetrieveToken();

        void RefreshGridList();

        void RelabelCertificateStatusProvisionalWarning();

        void RelabelDateExpiredWarning();

        void RegistrationCompletedSuccessfully();

        void RegistrationCompletedSuccessfullyPdfFailed();

        bool RegistrationFailedOpenLogFile();

        void SetProgress(int percentage);

        void ResetProgress();

        void SetStatus(string status);

        void RetrieveTokenViewExitWithoutLoggedIn();
    }
}
