using CefSharp.WinForms;
using Infragistics.Win;
using Infragistics.Win.UltraWinForm;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using Gardavik.EnergyLabelRegistration.Views.MainForm.Properties;

namespace Gardavik.EnergyLabelRegistration.Views.MainForm
{
    partial class RetrieveTokenView
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Try to dispose the ChromiumWebBrowser object to reduce the number of CefSharp.BrowserSubprocess.exe processes
                // started.
                if (_chromiumWebBrowser != null)
                {
                    _chromiumWebBrowser.AddressChanged -= BrowserAddressChanged;
                    _chromiumWebBrowser.Dispose();
                }

                components?.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private Panel pnlWebBrowser;

        private UltraFormManager ultraFormManager;
        private UltraFormDockArea _RetrieveTokenView_UltraFormManager_Dock_Area_Left;
        private UltraFormDockArea _RetrieveTokenView_UltraFormManager_Dock_Area_Right;
        private UltraFormDockArea _RetrieveTokenView_UltraFormManager_Dock_Area_Top;
        private UltraFormDockArea _RetrieveTokenView_UltraFormManager_Dock_Area_Bottom;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            var appearance = new Infragistics.Win.Appearance();
            var resources = new ComponentResourceManager(typeof(RetrieveTokenView));
            pnlWebBrowser = new Panel();
            ultraFormManager = new UltraFormManager(components);
            _RetrieveTokenView_UltraFormManager_Dock_Area_Top = new UltraFormDockArea();
            _RetrieveTokenView_UltraFormManager_Dock_Area_Bottom = new UltraFormDockArea();
            _RetrieveTokenView_UltraFormManager_Dock_Area_Left = new UltraFormDockArea();
            _RetrieveTokenView_UltraFormManager_Dock_Area_Right = new UltraFormDockArea();
            ((ISupportInitialize)ultraFormManager).BeginInit();
            SuspendLayout();
            // 
            // pnlWebBrowser
            // 
            pnlWebBrowser.BackColor = Color.Transparent;
            pnlWebBrowser.Dock = DockStyle.Fill;
            pnlWebBrowser.Location = new System.Drawing.Point(1, 38);
            pnlWebBrowser.Margin = new Padding(4, 4, 4, 4);
            pnlWebBrowser.Name = "pnlWebBrowser";
            pnlWebBrowser.Size = new System.Drawing.Size(865, 1130);
            pnlWebBrowser.TabIndex = 6;
            // 
            // ultraFormManager
            // 
            ultraFormManager.Form = this;

