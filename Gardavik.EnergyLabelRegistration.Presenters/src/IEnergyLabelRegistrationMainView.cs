using Gardavik.EnergyLabelRegistration.Config;
using Gardavik.Framework.Presenters;

namespace Gardavik.EnergyLabelRegistration.Presenters.MainForm
{
    /// <summary>
    /// Interface voor de view die dient als container in een form.
    /// Bevat alleen zaken a.d.h.v. de container, zoals het zetten van het icon.
    /// </summary>
    public interface IEnergyLabelRegistrationMainView : IView
    {
        /// <summary>
        /// The form icon depends on which program hosts this view, so each host shows its own icon.
        /// </summary>
        void SetIcon(GardavikProgramType parentProgram);
    }
}
