// Stand-in for Infragistics.Win.UltraWinStatusBar: a Windows Forms status strip whose panels are
// a status label or a progress bar.
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinStatusBar
{
    public enum PanelSizingMode { Default, Spring }
    public enum PanelStyle { Default, Progress }

    public class UltraStatusBar : StatusStrip, ISupportInitialize
    {
        public UltraStatusBar()
        {
            Panels = new StatusPanelsCollection(this);
        }

        public StatusPanelsCollection Panels { get; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class StatusPanelsCollection
    {
        private readonly UltraStatusBar _statusBar;
        private readonly List<UltraStatusPanel> _panels = new List<UltraStatusPanel>();

        internal StatusPanelsCollection(UltraStatusBar statusBar)
        {
            _statusBar = statusBar;
        }

        public UltraStatusPanel this[string key] => _panels.First(panel => panel.Key == key);

        public void AddRange(UltraStatusPanel[] panels)
        {
            foreach (var panel in panels)
            {
                _panels.Add(panel);
                panel.Label.Spring = panel.SizingMode == PanelSizingMode.Spring;
                panel.ProgressBarInfo.Bar.Width = panel.Width;
                _statusBar.Items.Add(panel.Style == PanelStyle.Progress ? (ToolStripItem)panel.ProgressBarInfo.Bar : panel.Label);
            }
        }
    }

    public class UltraStatusPanel
    {
        internal readonly ToolStripStatusLabel Label = new ToolStripStatusLabel { TextAlign = System.Drawing.ContentAlignment.MiddleLeft };

        public string Key { get; set; }
        public PanelSizingMode SizingMode { get; set; }
        public PanelStyle Style { get; set; }
        public int Width { get; set; } = 100;
        public ProgressBarInfo ProgressBarInfo { get; } = new ProgressBarInfo();

        public string Text
        {
            get => Label.Text;
            set => Label.Text = value;
        }
    }

    public class ProgressBarInfo
    {
        internal readonly ToolStripProgressBar Bar = new ToolStripProgressBar();

        /// <summary>
        /// This stub ignores it, unlike Infragistics, where it shows the progress value as text on
        /// the bar.
        /// </summary>
        public bool ShowLabel { get; set; }

        public int Value
        {
            get => Bar.Value;
            set => Bar.Value = value;
        }

        public void Reset()
        {
            Bar.Value = Bar.Minimum;
        }
    }
}
