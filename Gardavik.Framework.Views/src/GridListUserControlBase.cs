using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;

namespace Gardavik.Framework.Views
{
    /// <summary>
    /// Base of the user controls that show a list in a grid; the layout helpers take column keys
    /// (the bound property names) and skip keys that the band does not have.
    /// </summary>
    public class GridListUserControlBase : UserControl
    {
        protected UltraGrid grdList;

        public GridListUserControlBase()
        {
            grdList = new UltraGrid { Dock = DockStyle.Fill, Name = "grdList" };
            grdList.DisplayLayout.MaxBandDepth = 1;
            Controls.Add(grdList);
        }

        public bool RowSelectors
        {
            get => grdList.RowHeadersVisible;
            set => grdList.RowHeadersVisible = value;
        }

        public bool EditContent
        {
            get => !grdList.ReadOnly;
            set => grdList.ReadOnly = !value;
        }

        public void SetDataSource(object dataSource)
        {
            grdList.DataSource = dataSource;
        }

        /// <summary>
        /// Shows the current values of the bound items.
        /// </summary>
        public void RefreshGridList()
        {
            if (grdList.DataSource != null && BindingContext != null)
            {
                ((CurrencyManager)BindingContext[grdList.DataSource]).Refresh();
            }

            grdList.Invalidate();
        }

        public void SetHeaderCaption(IDictionary<string, string> captions, int band)
        {
            foreach (var column in grdList.DisplayLayout.Bands[band].Columns.Where(column => captions.ContainsKey(column.Key)))
            {
                column.Header.Caption = captions[column.Key];
            }
        }

        /// <summary>
        /// Shows the listed columns of the first band and hides the others.
        /// </summary>
        public void SetColumnsVisible(IList<string> columnKeys)
        {
            foreach (var column in grdList.DisplayLayout.Bands[0].Columns)
            {
                column.Hidden = !columnKeys.Contains(column.Key);
            }
        }

        public void SetColumnsWidth(IDictionary<string, int> widths)
        {
            foreach (var column in grdList.DisplayLayout.Bands[0].Columns.Where(column => widths.ContainsKey(column.Key)))
            {
                column.Width = widths[column.Key];
            }
        }

        /// <summary>
        /// The listed columns share the room left over; the others fit their content.
        /// </summary>
        public void SetColumnsScalable(IList<string> columnKeys)
        {
            foreach (var column in grdList.DisplayLayout.Bands[0].Columns)
            {
                column.AutoSizeMode = columnKeys.Contains(column.Key) ? DataGridViewAutoSizeColumnMode.Fill : DataGridViewAutoSizeColumnMode.AllCells;
            }
        }

        public void SetColumnsSortIndicators(IList<string> columnKeys)
        {
            foreach (var column in grdList.DisplayLayout.Bands[0].Columns)
            {
                column.SortMode = columnKeys.Contains(column.Key) ? DataGridViewColumnSortMode.Programmatic : DataGridViewColumnSortMode.NotSortable;
            }
        }
    }
}
