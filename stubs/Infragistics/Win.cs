// Stand-in for the Infragistics Windows Forms library, which is not served here: the
// appearance settings and enums that the forms set. Written from the forms that use it.
using System.Drawing;

namespace Infragistics.Win
{
    /// <summary>
    /// Look settings; the stand-in controls keep them but draw as plain Windows Forms controls.
    /// </summary>
    public class Appearance
    {
        public Color BackColor { get; set; }
        public Color BackColor2 { get; set; }
        public Color ForeColor { get; set; }
        public Color BorderColor { get; set; }
        public GradientAlignment BackGradientAlignment { get; set; }
        public GradientStyle BackGradientStyle { get; set; }
        public TextTrimming TextTrimming { get; set; }
        public string TextHAlignAsString { get; set; }
    }

    /// <summary>
    /// An item of a combo editor: DataValue is the value of the ValueMember.
    /// </summary>
    public class ValueListItem
    {
        public ValueListItem(object dataValue, string displayText)
        {
            DataValue = dataValue;
            DisplayText = displayText;
        }

        public object DataValue { get; }
        public string DisplayText { get; }
    }

    public enum DefaultableBoolean { Default, True, False }
    public enum UIElementBorderStyle { Default, None, Solid, Dotted }
    public enum GradientAlignment { Default, Element }
    public enum GradientStyle { Default, None, Horizontal }
    public enum TextTrimming { Default, None, EllipsisCharacter }
    public enum HeaderStyle { Default, Standard, WindowsXPCommand }
    public enum DropDownStyle { Default, DropDown, DropDownList }
}
