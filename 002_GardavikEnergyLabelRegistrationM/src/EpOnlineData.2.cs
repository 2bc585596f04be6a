using System.Collections.ObjectModel;
using Gardavik.Framework.Model;

namespace Gardavik.EnergyLabelRegistration.Model.General
{
    public partial class EpOnlineData : DomainObject
    {
        public virtual string JwtToken
        {
            get { return _jwtToken; }
            set { SetProperty(ref _jwtToken, value, "JwtToken"); }
        }

        public virtual ObservableCollection<MonitoringFile> MonitoringFileCollection
        {
            get { return _monitoringFileCollection; }
            // Only swapping the collection is reported here; adding or removing items raises the
            // collection's own CollectionChanged event.
            set { SetProperty(ref _monitoringFileCollection, value, "MonitoringFileCollection"); }
        }
    }
}
