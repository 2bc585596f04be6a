// Stand-in for Infragistics.Win.UltraWinGrid: a Windows Forms DataGridView that binds a list,
// builds one band per list level from the item type and shows the first band as its columns.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
    public enum CellClickAction { Default, EditAndSelectText }
    public enum ScrollBounds { Default, ScrollToFill }
    public enum ScrollStyle { Default, Immediate }
    public enum ShowExpansionIndicator { Default, CheckOnExpand }
    public enum HeaderClickAction { Default, SortMulti }

    public delegate void InitializeLayoutEventHandler(object sender, InitializeLayoutEventArgs e);

    public class InitializeLayoutEventArgs : EventArgs
    {
        public InitializeLayoutEventArgs(UltraGridLayout layout)
        {
            Layout = layout;
        }

        public UltraGridLayout Layout { get; }
    }

    public class UltraGrid : DataGridView
    {
        public UltraGrid()
        {
            AutoGenerateColumns = false;
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
        }

        public UltraGridLayout DisplayLayout { get; } = new UltraGridLayout();

        /// <summary>
        /// Raised each time a data source is set, once the bands and columns are built.
        /// </summary>
        public event InitializeLayoutEventHandler InitializeLayout;

        public new object DataSource
        {
            get => base.DataSource;
            set
            {
                base.DataSource = null;
                Columns.Clear();
                DisplayLayout.Bands.Clear();
                if (value != null)
                {
                    AddBand(ListBindingHelper.GetListItemType(value), "Band 0");
                }

                base.DataSource = value;
                InitializeLayout?.Invoke(this, new InitializeLayoutEventArgs(DisplayLayout));
            }
        }

        /// <summary>
        /// Shows an enum value by its name, or its number when it has none.
        /// </summary>
        protected override void OnCellFormatting(DataGridViewCellFormattingEventArgs e)
        {
            if (e.Value is Enum)
            {
                e.Value = e.Value.ToString();
                e.FormattingApplied = true;
            }

            base.OnCellFormatting(e);
        }

        private void AddBand(Type itemType, string key)
        {
            var band = new UltraGridBand(key);
            DisplayLayout.Bands.Add(band);
            var childLists = new List<PropertyDescriptor>();
            foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(itemType))
            {
                if (property.PropertyType != typeof(string) && typeof(IEnumerable).IsAssignableFrom(property.PropertyType))
                {
                    childLists.Add(property);
                    continue;
                }

                // Only bool gets a check box cell and every other type, dates included, is shown
                // as text, whereas Infragistics picks an editor by type, such as a drop-down
                // calendar for dates.
                DataGridViewCell template = property.PropertyType == typeof(bool) ? new DataGridViewCheckBoxCell() : (DataGridViewCell)new DataGridViewTextBoxCell();
                var column = new UltraGridColumn(template) { Name = property.Name, DataPropertyName = property.Name, HeaderText = property.Name };
                band.Columns.Add(column);
                if (DisplayLayout.Bands.Count == 1)
                {
                    Columns.Add(column);
                }
            }

            foreach (var childList in childLists)
            {
                AddBand(childList.PropertyType.GetGenericArguments().FirstOrDefault() ?? typeof(object), childList.Name);
            }
        }
    }

    /// <summary>
    /// Every layout setting here is only stored and changes nothing on screen, whereas in
    /// Infragistics these settings change the grid's look and behavior.
    /// </summary>
    public class UltraGridLayout
    {
        public Appearance Appearance { get; set; }
        public UIElementBorderStyle BorderStyle { get; set; }
        public DefaultableBoolean CaptionVisible { get; set; }
        public GroupByBox GroupByBox { get; } = new GroupByBox();
        public int MaxColScrollRegions { get; set; }
        public int MaxRowScrollRegions { get; set; }
        public int MaxBandDepth { get; set; } = 100;
        public UltraGridOverride Override { get; } = new UltraGridOverride();
        public ScrollBounds ScrollBounds { get; set; }
        public ScrollStyle ScrollStyle { get; set; }
        public BandsCollection Bands { get; } = new BandsCollection();
    }

    public class GroupByBox
    {
        public UIElementBorderStyle BorderStyle { get; set; }
    }

    public class UltraGridOverride
    {
        public Appearance ActiveCellAppearance { get; set; }
        public Appearance ActiveRowAppearance { get; set; }
        public Appearance CardAreaAppearance { get; set; }
        public Appearance CellAppearance { get; set; }
        public Appearance GroupByRowAppearance { get; set; }
        public Appearance HeaderAppearance { get; set; }
        public Appearance RowAppearance { get; set; }
        public Appearance TemplateAddRowAppearance { get; set; }
        public UIElementBorderStyle BorderStyleCell { get; set; }
        public UIElementBorderStyle BorderStyleRow { get; set; }
        public CellClickAction CellClickAction { get; set; }
        public int CellPadding { get; set; }
        public HeaderClickAction HeaderClickAction { get; set; }
        public HeaderStyle HeaderStyle { get; set; }
        public DefaultableBoolean RowSelectors { get; set; }
        public ShowExpansionIndicator ExpansionIndicator { get; set; }
    }

    public class BandsCollection : List<UltraGridBand>
    {
        public UltraGridBand this[string key] => this.First(band => band.Key == key);

        public bool Exists(string key)
        {
            return this.Any(band => band.Key == key);
        }
    }

    public class UltraGridBand
    {
        public UltraGridBand(string key)
        {
            Key = key;
        }

        public string Key { get; }
        /// <summary>
        /// Setting Hidden changes nothing here, since child bands are never shown, whereas in
        /// Infragistics it hides the band's rows.
        /// </summary>
        public bool Hidden { get; set; }
        public List<UltraGridColumn> Columns { get; } = new List<UltraGridColumn>();
    }

    /// <summary>
    /// A grid column; the columns of child bands are kept but not shown.
    /// </summary>
    public class UltraGridColumn : DataGridViewColumn
    {
        public UltraGridColumn(DataGridViewCell cellTemplate) : base(cellTemplate)
        {
            Header = new ColumnHeaderCaption(this);
        }

        public string Key => DataPropertyName;

        public ColumnHeaderCaption Header { get; }

        public bool Hidden
        {
            get => !Visible;
            set => Visible = !value;
        }
    }

    public class ColumnHeaderCaption
    {
        private readonly DataGridViewColumn _column;

        internal ColumnHeaderCaption(DataGridViewColumn column)
        {
            _column = column;
        }

        public string Caption
        {
            get => _column.HeaderText;
            set => _column.HeaderText = value;
        }
    }
}
