/*
 * Computes summary figures over a collection of MonitoringFile entries. The figures are how many
 * files exist, how many carry each kind of BAG identifier or a building annotation, how many main
 * and reference buildings are registered, and how many PDFs were retrieved. Every figure is
 * recomputed from the collection on each call, so it reflects later changes to the entries. A null
 * collection yields 0 rather than an exception.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Gardavik.Framework.Model;


namespace Gardavik.EnergyLabelRegistration.Model.General
{
    public partial class EpOnlineData : DomainObject
    {
        private ObservableCollection<MonitoringFile> _monitoringFileCollection;
        private string _jwtToken;

        public virtual ObservableCollection<MonitoringFile> MonitoringFileCollection
        {
            get => _monitoringFileCollection;
            set => SetProperty(ref _monitoringFileCollection, value);
        }

        public int MonitoringFileCount()
        {
            return MonitoringFileCollection?.Count ?? 0;
        }

        public int BagResidenceIdCount()
        {
            // Null and empty identifiers both count as absent, and the same rule applies to the
            // three counters below and to the annotation count.
            return MonitoringFileCollection?.Count(x => !string.IsNullOrEmpty(x.BagResidenceId)) ?? 0;
        }

        public int BagBuildingIdCount()
        {
            return MonitoringFileCollection?.Count(x => !string.IsNullOrEmpty(x.BagBuildingId)) ?? 0;
        }

        public int BagBerthIdCount()
        {
            return MonitoringFileCollection?.Count(x => !string.IsNullOrEmpty(x.BagBerthId)) ?? 0;
        }

        public int BagPitchIdCount()
        {
            return MonitoringFileCollection?.Count(x => !string.IsNullOrEmpty(x.BagPitchId)) ?? 0;
        }

        public int BuildingAnnotationCount()
        {
            return MonitoringFileCollection?.Count(x => !string.IsNullOrEmpty(x.BuildingAnnotation)) ?? 0;
        }

        public int ReferenceBuildingsCount()
        {
            // Sums the per-file References values rather than counting files, so one file can add
            // several reference buildings.
            return MonitoringFileCollection?.Sum(x=> x.References) ?? 0;
        }

        public int RegisteredMainBuildingsCount()
        {
            return MonitoringFileCollection?.Count(x => x.Registered) ?? 0;
        }

        public int RegisteredReferenceBuildingsCount()
        {
            return MonitoringFileCollection?.Sum(x => x.RegisteredReferenceBuildings) ?? 0;
        }

        public int RegisteredBuildingsCount()
        {
            // Example: two files with Registered true and RegisteredReferenceBuildings of 3 and 1
            // give 2 + 4 = 6.
            return RegisteredMainBuildingsCount() + RegisteredReferenceBuildingsCount();
        }

        public int PdfCount()
        {
            return MonitoringFileCollection?.Sum(x=> x.PdfsRetrieved) ?? 0;
        }
    }
}
