/*
 * Records one monitoring file and the results of submitting it. It holds the file's address and
 * BAG identifiers, its certificate details, its counts of references and residence objects, the
 * registration outcome, and two raw HTTP status-and-body pairs. EpOnlineData aggregates these
 * per-file values into totals. Both lists start empty rather than null, so a new instance reports
 * zero PDFs retrieved without any setup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Gardavik.Framework.Model;

namespace Gardavik.EnergyLabelRegistration.Model.General
{
    public partial class MonitoringFile : DomainObject
    {
        private string _file;
        private string _name;
        private string _zipCodeHouseNumber;
        private string _bagResidenceId;
        private string _bagBuildingId;
        private string _bagBerthId;
        private string _bagPitchId;
        private string _buildingAnnotation;
        private string _certificateStatus;
        private string _surveyDate;
        /// <summary>
        /// Summed across files by EpOnlineData.ReferenceBuildingsCount, so this holds a count per
        /// file, not a flag.
        /// </summary>
        private int _references;
        /// <summary>
        /// Kept separately from ResidenceObjectCollection, and nothing in this class keeps the two
        /// in step.
        /// </summary>
        private int _residenceObjects;
        private IList<ResidenceObject> _residenceObjectCollection = new List<ResidenceObject>();
        private IList<EpOnlineResponse> _xmlResponses = new List<EpOnlineResponse>();
        private bool _registered;
        private int _registeredReferenceBuildings;
        private bool _completed;
        private HttpStatusCode _statusCode;
        private string _jsonResponseContent;
        private HttpStatusCode _bijlageStatusCode;
        private string _bijlageResponseContent;

        /// <summary>
        /// Fixed status texts for a certificate, and nothing in this class assigns them to
        /// CertificateStatus.
        /// </summary>
        public const string Provisional = "Voorlopig";
        public const string Definitive = "Definitief";

        public virtual string File
        {
            get => _file;
            set => SetProperty(ref _file, value);
        }

        public virtual string Name
        {
            get => _name;
            set => SetProperty(ref _name, value);
        }

        public virtual string ZipCodeHouseNumber
        {
            get => _zipCodeHouseNumber;
            set => SetProperty(ref _zipCodeHouseNumber, value);
        }

        public virtual string BagResidenceId
        {
            get => _bagResidenceId;
            set => SetProperty(ref _bagResidenceId, value);
        }

        public virtual string BagBuildingId
        {
            get => _bagBuildingId;
            set => SetProperty(ref _bagBuildingId, value);
        }

        public virtual string BagBerthId
        {
            get => _bagBerthId;
            set => SetProperty(ref _bagBerthId, value);
        }

        public virtual string BagPitchId
        {
            get => _bagPitchId;
            set => SetProperty(ref _bagPitchId, value);
        }

        public virtual string BuildingAnnotation
        {
            get => _buildingAnnotation;
            set => SetProperty(ref _buildingAnnotation, value);
        }

        /// <summary>
        /// Held as text, with no date parsing or validation here.
        /// </summary>
        public virtual string SurveyDate
        {
            get => _surveyDate;
            set => SetProperty(ref _surveyDate, value);
        }

        public virtual string CertificateStatus
        {
            get => _certificateStatus;
            set => SetProperty(ref _certificateStatus, value);
        }

        public virtual int References
        {
            get => _references;
            set => SetProperty(ref _references, value);
        }

        public virtual int ResidenceObjects
        {
            get => _residenceObjects;
            set => SetProperty(ref _residenceObjects, value);
        }

        public virtual IList<ResidenceObject> ResidenceObjectCollection
        {
            get => _residenceObjectCollection;
            set => SetProperty(ref _residenceObjectCollection, value);
        }

        /// <summary>
        /// Each file with this set counts once in EpOnlineData.RegisteredMainBuildingsCount.
        /// </summary>
        public virtual bool Registered
        {
            get => _registered;
            set => SetProperty(ref _registered, value);
        }

        /// <summary>
        /// Added to the registered main-building count to give
        /// EpOnlineData.RegisteredBuildingsCount.
        /// </summary>
        public virtual int RegisteredReferenceBuildings
        {
            get => _registeredReferenceBuildings;
            set => SetProperty(ref _registeredReferenceBuildings, value);
        }

        /// <summary>
        /// Read-only and recomputed on every read by counting XmlResponses whose PdfRetrieved flag
        /// is true; for example, three responses with two flags set give 2. It reads the backing
        /// field, so assigning a new list through XmlResponses changes the result at once.
        /// </summary>
        public virtual int PdfsRetrieved
        {
            get => _xmlResponses.Count(x => x.PdfRetrieved);
        }

        public virtual HttpStatusCode StatusCode
        {
            get => _statusCode;
            set => SetProperty(ref _statusCode, value);
        }

        public virtual string JsonResponseContent
        {
            get => _jsonResponseContent;
            set => SetProperty(ref _jsonResponseContent, value);
        }

        /// <summary>
        /// This is the list whose entries PdfsRetrieved counts, and it starts empty.
        /// </summary>
        public virtual IList<EpOnlineResponse> XmlResponses
        {
            get => _xmlResponses;
            set => SetProperty(ref _xmlResponses, value);
        }

        /// <summary>
        /// BijlageStatusCode and BijlageResponseContent form a second status-and-body pair, stored
        /// apart from StatusCode and JsonResponseContent.
        /// </summary>
        public virtual HttpStatusCode BijlageStatusCode
        {
            get => _bijlageStatusCode;
            set => SetProperty(ref _bijlageStatusCode, value);
        }

        public virtual string BijlageResponseContent
        {
            get => _bijlageResponseContent;
            set => SetProperty(ref _bijlageResponseContent, value);
        }
    }
}
