/*
 * Shows monitoring-file records in an Infragistics grid that is read-only and has row selectors.
 * When the grid raises InitializeLayout, GrdListInitializeLayout applies captions, visibility,
 * widths, scaling and sort indicators, all taken from the key collections defined here. It also
 * hides any XmlResponses band, and captions the second band only when MaxBandDepth exceeds one.
 * Each collection property builds a new instance every time it is read, so callers can't change
 * shared state through them.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Gardavik.EnergyLabelRegistration.Presenters.MainForm;
using Gardavik.Framework.Views;

namespace Gardavik.EnergyLabelRegistration.Views.MainForm
{
    public class MonitoringFileGridUserControl : GridListUserControlBase, IMonitoringFileGridView
    {
        private IContainer components;

        public MonitoringFileGridUserControl()
        {
            InitializeComponent();

            // These are set after InitializeComponent, so they apply on top of the designer layout
            // rather than being overwritten by it.
            RowSelectors = true;
            EditContent = false;
        }

        /// <summary>
        /// Maps band-0 column keys to localized header captions. "File" gets a caption but is
        /// absent from VisibleList, and "PdfsRetrieved" uses the Pdf resource.
        /// </summary>
        private static IDictionary<string, string> HeaderCaptionDictionaryBand0
        {
            get
            {
                return new Dictionary<string, string>
                {
                    {"File", Properties.Resources.File},
                    {"Name", Properties.Resources.Name},
                    {"ZipCodeHouseNumber", Properties.Resources.ZipCodeHouseNumber},
                    {"BagResidenceId", Properties.Resources.BagResidenceId},
                    {"BagBuildingId", Properties.Resources.BagBuildingId},
                    {"BagBerthId", Properties.Resources.BagBerthId},
                    {"BagPitchId", Properties.Resources.BagPitchId},
                    {"BuildingAnnotation", Properties.Resources.BuildingAnnotation},
                    {"References", Properties.Resources.References},
                    {"ResidenceObjects", Properties.Resources.ResidenceObjects},
                    {"Registered", Properties.Resources.Registered},
                    {"PdfsRetrieved", Properties.Resources.Pdf},
                    {"StatusCode", Properties.Resources.StatusCode}
                };
            }
        }

        /// <summary>
        /// Band 1 carries only a caption for BagResidenceId; this is applied when the band depth
        /// allows child rows.
        /// </summary>
        private static IDictionary<string, string> HeaderCaptionDictionaryBand1
        {
            get
            {
                return new Dictionary<string, string>
                {
                    {"BagResidenceId", Properties.Resources.BagResidenceId}
                };
            }
        }

        /// <summary>
        /// Lists the column keys passed to SetColumnsVisible on layout initialization. Any key
        /// added here should also get a caption in HeaderCaptionDictionaryBand0.
        /// </summary>
        private IList<string> VisibleList
        {
            get
            {
                return new List<string>
                {
                    "Name",
                    "ZipCodeHouseNumber",
                    "BagResidenceId",
                    "BagBuildingId",
                    "BagBerthId",
                    "BagPitchId",
                    "BuildingAnnotation",
                    "References",
                    "ResidenceObjects",
                    "Registered",
                    "PdfsRetrieved",
                    "StatusCode"
                };
            }
        }

        /// <summary>
        /// Only these two columns get fixed widths; all others keep the widths chosen by the grid
        /// or the base class.
        /// </summary>
        private static IDictionary<string, int> ColumnWidthDictionary
        {
            get
            {
                return new Dictionary<string, int>
                {
                    {"ZipCodeHouseNumber", 60},
                    {"BagResidenceId", 50}
                };
            }
        }

        /// <summary>
        /// Lists the columns passed to SetColumnsScalable. It is a subset of VisibleList, so the
        /// status and count columns are not in it.
        /// </summary>
        private static IList<string> ScalableList
        {
            get
            {
                return new List<string>
                {
                    "Name",
                    "ZipCodeHouseNumber",
                    "BagResidenceId",
                    "BagBuildingId",
                    "BagBerthId",
                    "BagPitchId",
                    "BuildingAnnotation"
                };
            }
        }

        /// <summary>
        /// Only these three columns receive sort indicators. Header clicks are configured as
        /// SortMulti in InitializeComponent.
        /// </summary>
        private static IList<string> SortIndicatorList
        {
            get
            {
                return new List<string>
                {
                    "Name",
                    "ZipCodeHouseNumber",
                    "StatusCode"
                };
            }
        }

        /// <summary>
        /// Gets/sets MaxBandDepth.
        /// </summary>
        public int MaxBandDepth
        {
            get
            {
                return grdList.DisplayLayout.MaxBandDepth;
            }
            set
            {
                // The indicator is set before the depth so that, with CheckOnExpand, a row's
                // expand sign remains until it is first expanded and then disappears if the row
                // has no children.
                grdList.DisplayLayout.Override.ExpansionIndicator = ShowExpansionIndicator.CheckOnExpand;
                grdList.DisplayLayout.MaxBandDepth = value;
            }
        }

        /// <summary>
        /// Only band 0 is searched. Keys that match no column are ignored, and a null list throws
        /// as soon as the first column is checked.
        /// </summary>
        public void SetColumnsInvisible(IList<string> columnKeys)
        {
            foreach (var ultraGridColumn in grdList.DisplayLayout.Bands[0].Columns)
            {
                if (columnKeys.Contains(ultraGridColumn.Key))
                {
                    ultraGridColumn.Hidden = true;
                }
            }
        }

        #region WIN KIT CODE

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Runs each time the grid initializes its layout. Captions are applied first, then
        /// visibility, widths, scaling and sort settings.
        /// </summary>
        private void GrdListInitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            SetHeaderCaption(HeaderCaptionDictionaryBand0, 0);
            // The existence check stops the band indexer from being used when the bound data has
            // no XmlResponses band.
            if (grdList.DisplayLayout.Bands.Exists("XmlResponses"))
            {
                grdList.DisplayLayout.Bands["XmlResponses"].Hidden = true;
            }
            // MaxBandDepth is read back from the grid, so with a depth of 1 only the top band is
            // shown and the band-1 captions are skipped.
            if (MaxBandDepth > 1)
            {
                SetHeaderCaption(HeaderCaptionDictionaryBand1, 1);
            }
            SetColumnsVisible(VisibleList);
            SetColumnsWidth(ColumnWidthDictionary);
            SetColumnsScalable(ScalableList);
            SetColumnsSortIndicators(SortIndicatorList);
        }

        /// <summary>
        /// The grid settings sit between BeginInit and EndInit, and the control's own layout is
        /// suspended, so the appearances and event wiring are applied as one batch. The
        /// InitializeLayout handler wired here drives the column setup above.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            ((ISupportInitialize)(grdList)).BeginInit();
            SuspendLayout();
            // 
            // grdList
            // 
            appearance1.BackColor = SystemColors.Window;
            appearance1.BorderColor = SystemColors.InactiveCaption;
            grdList.DisplayLayout.Appearance = appearance1;
            grdList.DisplayLayout.BorderStyle = UIElementBorderStyle.Solid;
            grdList.DisplayLayout.CaptionVisible = DefaultableBoolean.False;
            grdList.DisplayLayout.GroupByBox.BorderStyle = UIElementBorderStyle.Solid;
            grdList.DisplayLayout.MaxColScrollRegions = 1;
            grdList.DisplayLayout.MaxRowScrollRegions = 1;
            appearance2.BackColor = SystemColors.Window;
            appearance2.ForeColor = SystemColors.ControlText;
            grdList.DisplayLayout.Override.ActiveCellAppearance = appearance2;
            appearance3.BackColor = SystemColors.Highlight;
            appearance3.ForeColor = SystemColors.HighlightText;
            grdList.DisplayLayout.Override.ActiveRowAppearance = appearance3;
            grdList.DisplayLayout.Override.BorderStyleCell = UIElementBorderStyle.Dotted;
            grdList.DisplayLayout.Override.BorderStyleRow = UIElementBorderStyle.Dotted;
            appearance4.BackColor = SystemColors.Window;
            grdList.DisplayLayout.Override.CardAreaAppearance = appearance4;
            appearance5.BorderColor = Color.Silver;
            appearance5.TextTrimming = TextTrimming.EllipsisCharacter;
            grdList.DisplayLayout.Override.CellAppearance = appearance5;
            grdList.DisplayLayout.Override.CellClickAction = CellClickAction.EditAndSelectText;
            grdList.DisplayLayout.Override.CellPadding = 0;
            appearance6.BackColor = SystemColors.Control;
            appearance6.BackColor2 = SystemColors.ControlDark;
            appearance6.BackGradientAlignment = GradientAlignment.Element;
            appearance6.BackGradientStyle = GradientStyle.Horizontal;
            appearance6.BorderColor = SystemColors.Window;
            grdList.DisplayLayout.Override.GroupByRowAppearance = appearance6;
            appearance7.TextHAlignAsString = "Left";
            grdList.DisplayLayout.Override.HeaderAppearance = appearance7;
            grdList.DisplayLayout.Override.HeaderClickAction = HeaderClickAction.SortMulti;
            grdList.DisplayLayout.Override.HeaderStyle = HeaderStyle.WindowsXPCommand;
            appearance8.BackColor = SystemColors.Window;
            appearance8.BorderColor = Color.Silver;
            grdList.DisplayLayout.Override.RowAppearance = appearance8;
            grdList.DisplayLayout.Override.RowSelectors = DefaultableBoolean.False;
            appearance9.BackColor = SystemColors.ControlLight;
            grdList.DisplayLayout.Override.TemplateAddRowAppearance = appearance9;
            grdList.DisplayLayout.ScrollBounds = ScrollBounds.ScrollToFill;
            grdList.DisplayLayout.ScrollStyle = ScrollStyle.Immediate;
            grdList.InitializeLayout += new InitializeLayoutEventHandler(GrdListInitializeLayout);
            // 
            // MonitoringFileGridUserControl
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            Name = "MonitoringFileGridUserControl";
            ((ISupportInitialize)(grdList)).EndInit();
            ResumeLayout(false);
        }

        #endregion WIN KIT CODE
    }
}
