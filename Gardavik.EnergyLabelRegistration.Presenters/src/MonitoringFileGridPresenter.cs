/*
 * Binds the monitoring file grid view to the monitoring file collection held by the energy label
 * registration manager, and hides columns that have nothing useful to show. InitView may run once.
 * When the collection exists, it sets the band depth, then assigns the data source, then hides
 * columns. When the collection is null, the view gets no data source but is still marked
 * initialized.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Gardavik.EnergyLabelRegistration.Config;
using Gardavik.EnergyLabelRegistration.Model.General;
using Gardavik.Framework.Common;
using Gardavik.Framework.Presenters;

namespace Gardavik.EnergyLabelRegistration.Presenters.MainForm
{
    public class MonitoringFileGridPresenter : Presenter<IMonitoringFileGridView>
    {
        private bool _disposed;
        private bool _isViewInitialized;

        /// <summary>
        /// This is static and resolves the manager on each access, so it always reads the manager's
        /// current EpOnlineData.
        /// </summary>
        private static EpOnlineData EpOnlineData => ServiceLocator.Container.Resolve<IEnergyLabelRegistrationManager>().EpOnlineData;
        private UserSettings UserSettings => ServiceLocator.Container.Resolve<UserSettings>();

        public MonitoringFileGridPresenter(IMonitoringFileGridView view) : base(view) { }
        
        public override void InitView()
        {
            ValidateNonDisposedState();

            if (_isViewInitialized)
                throw new InvalidOperationException("This object is already initialized.");

            if (EpOnlineData.MonitoringFileCollection != null)
            {
                CheckMaxBandDepth();
                View.SetDataSource(EpOnlineData.MonitoringFileCollection);
                CheckVisibilityColumns();
            }
            
            _isViewInitialized = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (!_disposed)
                _disposed = true;

            base.Dispose(disposing);
        }

        private void CheckMaxBandDepth()
        {
            // A second band level is shown only when tailored advice is on and at least one
            // monitoring file has a residence object. Otherwise MaxBandDepth keeps the view's own
            // value.
            if (UserSettings.TailoredAdvice && EpOnlineData.MonitoringFileCollection.Any(x => x.ResidenceObjectCollection.Count > 0))
            {
                View.MaxBandDepth = 2;
            }
        }

        private void CheckVisibilityColumns()
        {
            IList<string> columnNames;
            
            // Without tailored advice, all four BAG identifier columns and the residence object
            // column are hidden. With it, References and PdfsRetrieved are hidden, and each BAG
            // column is hidden only when its count is zero.
            if (!UserSettings.TailoredAdvice)
                columnNames = new List<string> { "BagResidenceId", "BagBuildingId", "BagBerthId", "BagPitchId", "ResidenceObjects" };
            else
            {
                columnNames = new List<string> { "References", "PdfsRetrieved" };

                if (EpOnlineData.BagResidenceIdCount() == 0)
                    columnNames.Add("BagResidenceId");

                if (EpOnlineData.BagBuildingIdCount() == 0)
                    columnNames.Add("BagBuildingId");

                if (EpOnlineData.BagBerthIdCount() == 0)
                    columnNames.Add("BagBerthId");

                if (EpOnlineData.BagPitchIdCount() == 0)
                    columnNames.Add("BagPitchId");
            }

            // Applies in both modes. For example, with tailored advice, only pitch ids absent and
            // no annotations, the hidden list is References, PdfsRetrieved, BagPitchId,
            // BuildingAnnotation.
            if (EpOnlineData.BuildingAnnotationCount() == 0)
                columnNames.Add("BuildingAnnotation");

            if (columnNames.Any())
                View.SetColumnsInvisible(columnNames);
        }
    }
}
