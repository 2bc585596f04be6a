/*
 * Sets up the main window presenter. A single InitView call sets the window icon from the
 * ParentProgram user setting. A second call, or a call after disposal, throws.
 */
using Gardavik.EnergyLabelRegistration.Config;
using Gardavik.Framework.Common;
using Gardavik.Framework.Presenters;

namespace Gardavik.EnergyLabelRegistration.Presenters.MainForm
{
    public class EnergyLabelRegistrationMainPresenter : Presenter<IEnergyLabelRegistrationMainView>
    {
        private bool _isViewInitialized;
        
        /// <summary>
        /// This is resolved from the service container on every access, not cached in a field.
        /// </summary>
        private UserSettings UserSettings => ServiceLocator.Container.Resolve<UserSettings>();

        public EnergyLabelRegistrationMainPresenter(IEnergyLabelRegistrationMainView view) : base(view) { }

        public override void InitView()
        {
            ValidateNonDisposedState();

            if (_isViewInitialized)
                throw new System.InvalidOperationException("This object is already initialized.");

            IconSettings();
            
            _isViewInitialized = true;
        }

        private void IconSettings()
        {
            View.SetIcon(UserSettings.ParentProgram);
        }
    }
}
