/*
 * Contract exposing one settable EpOnlineData, implemented by EnergyLabelRegistrationManager.
 */
namespace Gardavik.EnergyLabelRegistration.Model.General
{
    public interface IEnergyLabelRegistrationManager
    {
        EpOnlineData EpOnlineData { get; set; }
    }
}
