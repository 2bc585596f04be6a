/*
 * Hosts the EpOnlineUserControl as the whole client area of a top-most window, with an
 * Infragistics form manager drawing the dark caption and border dock areas. The constructor keeps
 * a fixed order: designer setup first, then the hosted control is placed in the panel, then window
 * options are applied, and the presenter is created last, once every control exists. The presenter
 * is given the form itself as its view and can later switch the window icon through SetIcon.
 */
using Gardavik.EnergyLabelRegistration.Config;
using Gardavik.EnergyLabelRegistration.Presenters.MainForm;
using Gardavik.Framework.Presenters;
using Gardavik.Framework.Views;
using Gardavik.EnergyLabelRegistration.Views.MainForm.Properties;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinForm;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Gardavik.EnergyLabelRegistration.Views.MainForm
{
    public class EnergyLabelRegistrationMainForm : FormBase, IEnergyLabelRegistrationMainView
    {
        private EpOnlineUserControl _epOnlineUserControl;

        private IContainer components;
        private UltraPanel pnlEPOnline;
        private UltraFormManager ultraFormManager;
        private UltraFormDockArea _EnergyLabelRegistrationMainForm_UltraFormManager_Dock_Area_Left;
        private UltraFormDockArea _EnergyLabelRegistrationMainForm_UltraFormManager_Dock_Area_Right;
        private UltraFormDockArea _EnergyLabelRegistrationMainForm_UltraFormManager_Dock_Area_Top;
        private UltraFormDockArea _EnergyLabelRegistrationMainForm_UltraFormManager_Dock_Area_Bottom;

        public EnergyLabelRegistrationMainForm()
        {
            // Must run before InitializeEPOnlineUserControl, because pnlEPOnline is only created
            // here and is null until then.
            InitializeComponent();
            InitializeEPOnlineUserControl();
            SetTopMost();
            SetMinimumSizeForm();
            Presenter = new EnergyLabelRegistrationMainPresenter(this);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The hosted control is disposed explicitly, together with the designer's
                // component container, before the base form is torn down.
                _epOnlineUserControl?.Dispose();
                components?.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeEPOnlineUserControl()
        {
            _epOnlineUserControl = new EpOnlineUserControl { Dock = DockStyle.Fill };
            pnlEPOnline.ClientArea.Controls.Add(_epOnlineUserControl);
            pnlEPOnline.Dock = DockStyle.Fill;
        }

        private void SetMinimumSizeForm()
        {
            // Size takes width then height, so the form cannot be shrunk below 1420 wide by 480
            // high.
            MinimumSize = new Size(1420, 480);
        }

        private void SetTopMost()
        {
            TopMost = true;
        }

        public void SetIcon(GardavikProgramType parentProgram)
        {
            // Only EnergyLabelWindows gets the assets_energie icon; every other program type falls
            // back to the epa icon.
            Icon = parentProgram == GardavikProgramType.EnergyLabelWindows ? Resources.assets_energie : Resources.epa;
        }

        private void InitializeComponent()
        {
            components = new Container();
            var resources = new ComponentResourceManager(typeof(EnergyLabelRegistrationMainForm));
            var appearance1 = new Infragistics.Win.Appearance();
            pnlEPOnline = new UltraPanel();
            ultraFormManager = new UltraFormManager(components);
            _EnergyLabelRegistrationMainForm_UltraFormManager_Dock_Area_Top = new UltraFormDockArea();
            _EnergyLabelRegistrationMainForm_UltraFormManager_Dock_Area_Bottom = new UltraFormDockArea();
            _EnergyLabelRegistrationMainForm_UltraFormManager_Dock_Area_Left = new UltraFormDockArea();
            _EnergyLabelRegistrationMainForm_UltraFormManager_Dock_Area_Right = new UltraFormDockArea();
            pnlEPOnline.SuspendLayout();
            ((ISupportInitialize)ultraFormManager).BeginInit();
            SuspendLayout();
            // 
            // pnlEPOnline
            // 
            resources.ApplyResources(pnlEPOnline, "pnlEPOnline");
            pnlEPOnline.Name = "pnlEPOnline";
            // 
            // ultraFormManager
            // 
            ultraFormManager.Form = this;
            appearance1.BackColor = Color.FromArgb(83, 91, 99);
            appearance1.ForeColor = Color.LightGray;
            resources.ApplyResources(appearance1, "appearance1");
            ultraFormManager.FormStyleSettings.CaptionAreaAppearance = appearance1;
            ultraFormManager.FormStyleSettings.Style = UltraFormStyle.Office2013;
            // 
            // _EnergyLabelRegistrationMainForm_UltraFormManager_Dock_Area_Top
            // 
            _EnergyLabelRegistrationMainForm_UltraFormManager_Dock_Area_Top.AccessibleRole = AccessibleRole.Grouping;
            _EnergyLabelRegistrationMainForm_UltraFormManager_Dock_Area_Top.BackColor = Color.FromArgb(83, 91, 99);
            _EnergyLabelRegistrationMainForm_UltraFormManager_Dock_Area_Top.DockedPosition = DockedPosition.Top;
            _EnergyLabelRegistrationMainForm_UltraFormManager_Dock_Area_Top.ForeColor = SystemColors.ControlText;
            _EnergyLabelRegistrationMainForm_UltraFormManager_Dock_Area_Top.FormManager = ultraFormManager;
            resources.ApplyResources(_EnergyLabelRegistrationMainForm_UltraFormManager_Dock_Area_Top, "_EnergyLabelRegistrationMainForm_UltraFormManager_Dock_Area_Top");
            _EnergyLabelRegistrationMainForm_UltraFormManager_Dock_Area_Top.Name = "_EnergyLabelRegistrationMainForm_UltraFormManager_Dock_Area_Top";
            // 
            // _EnergyLabelRegistrationMainForm_UltraFormManager_Dock_Area_Bottom
            // 
            _EnergyLabelRegistrationMainForm_UltraFormManager_Dock_Area_Bottom.AccessibleRole = AccessibleRole.Grouping;
            _EnergyLabelRegistrationMainForm_UltraFormManager_Dock_Area_Bottom.BackColor = Color.FromArgb(83, 91, 99);
            _EnergyLabelRegistrationMainForm_UltraFormManager_Dock_Area_Bottom.DockedPosition = DockedPosition.Bottom;
            _EnergyLabelRegistrationMainForm_UltraFormManager_Dock_Area_Bottom.ForeColor = SystemColors.ControlText;
            _EnergyLabelRegistrationMainForm_UltraFormManager_Dock_Area_Bottom.FormManager = ultraFormManager;
            _EnergyLabelRegistrationMainForm_UltraFormManager_Dock_Area_Bottom.InitialResizeAreaExtent = 1;
            resources.ApplyResources(_EnergyLabelRegistrationMainForm_UltraFormManager_Dock_Area_Bottom, "_EnergyLabelRegistrationMainForm_UltraFormManager_Dock_Area_Bottom");
            _EnergyLabelRegistrationMainForm_UltraFormManager_Dock_Area_Bottom.Name = "_EnergyLabelRegistrationMainForm_UltraFormManager_Dock_Area_Bottom";
            // 
            // _EnergyLabelRegistrationMainForm_UltraFormManager_Dock_Area_Left
            // 
            _EnergyLabelRegistrationMainForm_UltraFormManager_Dock_Area_Left.AccessibleRole = AccessibleRole.Grouping;
            _EnergyLabelRegistrationMainForm_UltraFormManager_Dock_Area_Left.BackColor = Color.FromArgb(83, 91, 99);
            _EnergyLabelRegistrationMainForm_UltraFormManager_Dock_Area_Left.DockedPosition = DockedPosition.Left;
            _EnergyLabelRegistrationMainForm_UltraFormManager_Dock_Area_Left.ForeColor = SystemColors.ControlText;
            _EnergyLabelRegistrationMainForm_UltraFormManager_Dock_Area_Left.FormManager = ultraFormManager;
            _EnergyLabelRegistrationMainForm_UltraFormManager_Dock_Area_Left.InitialResizeAreaExtent = 1;
            resources.ApplyResources(_EnergyLabelRegistrationMainForm_UltraFormManager_Dock_Area_Left, "_EnergyLabelRegistrationMainForm_UltraFormManager_Dock_Area_Left");
            _EnergyLabelRegistrationMainForm_UltraFormManager_Dock_Area_Left.Name = "_EnergyLabelRegistrationMainForm_UltraFormManager_Dock_Area_Left";
            // 
            // _EnergyLabelRegistrationMainForm_UltraFormManager_Dock_Area_Right
            // 
            _EnergyLabelRegistrationMainForm_UltraFormManager_Dock_Area_Right.AccessibleRole = AccessibleRole.Grouping;
            _EnergyLabelRegistrationMainForm_UltraFormManager_Dock_Area_Right.BackColor = Color.FromArgb(83, 91, 99);
            _EnergyLabelRegistrationMainForm_UltraFormManager_Dock_Area_Right.DockedPosition = DockedPosition.Right;
            _EnergyLabelRegistrationMainForm_UltraFormManager_Dock_Area_Right.ForeColor = SystemColors.ControlText;
            _EnergyLabelRegistrationMainForm_UltraFormManager_Dock_Area_Right.FormManager = ultraFormManager;
            _EnergyLabelRegistrationMainForm_UltraFormManager_Dock_Area_Right.InitialResizeAreaExtent = 1;
            resources.ApplyResources(_EnergyLabelRegistrationMainForm_UltraFormManager_Dock_Area_Right, "_EnergyLabelRegistrationMainForm_UltraFormManager_Dock_Area_Right");
            _EnergyLabelRegistrationMainForm_UltraFormManager_Dock_Area_Right.Name = "_EnergyLabelRegistrationMainForm_UltraFormManager_Dock_Area_Right";
            // 
            // EnergyLabelRegistrationMainForm
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(pnlEPOnline);
            Controls.Add(_EnergyLabelRegistrationMainForm_UltraFormManager_Dock_Area_Left);
            Controls.Add(_EnergyLabelRegistrationMainForm_UltraFormManager_Dock_Area_Right);
            Controls.Add(_EnergyLabelRegistrationMainForm_UltraFormManager_Dock_Area_Top);
            Controls.Add(_EnergyLabelRegistrationMainForm_UltraFormManager_Dock_Area_Bottom);
            Name = "EnergyLabelRegistrationMainForm";
            pnlEPOnline.ResumeLayout(false);
            ((ISupportInitialize)ultraFormManager).EndInit();
            ResumeLayout(false);
        }
    }
}
