using Gardavik.Framework.Model;

namespace Gardavik.EnergyLabelRegistration.Model.General
{
    public partial class EnergyLabelRegistrationManager : DomainObject, IEnergyLabelRegistrationManager
    {
        public virtual EpOnlineData EpOnlineData
        {
            get { return _epOnlineData; }
            // Only replacing the whole object is reported here; its own setters report edits
            // inside it.
            set { SetProperty(ref _epOnlineData, value, "EpOnlineData"); }
        }
    }
}
