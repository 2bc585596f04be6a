using System;
using System.Xml.Serialization;

namespace Gardavik.EnergyLabelRegistration.Model.General
{
    /// <summary>
    /// Object that contains the BAG identifiers, BAGIdentification, which have been assigned for the object location.
    /// </summary>
    public class BagIdentification
    {
        /// <summary>
        /// The ElementName strings must match the reply exactly, because XML matching is
        /// case-sensitive. Properties can be renamed freely, but element names cannot.
        /// </summary>
        [XmlElement(ElementName = "BAGBuildingId")]
        public string PandId { get; set; }

        /// <summary>
        /// The Dutch property names map onto English elements: PandId reads BAGBuildingId, and
        /// ObjectId reads BAGResidenceId.
        /// </summary>
        [XmlElement(ElementName = "BAGResidenceId")]
        public string ObjectId { get; set; }

        [XmlElement(ElementName = "BAGBerthId")]
        public string LigplaatsId { get; set; }

        [XmlElement(ElementName = "BAGPitchId")]
        public string StandplaatsId { get; set; }
    }

    /// <summary>
    /// Object that contains the the zip-code + housenumber address parts, TPGIdentification, which have been assigned for the object location.
    /// </summary>
    public class TpgIdentification
    {
        [XmlElement(ElementName = "ZipCode")]
        public string Postcode { get; set; }

        [XmlElement(ElementName = "Number")]
        public string Huisnummer { get; set; }

        [XmlElement(ElementName = "Letter")]
        public string Huisletter { get; set; }

        [XmlElement(ElementName = "Addition")]
        public string Toevoeging { get; set; }

        /// <summary>
        /// Volgnummer is filled from the BuildingAnnotation element, not from an element of its own
        /// name.
        /// </summary>
        [XmlElement(ElementName = "BuildingAnnotation")]
        public string Volgnummer { get; set; }
    }

    /// <summary>
    /// Object that contains the project details and possible provisional identifier, ProvisionalIdentification, which has been assigned for the object location.
    /// </summary>
    public class ProvisionalIdentification
    {
        [XmlElement(ElementName = "ProjectName")]
        public string Projectnaam { get; set; }

        [XmlElement(ElementName = "ProjectObject")]
        public string Objectnaam { get; set; }

        [XmlElement(ElementName = "ProvisionalId")]
        public string ProvisionalId { get; set; }
    }

    /// <summary>
    /// Object that describes the registered object location.
    /// </summary>
    [XmlRoot(ElementName = "ObjectLocation")]
    public class ObjectLocation
    {
        [XmlElement(ElementName = "BAGIdentification")]
        public BagIdentification BagIdentification { get; set; }

        [XmlElement(ElementName = "TPGIdentification")]
        public TpgIdentification TpgIdentification { get; set; }

        [XmlElement(ElementName = "ProvisionalIdentification")]
        public ProvisionalIdentification ProvisionalIdentification { get; set; }
    }

    

    /// <summary>
    /// XmlSerializer rejects any document whose root element is not EPOnlineResponse.
    /// </summary>
    [XmlRoot(ElementName = "EPOnlineResponse")]
    public class EpOnlineResponse
    {
        /// <summary>
        /// registratieTijdstip: xsd:dateTime
        /// Moment waarop objecten officieel zijn vastgelegd in ep-online.
        /// </summary>
        [XmlElement(ElementName = "registratieTijdstip")]
        public DateTime RegistratieTijdstip { get; set; }

        /// <summary>
        /// Unieke aanduiding ep-online voor de opgenomen registratie. Het registratienummer is een uniek certificaatnummer.
        /// </summary>
        [XmlElement(ElementName = "certificaatnummer")]
        public string Certificaatnummer { get; set; }

        /// <summary>
        /// Unieke aanduiding ep-online voor de opgenomen registratie. Het registratienummer is een uniek certificaatnummer.
        /// </summary>
        [XmlElement(ElementName = "registratienummer")]
        public string Registratienummer { get; set; }


        /// <summary>
        /// The elements of this class are lower camel case, unlike those of ObjectLocation. Keep
        /// that casing.
        /// </summary>
        [XmlElement(ElementName = "provisionalId")]
        public string ProvisionalId { get; set; }


        /// <summary>
        /// pdfBestandId: xsd:string [0..1]
        /// Alleen mogelijk te gebruiken na akkoordverklaring.
        /// Unieke aanduiding ep-online voor de gekoppelde pdf.
        /// </summary>
        [XmlElement(ElementName = "pdfBestandId")]
        public string PdfBestandId { get; set; }

        /// <summary>
        /// pdfBestandsnaam: xsd:string [0..1]
        /// Alleen mogelijk te gebruiken na akkoordverklaring.
        /// Bestandsnaam van de gekoppelde pdf met het geregistreerde certificaat.
        /// </summary>
        [XmlElement(ElementName = "pdfBestandsnaam")]
        public string PdfBestandsnaam { get; set; }

        /// <summary>
        /// This is not part of the reply; it is set locally once the PDF has been fetched, and
        /// MonitoringFile.PdfsRetrieved counts it. XmlIgnore keeps it out of serialization, so it
        /// reads back as false.
        /// </summary>
        [XmlIgnore]
        public bool PdfRetrieved { get; set; }
    }
}
