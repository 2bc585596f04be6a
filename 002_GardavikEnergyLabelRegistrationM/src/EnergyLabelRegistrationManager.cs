using Gardavik.Framework.Model;

namespace Gardavik.EnergyLabelRegistration.Model.General
{
    /// <summary>
    /// EpOnlineData stays null until it is assigned, so check it before using its counts.
    /// </summary>
    public partial class EnergyLabelRegistrationManager : DomainObject, IEnergyLabelRegistrationManager
    {
        private EpOnlineData _epOnlineData;

        public virtual EpOnlineData EpOnlineData
        {
            get => _epOnlineData;
            set => SetProperty(ref _epOnlineData, value);
        }
    }
}
