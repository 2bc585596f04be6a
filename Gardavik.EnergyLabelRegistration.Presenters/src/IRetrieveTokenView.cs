using System;
using Gardavik.Framework.Presenters;

namespace Gardavik.EnergyLabelRegistration.Presenters.MainForm
{
    /// <summary>
    /// Represents the common behaviors of all retrieve token views.
    /// </summary>
    public interface IRetrieveTokenView : IView
    {
        /// <summary>
        /// Gets the EPOnline Api host url
        /// </summary>
        /// <value>
        /// The host.
        /// </value>
        string EpOnlineApiHostUrl { get; }

        /// <summary>
        /// Sets the url.
        /// </summary>
        /// <param name="url">The url.</param>
        void SetBrowserUrl(Uri url);
    }
}
