// Stand-in for Infragistics.Win.UltraWinForm: the form keeps its own Windows Forms caption; the
// dock areas are plain docked controls.
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinForm
{
    public enum UltraFormStyle { Default, Office2013 }
    public enum DockedPosition { Top, Bottom, Left, Right }

    public class UltraFormManager : Component, ISupportInitialize
    {
        public UltraFormManager(IContainer container)
        {
            container?.Add(this);
        }

        public Form Form { get; set; }
        public FormStyleSettings FormStyleSettings { get; } = new FormStyleSettings();

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class FormStyleSettings
    {
        public Appearance CaptionAreaAppearance { get; set; }
        /// <summary>
        /// Style is only stored here, whereas Infragistics redraws the form's caption and borders
        /// in that style.
        /// </summary>
        public UltraFormStyle Style { get; set; }
    }

    public class UltraFormDockArea : Control
    {
        public UltraFormManager FormManager { get; set; }
        public int InitialResizeAreaExtent { get; set; }

        public DockedPosition DockedPosition
        {
            get => (DockedPosition)(Dock - DockStyle.Top);
            set => Dock = DockStyle.Top + (int)value;
        }
    }
}
