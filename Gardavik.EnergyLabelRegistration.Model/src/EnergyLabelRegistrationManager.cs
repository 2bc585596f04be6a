/*
 * Holds the single EpOnlineData aggregate behind the IEnergyLabelRegistrationManager contract and
 * stores a replacement through the base SetProperty.
 */
using Gardavik.Framework.Model;

namespace Gardavik.EnergyLabelRegistration.Model.General
{
    public class EnergyLabelRegistrationManager : DomainObject, IEnergyLabelRegistrationManager
    {
        private EpOnlineData _epOnlineData;

        public virtual EpOnlineData EpOnlineData
        {
            get => _epOnlineData;
            set => SetProperty(ref _epOnlineData, value);
        }
    }
}
