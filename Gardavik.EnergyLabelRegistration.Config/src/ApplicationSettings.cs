namespace Gardavik.EnergyLabelRegistration.Config
{
    /// <summary>
    /// The EP-Online hosts and endpoint paths, from the appSettings of App.config.
    /// </summary>
    public class ApplicationSettings
    {
        public string EpOnlineApiHostUrl { get; set; }

        public string EpOnlineShadowApiHostUrl { get; set; }

        public string TokenEndpointPath { get; set; }

        public string RegisterEnergyLabelEndpointPath { get; set; }

        public string ExpandEnergyLabelEndpointPath { get; set; }

        public string ReplaceEnergyLabelEndpointPath { get; set; }

        public string RelabelEnergyLabelEndpointPath { get; set; }

        public string RegisterTailoredAdviceEndpointPath { get; set; }

        /// <summary>
        /// {0} is the pdfBestandId.
        /// </summary>
        public string PdfEndpointPath { get; set; }

        /// <summary>
        /// {0} is the registratienummer.
        /// </summary>
        public string AttachmentEndpointPath { get; set; }
    }
}
