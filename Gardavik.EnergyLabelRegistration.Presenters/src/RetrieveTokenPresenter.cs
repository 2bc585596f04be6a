/*
 * Points the token retrieval view's browser at the EP-Online token endpoint during InitView, which
 * may run once per presenter. The URL is the view's API host URL followed directly by the
 * configured token endpoint path. If Web.UrlIsValid rejects the combined string, the browser URL
 * is not set and no error is raised.
 */
using System;
using Gardavik.EnergyLabelRegistration.Config;
using Gardavik.Framework.Common;
using Gardavik.Framework.Presenters;
using Gardavik.Framework.Utils;

namespace Gardavik.EnergyLabelRegistration.Presenters.MainForm
{
    public class RetrieveTokenPresenter : Presenter<IRetrieveTokenView>
    {
        private bool _disposed;
        private bool _isViewInitialized;

        private ApplicationSettings ApplicationSettings => ServiceLocator.Container.Resolve<ApplicationSettings>();

        public RetrieveTokenPresenter(IRetrieveTokenView view) : base(view) { }

        public override void InitView()
        {
            ValidateNonDisposedState();

            if (_isViewInitialized)
                throw new InvalidOperationException("This object is already initialized.");

            InitializeRetrieveTokenPage();

            _isViewInitialized = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (!_disposed)
                _disposed = true;

            base.Dispose(disposing);
        }

        private void InitializeRetrieveTokenPage()
        {
            // This is plain string concatenation with no separator added. The slash between host
            // and path must therefore already be in exactly one of the two parts.
            var urlEpOnlineTokenEndpoint = View.EpOnlineApiHostUrl + ApplicationSettings.TokenEndpointPath;

            if (Web.UrlIsValid(urlEpOnlineTokenEndpoint))
                View.SetBrowserUrl(new Uri(urlEpOnlineTokenEndpoint));
        }
    }
}
