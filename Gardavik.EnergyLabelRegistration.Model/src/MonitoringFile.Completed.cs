/*
 * Exposes a completion flag on MonitoringFile, passing each assignment to the inherited
 * SetProperty along with the name "Completed".
 */
using Gardavik.Framework.Model;

namespace Gardavik.EnergyLabelRegistration.Model.General
{
    public partial class MonitoringFile : DomainObject
    {
        public virtual bool Completed
        {
            get { return _completed; }
            set { SetProperty(ref _completed, value, "Completed"); }
        }
    }
}
