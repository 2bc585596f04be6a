using System;
using System.Collections.Generic;

namespace Gardavik.EnergyLabelRegistration.Model.General
{

    /// <summary>
    /// Object that contains the BAG identifiers, bagIdentificatie, which have been assigned for the object location.
    /// </summary>
    public class JsonBagIdentificatie
    {
        /// <summary>
        /// There is no initializer, so each list is null until set. Check it before enumerating.
        /// </summary>
        public List<string> VerblijfsobjectIds { get; set; }
        public List<string> PandIds { get; set; }
        public List<string> LigplaatsIds { get; set; }
        public List<string> StandplaatsIds { get; set; }
    }

    /// <summary>
    /// Object that contains the address of the object location, postadres.
    /// </summary>
    public class JsonPostadres
    {
        /// <summary>
        /// The address parts are plain strings and are passed through unparsed, including
        /// Huisnummer.
        /// </summary>
        public string Straatnaam { get; set; }
        public string Huisnummer { get; set; }
        public string Huisletter { get; set; }
        public string Huisnummertoevoeging { get; set; }
        public string Postcode { get; set; }
        public string Plaats { get; set; }
        public string Gebouwaanduiding { get; set; }
    }

    /// <summary>
    /// Object that contains the project details and possible provisional identifier, provisionalIdentification, which has been assigned for the object location.
    /// </summary>
    public class JsonProvisionalIdentification
    {
        public string ProjectName { get; set; }
        public string ProjectObject { get; set; }
        public string ProvisionalId { get; set; }
    }

    /// <summary>
    /// Object that describes the registered object location.
    /// </summary>
    public class JsonObjectLocatie
    {
        public JsonBagIdentificatie BagIdentificatie { get; set; }
        public JsonPostadres Postadres { get; set; }
        public JsonProvisionalIdentification ProvisionalIdentification { get; set; }
        public string PdfBestandId { get; set; }
    }


    /// <summary>
    /// JSON form of the registry reply. ObjectLocaties holds one entry per registered object
    /// location.
    /// </summary>
    public class JsonRegistrationResponse
    {
        /// <summary>
        /// registratieTijdstip: xsd:dateTime
        /// Moment waarop objecten officieel zijn vastgelegd in ep-online.
        /// </summary>
        public DateTime RegistratieTijdstip { get; set; }

        /// <summary>
        /// Unieke aanduiding ep-online voor de opgenomen registratie. Het registratienummer is een uniek certificaatnummer.
        /// </summary>
        public string Certificaatnummer { get; set; }

        /// <summary>
        /// Unieke aanduiding ep-online voor de opgenomen registratie. Het registratienummer is een uniek certificaatnummer.
        /// </summary>
        public string Registratienummer { get; set; }

        /// <summary>
        /// This may be null or empty; nothing here guarantees at least one location.
        /// </summary>
        public List<JsonObjectLocatie> ObjectLocaties { get; set; }
    }
}
