using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinStatusBar;
using System.ComponentModel;
using System.Windows.Forms;

namespace Gardavik.EnergyLabelRegistration.Views.MainForm
{
    public partial class EpOnlineUserControl
    {
        private IContainer components;
        private TableLayoutPanel tblEPOnline;
        private TableLayoutPanel tblEnergyLabelButtons;
        private UltraPanel pnlMonitoringFile;
        private UltraCheckEditor chkShadow;
        private UltraStatusBar tlbStatus;
        private UltraButton btnExecute;
        private UltraComboEditor cmbRegistrationAction;
        private UltraLabel lblLoginDetails;
        private UltraButton btnLogOut;

        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(EpOnlineUserControl));
            var statusPanel = new UltraStatusPanel();
            var progressPanel = new UltraStatusPanel();
            pnlMonitoringFile = new UltraPanel();
            tblEPOnline = new TableLayoutPanel();
            tblEnergyLabelButtons = new TableLayoutPanel();
            cmbRegistrationAction = new UltraComboEditor();
            btnExecute = new UltraButton();
            chkShadow = new UltraCheckEditor();
            btnLogOut = new UltraButton();
            lblLoginDetails = new UltraLabel();
            tlbStatus = new UltraStatusBar();
            pnlMonitoringFile.SuspendLayout();
            tblEPOnline.SuspendLayout();
            tblEnergyLabelButtons.SuspendLayout();
            ((ISupportInitialize)cmbRegistrationAction).BeginInit();
            ((ISupportInitialize)chkShadow).BeginInit();
            ((ISupportInitialize)tlbStatus).BeginInit();
            SuspendLayout();
            // 
            // pnlMonitoringFile
            // 
            resources.ApplyResources(pnlMonitoringFile, "pnlMonitoringFile");
            pnlMonitoringFile.Name = "pnlMonitoringFile";
            // 
            // tblEPOnline
            // 
            resources.ApplyResources(tblEPOnline, "tblEPOnline");
            tblEPOnline.Controls.Add(tblEnergyLabelButtons, 0, 0);
            tblEPOnline.Controls.Add(pnlMonitoringFile, 0, 1);
            tblEPOnline.Name = "tblEPOnline";
            // 
            // tblEnergyLabelButtons
            // 
            resources.ApplyResources(tblEnergyLabelButtons, "tblEnergyLabelButtons");
            tblEnergyLabelButtons.Controls.Add(cmbRegistrationAction, 0, 0);
            tblEnergyLabelButtons.Controls.Add(btnExecute, 1, 0);
            tblEnergyLabelButtons.Controls.Add(chkShadow, 2, 0);
            tblEnergyLabelButtons.Controls.Add(btnLogOut, 3, 0);
            tblEnergyLabelButtons.Controls.Add(lblLoginDetails, 4, 0);
            tblEnergyLabelButtons.Name = "tblEnergyLabelButtons";
            // 
            // cmbRegistrationAction
            // 
            cmbRegistrationAction.DropDownListWidth = -1;
            cmbRegistrationAction.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            resources.ApplyResources(cmbRegistrationAction, "cmbRegistrationAction");
            cmbRegistrationAction.Name = "cmbRegistrationAction";
            // 
            // btnExecute
            // 
            resources.ApplyResources(btnExecute, "btnExecute");
            btnExecute.Name = "btnExecute";
            btnExecute.Click += BtnExecuteClick;
            // 
            // chkShadow
            // 
            chkShadow.Checked = true;
            chkShadow.CheckState = CheckState.Checked;
            resources.ApplyResources(chkShadow, "chkShadow");
            chkShadow.Name = "chkShadow";
            chkShadow.CheckedChanged += ChkShadowCheckedChanged;
            // 
            // btnLogOut
            // 
            resources.ApplyResources(btnLogOut, "btnLogOut");
            btnLogOut.Name = "btnLogOut";
            btnLogOut.Click += BtnLogOutClick;
            // 
            // lblLoginDetails
            // 
            resources.ApplyResources(lblLoginDetails, "lblLoginDetails");
            lblLoginDetails.Name = "lblLoginDetails";
            // 
            // tlbStatus
            // 
            resources.ApplyResources(tlbStatus, "tlbStatus");
            tlbStatus.Name = "tlbStatus";
            statusPanel.Key = StatusKey;
            statusPanel.SizingMode = PanelSizingMode.Spring;
            progressPanel.Key = ProgressKey;
            progressPanel.ProgressBarInfo.ShowLabel = false;
            progressPanel.Style = PanelStyle.Progress;
            progressPanel.Width = 250;
            tlbStatus.Panels.AddRange(new[] { statusPanel, progressPanel });
            // 
            // EpOnlineUserControl
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(tblEPOnline);
            Controls.Add(tlbStatus);
            Name = "EpOnlineUserControl";
            pnlMonitoringFile.ResumeLayout(false);
            tblEPOnline.ResumeLayout(false);
            tblEPOnline.PerformLayout();
            tblEnergyLabelButtons.ResumeLayout(false);
            tblEnergyLabelButtons.PerformLayout();
            ((ISupportInitialize)cmbRegistrationAction).EndInit();
            ((ISupportInitialize)chkShadow).EndInit();
            ((ISupportInitialize)tlbStatus).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