            appearance.BackColor = Color.FromArgb(83, 91, 99);
            appearance.ForeColor = Color.LightGray;
            appearance.TextHAlignAsString = "Left";
            ultraFormManager.FormStyleSettings.CaptionAreaAppearance = appearance;
            ultraFormManager.FormStyleSettings.Style = UltraFormStyle.Office2013;
            // 
            // _RetrieveTokenView_UltraFormManager_Dock_Area_Top
            // 
            _RetrieveTokenView_UltraFormManager_Dock_Area_Top.AccessibleRole = AccessibleRole.Grouping;
            _RetrieveTokenView_UltraFormManager_Dock_Area_Top.BackColor = Color.FromArgb(83, 91, 99);
            _RetrieveTokenView_UltraFormManager_Dock_Area_Top.DockedPosition = DockedPosition.Top;
            _RetrieveTokenView_UltraFormManager_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            _RetrieveTokenView_UltraFormManager_Dock_Area_Top.FormManager = ultraFormManager;
            _RetrieveTokenView_UltraFormManager_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            _RetrieveTokenView_UltraFormManager_Dock_Area_Top.Margin = new Padding(4, 4, 4, 4);
            _RetrieveTokenView_UltraFormManager_Dock_Area_Top.Name = "_RetrieveTokenView_UltraFormManager_Dock_Area_Top";
            _RetrieveTokenView_UltraFormManager_Dock_Area_Top.Size = new System.Drawing.Size(867, 38);
            // 
            // _RetrieveTokenView_UltraFormManager_Dock_Area_Bottom
            // 
            _RetrieveTokenView_UltraFormManager_Dock_Area_Bottom.AccessibleRole = AccessibleRole.Grouping;
            _RetrieveTokenView_UltraFormManager_Dock_Area_Bottom.BackColor = Color.FromArgb(83, 91, 99);
            _RetrieveTokenView_UltraFormManager_Dock_Area_Bottom.DockedPosition = DockedPosition.Bottom;
            _RetrieveTokenView_UltraFormManager_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            _RetrieveTokenView_UltraFormManager_Dock_Area_Bottom.FormManager = ultraFormManager;
            _RetrieveTokenView_UltraFormManager_Dock_Area_Bottom.InitialResizeAreaExtent = 1;
            _RetrieveTokenView_UltraFormManager_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 1168);
            _RetrieveTokenView_UltraFormManager_Dock_Area_Bottom.Margin = new Padding(4, 4, 4, 4);
            _RetrieveTokenView_UltraFormManager_Dock_Area_Bottom.Name = "_RetrieveTokenView_UltraFormManager_Dock_Area_Bottom";
            _RetrieveTokenView_UltraFormManager_Dock_Area_Bottom.Size = new System.Drawing.Size(867, 1);
            // 
            // _RetrieveTokenView_UltraFormManager_Dock_Area_Left
            // 
            _RetrieveTokenView_UltraFormManager_Dock_Area_Left.AccessibleRole = AccessibleRole.Grouping;
            _RetrieveTokenView_UltraFormManager_Dock_Area_Left.BackColor = Color.FromArgb(83, 91, 99);
            _RetrieveTokenView_UltraFormManager_Dock_Area_Left.DockedPosition = DockedPosition.Left;
            _RetrieveTokenView_UltraFormManager_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            _RetrieveTokenView_UltraFormManager_Dock_Area_Left.FormManager = ultraFormManager;
            _RetrieveTokenView_UltraFormManager_Dock_Area_Left.InitialResizeAreaExtent = 1;
            _RetrieveTokenView_UltraFormManager_Dock_Area_Left.Location = new System.Drawing.Point(0, 38);
            _RetrieveTokenView_UltraFormManager_Dock_Area_Left.Margin = new Padding(4, 4, 4, 4);
            _RetrieveTokenView_UltraFormManager_Dock_Area_Left.Name = "_RetrieveTokenView_UltraFormManager_Dock_Area_Left";
            _RetrieveTokenView_UltraFormManager_Dock_Area_Left.Size = new System.Drawing.Size(1, 1130);
            // 
            // _RetrieveTokenView_UltraFormManager_Dock_Area_Right
            // 
            _RetrieveTokenView_UltraFormManager_Dock_Area_Right.AccessibleRole = AccessibleRole.Grouping;
            _RetrieveTokenView_UltraFormManager_Dock_Area_Right.BackColor = Color.FromArgb(83, 91, 99);
            _RetrieveTokenView_UltraFormManager_Dock_Area_Right.DockedPosition = DockedPosition.Right;
            _RetrieveTokenView_UltraFormManager_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            _RetrieveTokenView_UltraFormManager_Dock_Area_Right.FormManager = ultraFormManager;
            _RetrieveTokenView_UltraFormManager_Dock_Area_Right.InitialResizeAreaExtent = 1;
            _RetrieveTokenView_UltraFormManager_Dock_Area_Right.Location = new System.Drawing.Point(866, 38);
            _RetrieveTokenView_UltraFormManager_Dock_Area_Right.Margin = new Padding(4, 4, 4, 4);
            _RetrieveTokenView_UltraFormManager_Dock_Area_Right.Name = "_RetrieveTokenView_UltraFormManager_Dock_Area_Right";
            _RetrieveTokenView_UltraFormManager_Dock_Area_Right.Size = new System.Drawing.Size(1, 1130);
            // 
            // RetrieveTokenView
            // 
            AutoScaleDimensions = new SizeF(8F, 16F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(867, 1169);
            Controls.Add(pnlWebBrowser);
            Controls.Add(_RetrieveTokenView_UltraFormManager_Dock_Area_Left);
            Controls.Add(_RetrieveTokenView_UltraFormManager_Dock_Area_Right);
            Controls.Add(_RetrieveTokenView_UltraFormManager_Dock_Area_Top);
            Controls.Add(_RetrieveTokenView_UltraFormManager_Dock_Area_Bottom);
            Icon = ((Icon)(resources.GetObject("$this.Icon")));
            Margin = new Padding(4, 4, 4, 4);
            Name = "RetrieveTokenView";
            StartPosition = FormStartPosition.CenterScreen;
            Text = @"Login with eHerkenning";
            FormClosing += RetrieveTokenViewFormClosing;
            ((ISupportInitialize)ultraFormManager).EndInit();
            ResumeLayout(false);
        }

        #endregion
    }
}
