using System.Net;
using Gardavik.Framework.Model;

namespace Gardavik.EnergyLabelRegistration.Model.General
{
    public partial class MonitoringFile : DomainObject
    {
        /// <summary>
        /// Each setter passes its property name as a literal string, so a renamed property needs
        /// that string changed too.
        /// </summary>
        public virtual string File
        {
            get { return _file; }
            set { SetProperty(ref _file, value, "File"); }
        }

        public virtual string Name
        {
            get { return _name; }
            set { SetProperty(ref _name, value, "Name"); }
        }

        public virtual string ZipCodeHouseNumber
        {
            get { return _zipCodeHouseNumber; }
            set { SetProperty(ref _zipCodeHouseNumber, value, "ZipCodeHouseNumber"); }
        }

        public virtual int References
        {
            get { return _references; }
            // No range check is applied, so zero and negative counts are stored as given.
            set { SetProperty(ref _references, value, "References"); }
        }

        public virtual bool Completed
        {
            get { return _completed; }
            set { SetProperty(ref _completed, value, "Completed"); }
        }

        public virtual HttpStatusCode StatusCode
        {
            get { return _statusCode; }
            set { SetProperty(ref _statusCode, value, "StatusCode"); }
        }

        public virtual string JsonResponseContent
        {
            get { return _jsonResponseContent; }
            set { SetProperty(ref _jsonResponseContent, value, "JsonResponseContent"); }
        }
    }
}
