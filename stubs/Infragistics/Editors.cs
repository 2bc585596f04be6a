// Stand-in for Infragistics.Win.UltraWinEditors: thin subclasses of the Windows Forms combo box
// and check box.
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinEditors
{
    public class UltraComboEditor : ComboBox, ISupportInitialize
    {
        public int DropDownListWidth { get; set; }

        public new DropDownStyle DropDownStyle
        {
            get => base.DropDownStyle == ComboBoxStyle.DropDownList ? Infragistics.Win.DropDownStyle.DropDownList : Infragistics.Win.DropDownStyle.DropDown;
            set => base.DropDownStyle = value == Infragistics.Win.DropDownStyle.DropDownList ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown;
        }

        /// <summary>
        /// Null when nothing is selected.
        /// </summary>
        public new ValueListItem SelectedItem => SelectedIndex < 0 ? null : new ValueListItem(SelectedValue, Text);

        /// <summary>
        /// Reads SelectedValue, which Windows Forms gives as null for an unbound list, whereas
        /// Infragistics returns the selected item's data value.
        /// </summary>
        public object Value
        {
            get => SelectedValue;
            set => SelectedValue = value;
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class UltraCheckEditor : CheckBox, ISupportInitialize
    {
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
