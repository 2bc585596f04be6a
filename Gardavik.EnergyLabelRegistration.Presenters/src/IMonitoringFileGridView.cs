using System.Collections.Generic;

namespace Gardavik.EnergyLabelRegistration.Presenters.MainForm
{
    /// <summary>
    /// Interface voor het grid met bestanden
    /// </summary>
    public interface IMonitoringFileGridView : Gardavik.Framework.Presenters.IGridListViewBase, Gardavik.Framework.Presenters.IView
    {
        int MaxBandDepth { get; set; }

        /// <summary>
        /// De kolommen met deze keys (fieldnames) verbergen.
        /// Als er een niet bestaande key gegeven wordt, gebeurt er niets.
        /// </summary>
        /// <param name="columnKeys">de fieldnames van de te verbergen kolommen</param>
        void SetColumnsInvisible(IList<string> columnKeys);
    }
}
