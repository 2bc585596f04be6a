// Stand-in for Infragistics.Win.Misc: thin subclasses of the Windows Forms panel, button and label.
using System.Windows.Forms;

namespace Infragistics.Win.Misc
{
    public class UltraPanel : Panel
    {
        /// <summary>
        /// The area that holds the child controls: the panel itself.
        /// </summary>
        public Control ClientArea => this;
    }

    public class UltraButton : Button
    {
    }

    public class UltraLabel : Label
    {
    }
}
