/*
 * Stores one BAG residence identifier as a domain object; MonitoringFile keeps a list of these.
 */
using Gardavik.Framework.Model;

namespace Gardavik.EnergyLabelRegistration.Model.General
{
    public class ResidenceObject : DomainObject
    {
        private string _bagResidenceId;

        public virtual string BagResidenceId
        {
            get => _bagResidenceId;
            set => SetProperty(ref _bagResidenceId, value);
        }
    }
}
