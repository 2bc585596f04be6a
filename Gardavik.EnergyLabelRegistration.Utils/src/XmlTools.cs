/*
 * Reads energy-label XML files into MonitoringFile entries and writes registration replies back
 * into them, in two modes chosen by a tailored-advice flag. Reading pulls address, name, reference
 * count, survey date, status and BAG ids through XPath, turning missing nodes into empty strings.
 * Writing parses the entry's stored JSON reply and replaces the EPOnlineResponse child under the
 * main building and each reference building, or under the TAObject. It records each new response
 * on the entry and saves the file in place. A traditional reply is matched to an object location
 * by BAG id, then postal address, then provisional id, and that match names the PDF.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Newtonsoft.Json.Linq;
using Gardavik.EnergyLabelRegistration.Model.General;

namespace Gardavik.EnergyLabelRegistration.Utils.IO
{
    public static class XmlTools
    {
        private const string EpOnlineResponseNodeTag = "EPOnlineResponse";
        private const string MainBuildingNodeTag = "MainBuilding";
        private const string TaObjectNodeTag = "TAObject";
        private const string ReferenceBuildingListNodeTag = "ReferenceBuildingList";
        private const string ReferenceBuildingNodeTag = "ReferenceBuilding";
        private const string ObjectLocationNodeTag = "ObjectLocation";

        /// <summary>
        /// Both paths end in a slash so a tag constant can be appended directly, and both are
        /// relative to the node they are run on.
        /// </summary>
        private const string BagIdentificationNodePath = ".//ObjectLocation/BAGIdentification/";
        private const string BagResidenceNodePath = ".//ObjectLocation/BAGIdentification/BAGResidence/";

        private const string BagResidenceIdTag = "BAGResidenceId";
        private const string BagBuildingIdTag = "BAGBuildingId";
        private const string BagBerthIdTag = "BAGBerthId";
        private const string BagPitchIdTag = "BAGPitchId";

        /// <summary>
        /// Both readers load the whole file and set fields on the passed entry instead of returning
        /// a value.
        /// </summary>
        public static void GetMonitoringFileProperties(string directory, MonitoringFile monitoringFile, bool tailoredAdvice)
        {
            if (tailoredAdvice)
            {
                GetMonitoringFilePropertiesTailoredAdvice(directory, monitoringFile);
                return;
            }
            GetMonitoringFilePropertiesTraditional(directory, monitoringFile);
        }

        public static void WriteResponseToMonitoringFile(string directory, MonitoringFile monitoringFile, bool tailoredAdvice)
        {
            // Nothing happens unless the entry is registered and its last status is OK.
            if (monitoringFile.Registered && monitoringFile.StatusCode == HttpStatusCode.OK)
            {
                var fileName = Path.Combine(directory, monitoringFile.File);
                var xdoc = new XmlDocument();
                // The reader is closed before the same path is reopened for writing below.
                using (var reader = new StreamReader(fileName, Encoding.UTF8))
                {
                    xdoc.Load(reader);
                }

                var result = tailoredAdvice
                    ? MakeXmlDocumentTailoredAdvice(xdoc, monitoringFile)
                    : MakeXmlDocumentTraditional(xdoc, monitoringFile);

                // False means the expected root node is absent, and the file is then left
                // untouched.
                if (!result)
                {
                    return;
                }

                // Passing false truncates the file and rewrites it from the modified document.
                using (var writer = new StreamWriter(fileName, false))
                {
                    xdoc.Save(writer);
                }
            }
        }

        /// <summary>
        /// Every lookup is a descendant search, so the first matching node in document order below
        /// the context wins.
        /// </summary>
        private static void GetMonitoringFilePropertiesTraditional(string directory, MonitoringFile monitoringFile)
        {
            var fileName = Path.Combine(directory, monitoringFile.File);
            var xdoc = new XmlDocument();
            using (var reader = new StreamReader(fileName, Encoding.UTF8))
            {
                xdoc.Load(reader);
            }

            // Address and annotation come only from below MainBuilding; without it,
            // ZipCodeHouseNumber and BuildingAnnotation keep their earlier values.
            var mainBuildingNode = xdoc.SelectSingleNode($".//{MainBuildingNodeTag}");
            if (mainBuildingNode != null)
            {
                var zipCode = mainBuildingNode.SelectSingleNode(".//ZipCode")?.InnerText ?? string.Empty;
                var houseNumber = mainBuildingNode.SelectSingleNode(".//Number")?.InnerText ?? string.Empty;
                var letter = mainBuildingNode.SelectSingleNode(".//Letter")?.InnerText ?? string.Empty;
                var addition = mainBuildingNode.SelectSingleNode(".//Addition")?.InnerText ?? string.Empty;
                monitoringFile.ZipCodeHouseNumber = CombineZipCodeWithHouseNumber(zipCode, houseNumber, letter, addition);
                monitoringFile.BuildingAnnotation = mainBuildingNode.SelectSingleNode(".//BuildingAnnotation")?.InnerText ?? string.Empty;
            }

            var referenceBuildingVboNode = xdoc.SelectSingleNode($".//{ReferenceBuildingListNodeTag}");
            if (referenceBuildingVboNode != null)
            {
                // This counts ReferenceBuilding nodes at any depth under the list, while
                // MakeXmlDocumentTraditional processes direct children only.
                var referenceBuildings = referenceBuildingVboNode.SelectNodes($".//{ReferenceBuildingNodeTag}");
                monitoringFile.References = referenceBuildings?.Count ?? 0;
            }

            // Name falls back from the project description to the provisional project object, then
            // to an empty string.
            monitoringFile.Name = xdoc.SelectSingleNode(".//Gebouw/Invoer/Projectgegevens/Omschrijving")?.InnerText
                                  ?? xdoc.SelectSingleNode(".//ObjectLocation/ProvisionalIdentification/ProjectObject")?.InnerText
                                  ?? string.Empty;

            monitoringFile.SurveyDate = xdoc.SelectSingleNode(".//EPSurvey/Summary/SurveyDate")?.InnerText ?? string.Empty;

            // The case-sensitive check maps status text containing vergunningsaanvraag to
            // Voorlopig, any other non-empty text to Definitief, and an absent or empty status to
            // empty. For example, a status of bestaande bouw gives Definitief.
            var status = xdoc.SelectSingleNode(".//EPSurvey/Summary/SurveyMethod/Status")?.InnerText ?? string.Empty;
            monitoringFile.CertificateStatus = status.Contains("vergunningsaanvraag")
                ? "Voorlopig"
                : !string.IsNullOrEmpty(status)
                    ? "Definitief"
                    : string.Empty;
        }

        /// <summary>
        /// In tailored-advice files, BAG and residence data come from ObjectLocationList, and name
        /// and address come from SoftwareSpecific.
        /// </summary>
        private static void GetMonitoringFilePropertiesTailoredAdvice(string directory, MonitoringFile monitoringFile)
        {
            var fileName = Path.Combine(directory, monitoringFile.File);
            var xdoc = new XmlDocument();
            using (var reader = new StreamReader(fileName, Encoding.UTF8))
            {
                xdoc.Load(reader);
            }

            // Without ObjectLocationList, the BAG fields and ResidenceObjects are left as they
            // were.
            var objectLocationList = xdoc.SelectSingleNode(".//ObjectLocationList");
            if (objectLocationList != null)
            {
                // Both helpers add to ResidenceObjects rather than set it, so reading the same
                // entry twice accumulates the count.
                GetResidenceObjectsProperties(monitoringFile, objectLocationList);
                GetBagIdProperties(monitoringFile, objectLocationList);
            }

            var softwareSpecific = xdoc.SelectSingleNode(".//SoftwareSpecific");
            if (softwareSpecific != null)
            {
                // When SoftwareSpecific exists but has no Name, Name is overwritten with an empty
                // string.
                monitoringFile.Name = softwareSpecific.SelectSingleNode(".//Name")?.InnerText ?? string.Empty;
                var zipCode = softwareSpecific.SelectSingleNode(".//ZipCode")?.InnerText ?? string.Empty;
                var houseNumber = softwareSpecific.SelectSingleNode(".//Number")?.InnerText ?? string.Empty;
                var letter = softwareSpecific.SelectSingleNode(".//Letter")?.InnerText ?? string.Empty;
                var addition = softwareSpecific.SelectSingleNode(".//Addition")?.InnerText ?? string.Empty;
                monitoringFile.ZipCodeHouseNumber = CombineZipCodeWithHouseNumber(zipCode, houseNumber, letter, addition);
            }
        }

        private static void GetResidenceObjectsProperties(MonitoringFile monitoringFile, XmlNode objectLocationList)
        {
            // The first BAGResidenceId becomes the entry's main id, or empty if there is none.
            monitoringFile.BagResidenceId = objectLocationList.SelectSingleNode($"{BagResidenceNodePath}{BagResidenceIdTag}")?.InnerText ?? string.Empty;
            
            var objectLocations = objectLocationList.SelectNodes($"{BagResidenceNodePath}{BagResidenceIdTag}");
            if (objectLocations == null)
            {
                return;
            }
            
            // This adds the number of BAGResidenceId nodes. For example, ids A, B, A give a count
            // of 3 and add only B to the collection: later ids equal to the main one are skipped,
            // but repeats of other ids are each added.
            monitoringFile.ResidenceObjects += objectLocations.Count;
            if (monitoringFile.ResidenceObjects > 1)
            {
                foreach (var objectLocation in objectLocations.Cast<XmlNode>().Skip(1))
                {
                    if (objectLocation.InnerText != monitoringFile.BagResidenceId)
                    {
                        monitoringFile.ResidenceObjectCollection.Add(new ResidenceObject {BagResidenceId = objectLocation.InnerText});
                    }
                }
            }
        }

        private static void GetBagIdProperties(MonitoringFile monitoringFile, XmlNode objectLocationList)
        {
            // The building id is looked up under the BAGResidence path, while berth and pitch ids
            // sit directly under BAGIdentification.
            monitoringFile.BagBuildingId = objectLocationList.SelectSingleNode($"{BagResidenceNodePath}{BagBuildingIdTag}")?.InnerText ?? string.Empty;
            monitoringFile.BagBerthId = objectLocationList.SelectSingleNode($"{BagIdentificationNodePath}{BagBerthIdTag}")?.InnerText ?? string.Empty;
            monitoringFile.BagPitchId = objectLocationList.SelectSingleNode($"{BagIdentificationNodePath}{BagPitchIdTag}")?.InnerText ?? string.Empty;
            // A berth or pitch id adds exactly one residence object, even when both are present.
            if (monitoringFile.BagBerthId.Length > 0 || monitoringFile.BagPitchId.Length > 0)
            {
                monitoringFile.ResidenceObjects++;
            }
        }

        /// <summary>
        /// Returns false only when there is no MainBuilding, which keeps the caller from saving. A
        /// reply that matches no location still produces a response and returns true.
        /// </summary>
        private static bool MakeXmlDocumentTraditional(XmlDocument xdoc, MonitoringFile monitoringFile)
        {
            var mainBuildingNode = xdoc.SelectSingleNode($".//{MainBuildingNodeTag}");
            if (mainBuildingNode == null)
            {
                return false;
            }
            
            // The reply is parsed once and shared by the main building and every reference
            // building. Malformed JSON throws JsonReaderException here unwrapped, unlike the
            // tailored path.
            var rootToken = JObject.Parse(monitoringFile.JsonResponseContent);
            var buildingRegistrationResponse = CreateResponseTraditional(mainBuildingNode, rootToken, monitoringFile.CertificateStatus);
            if (buildingRegistrationResponse != null)
            {
                monitoringFile.XmlResponses.Add(buildingRegistrationResponse);
            }

            // Only direct ReferenceBuilding children of the first ReferenceBuildingList are
            // processed.
            var referenceBuildingVboList = xdoc.SelectSingleNode($".//{ReferenceBuildingListNodeTag}")?.SelectNodes($"./{ReferenceBuildingNodeTag}");
            if (referenceBuildingVboList != null)
            {
                foreach (XmlNode referenceBuilding in referenceBuildingVboList)
                {
                    buildingRegistrationResponse = CreateResponseTraditional(referenceBuilding, rootToken, monitoringFile.CertificateStatus);
                    if (buildingRegistrationResponse != null)
                    {
                        monitoringFile.XmlResponses.Add(buildingRegistrationResponse);
                        // Only reference buildings count toward RegisteredReferenceBuildings; the
                        // main building's response is added without it.
                        monitoringFile.RegisteredReferenceBuildings++;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Returns false when the file has no TAObject; otherwise one response is attached to the
        /// first TAObject.
        /// </summary>
        private static bool MakeXmlDocumentTailoredAdvice(XmlDocument xdoc, MonitoringFile monitoringFile)
        {
            var taObjectNode = xdoc.SelectSingleNode($".//{TaObjectNodeTag}");
            if (taObjectNode == null)
            {
                return false;
            }
            
            JObject rootToken;
            try
            {
                rootToken = JObject.Parse(monitoringFile.JsonResponseContent);
            }
            catch (Newtonsoft.Json.JsonReaderException)
            {
                // A reply that is not valid JSON is rethrown with the raw reply text in the
                // message, so the user can pass it on.
                throw new InvalidOperationException($"There is something wrong with the response from EP-Online. Note the response and contact us.\n\nResponse: {monitoringFile.JsonResponseContent}");
            }
            
            var objectRegistrationResponse = CreateResponseTailoredAdvice(taObjectNode, rootToken);
            if (objectRegistrationResponse != null)
            {
                monitoringFile.XmlResponses.Add(objectRegistrationResponse);
            }

            return true;
        }

        /// <summary>
        /// The first direct EPOnlineResponse child is removed before anything else, so rewriting
        /// replaces the old reply instead of adding a second one. The removal stands even when the
        /// method then returns null.
        /// </summary>
        internal static EpOnlineResponse CreateResponseTraditional(XmlNode node, JToken response, string certificateStatus)
        {
            var epOnlineResponseNode = node.SelectSingleNode(EpOnlineResponseNodeTag);
            if (epOnlineResponseNode != null)
            {
                node.RemoveChild(epOnlineResponseNode);
            }
            // The whole JSON reply is mapped onto JsonRegistrationResponse; a null result leaves
            // the node without any response child.
            var jsonResponse = response.ToObject<JsonRegistrationResponse>();
            if (jsonResponse == null)
            {
                return null;
            }

            // Only a direct ObjectLocation child counts; without one, no response node is written
            // and null is returned.
            var objectLocationNode = node.SelectSingleNode($"./{ObjectLocationNodeTag}");
            if (objectLocationNode == null)
            {
                return null;
            }

            // The element's XML is written to a memory stream and rewound so XmlSerializer can
            // rebuild it as a typed ObjectLocation.
            using (var stream = new MemoryStream())
            {
                using (var writer = new StreamWriter(stream))
                {
                    writer.Write(objectLocationNode.OuterXml);
                    writer.Flush();
                    stream.Position = 0;
                    var xmlSerializer = new XmlSerializer(typeof(ObjectLocation));
                    // If deserialization yields no ObjectLocation, all three matchers return false
                    // and the response carries only the time and certificate number.
                    var epOnlineResponse = ConvertJsonResponseTraditional(xmlSerializer.Deserialize(stream) as ObjectLocation, jsonResponse, certificateStatus);
                    CreateEPOnlineResponseNode(node, epOnlineResponse);
                    return epOnlineResponse;
                }
            }
        }

        /// <summary>
        /// No location matching happens here; the response holds only the registration time and
        /// registration number.
        /// </summary>
        private static EpOnlineResponse CreateResponseTailoredAdvice(XmlNode node, JToken response)
        {
            var epOnlineResponseNode = node.SelectSingleNode(EpOnlineResponseNodeTag);
            if (epOnlineResponseNode != null)
            {
                node.RemoveChild(epOnlineResponseNode);
            }
            var jsonResponse = response.ToObject<JsonRegistrationResponse>();
            if (jsonResponse == null)
            {
                return null;
            }

            var epOnlineResponse = ConvertJsonResponseTailoredAdvice(jsonResponse);
            CreateEPOnlineResponseNode(node, epOnlineResponse);
            return epOnlineResponse;
        }
        
        internal static EpOnlineResponse ConvertJsonResponseTraditional(ObjectLocation objectLocation, JsonRegistrationResponse jsonRegistrationResponse, string certificateStatus)
        {
            var epOnlineResponse = new EpOnlineResponse
            {
                RegistratieTijdstip = jsonRegistrationResponse.RegistratieTijdstip,
                Certificaatnummer = jsonRegistrationResponse.Certificaatnummer
            };

            // The matchers are tried in order, and the first that finds a reply location supplies
            // the PDF id, provisional id and file name. Without a match, only the time and
            // certificate number are set.
            if (!TryConvertJsonBagLocation(objectLocation, jsonRegistrationResponse, out var location)
                && !TryConvertJsonTpgLocation(objectLocation, jsonRegistrationResponse, out location)
                && !TryConvertJsonProvisionalIdLocation(objectLocation, jsonRegistrationResponse, out location))
            {
                return epOnlineResponse;
            }

            // For example, status Definitief and certificate 123 give the suffix " (Definitief
            // label 123)".
            var extraName = $" ({certificateStatus} label {epOnlineResponse.Certificaatnummer})";
            epOnlineResponse.PdfBestandId = location.PdfBestandId;
            // This stays null when the matched location has no provisional identification.
            epOnlineResponse.ProvisionalId = location.ProvisionalIdentification?.ProvisionalId;
            if (location.Postadres != null)
            {
                // A postal address wins over provisional identification for the name. For example,
                // postcode 1234AB, number 5, letter A, no addition and an empty building mark give
                // "1234AB-5-A- (Definitief label 123).pdf".
                epOnlineResponse.PdfBestandsnaam = $"{location.Postadres.Postcode}-{location.Postadres.Huisnummer}-{location.Postadres.Huisletter}{location.Postadres.Huisnummertoevoeging}-{location.Postadres.Gebouwaanduiding}{extraName}.pdf";
            }
            else if (location.ProvisionalIdentification != null)
            {
                epOnlineResponse.PdfBestandsnaam = $"{location.ProvisionalIdentification.ProjectName}-{location.ProvisionalIdentification.ProjectObject}{extraName}.pdf";
            }
            return epOnlineResponse;
        }

        internal static EpOnlineResponse ConvertJsonResponseTailoredAdvice(JsonRegistrationResponse jsonRegistrationResponse)
        {
            return new EpOnlineResponse
            {
                RegistratieTijdstip = jsonRegistrationResponse.RegistratieTijdstip,
                Registratienummer = jsonRegistrationResponse.Registratienummer
            };
        }

        /// <summary>
        /// The response is serialized as a new last child of the node. The single empty namespace
        /// entry stops the serializer from writing xsi and xsd namespace declarations.
        /// </summary>
        internal static void CreateEPOnlineResponseNode(XmlNode node, EpOnlineResponse epOnlineResponse)
        {
            var xmlns = new XmlSerializerNamespaces(new[] { XmlQualifiedName.Empty });
            using (var writer = node.CreateNavigator().AppendChild())
            {
                var serializer = new XmlSerializer(typeof(EpOnlineResponse));
                writer.WriteWhitespace(string.Empty);
                serializer.Serialize(writer, epOnlineResponse, xmlns);
                // The appended nodes are committed to the document when this writer closes.
                writer.Close();
            }
        }

        /// <summary>
        /// Joins the non-empty parts: number and letter each follow with a space, and the addition
        /// follows a hyphen. For example, 1234AB, 5, A, 2 gives "1234AB 5 A-2"; only an addition of
        /// 2 gives "-2"; all parts empty give empty.
        /// </summary>
        internal static string CombineZipCodeWithHouseNumber(string zipCode, string houseNumber, string letter, string addition)
        {
            var combination = zipCode;
            if (!string.IsNullOrEmpty(houseNumber))
            {
                if (!string.IsNullOrEmpty(combination))
                {
                    combination = $"{combination} {houseNumber}";
                }
                else
                {
                    combination = houseNumber;
                }
            }
            if (!string.IsNullOrEmpty(letter))
            {
                if (!string.IsNullOrEmpty(combination))
                {
                    combination = $"{combination} {letter}";
                }
                else
                {
                    combination = letter;
                }
            }
            if (!string.IsNullOrEmpty(addition))
            {
                if (!string.IsNullOrEmpty(combination))
                {
                    combination = $"{combination}-{addition}";
                }
                else
                {
                    combination = $"-{addition}";
                }
            }
            return combination;
        }

        /// <summary>
        /// A berth id is tried first, then a pitch id, then the residence id, each compared after
        /// stripping leading zeros, so 0001 in the file matches 1 in the reply. A berth or pitch id
        /// with no match returns false without trying the residence id.
        /// </summary>
        private static bool TryConvertJsonBagLocation(ObjectLocation objectLocation, JsonRegistrationResponse jsonRegistrationResponse, out JsonObjectLocatie location)
        {
            location = null;
            if (objectLocation?.BagIdentification == null)
            {
                return false;
            }

            if (!string.IsNullOrEmpty(objectLocation.BagIdentification.LigplaatsId))
            {
                location = jsonRegistrationResponse.ObjectLocaties.FirstOrDefault(l => l.BagIdentificatie.LigplaatsIds.Contains(objectLocation.BagIdentification.LigplaatsId.TrimStart('0')));
                return location != null;
            }

            if (!string.IsNullOrEmpty(objectLocation.BagIdentification.StandplaatsId))
            {
                location = jsonRegistrationResponse.ObjectLocaties.FirstOrDefault(l => l.BagIdentificatie.StandplaatsIds.Contains(objectLocation.BagIdentification.StandplaatsId.TrimStart('0')));
                return location != null;
            }

            location = jsonRegistrationResponse.ObjectLocaties.FirstOrDefault(l => l.BagIdentificatie.VerblijfsobjectIds.Contains(objectLocation.BagIdentification.ObjectId.TrimStart('0')));
            if (location == null)
            {
                return false;
            }

            // When the file's building id is not among the reply's building ids, a non-empty
            // building mark in the reply moves into PandIds and is cleared. This keeps it out of
            // the PDF name built later.
            if (!string.IsNullOrEmpty(objectLocation.BagIdentification.PandId) && !location.BagIdentificatie.PandIds.Contains(objectLocation.BagIdentification.PandId.TrimStart('0')))
            {
                if (!string.IsNullOrEmpty(location.Postadres.Gebouwaanduiding))
                {
                    location.BagIdentificatie.PandIds = new List<string> { location.Postadres.Gebouwaanduiding };
                    location.Postadres.Gebouwaanduiding = string.Empty;
                }
            }
            return true;
        }

        private static bool TryConvertJsonTpgLocation(ObjectLocation objectLocation, JsonRegistrationResponse jsonRegistrationResponse, out JsonObjectLocatie location)
        {
            location = null;

            // Without a postcode in the file's TPG identification, matching moves on to the
            // provisional matcher.
            if (string.IsNullOrEmpty(objectLocation?.TpgIdentification?.Postcode))
            {
                return false;
            }

            // Postcode and house number must match, and so must each of letter, addition and
            // building mark that the reply fills in. Null address fields in the reply throw.
            location = jsonRegistrationResponse.ObjectLocaties.FirstOrDefault(l =>
                l.Postadres.Postcode.Equals(objectLocation.TpgIdentification.Postcode) &&
                l.Postadres.Huisnummer.Equals(objectLocation.TpgIdentification.Huisnummer) &&
                (string.IsNullOrEmpty(l.Postadres.Huisletter) ||
                 l.Postadres.Huisletter.Equals(objectLocation.TpgIdentification.Huisletter)) &&
                (string.IsNullOrEmpty(l.Postadres.Huisnummertoevoeging) ||
                 l.Postadres.Huisnummertoevoeging.Equals(objectLocation.TpgIdentification.Toevoeging)) &&
                (string.IsNullOrEmpty(l.Postadres.Gebouwaanduiding) ||
                 l.Postadres.Gebouwaanduiding.Equals(objectLocation.TpgIdentification.Volgnummer)));

            return location != null;
        }

        private static bool TryConvertJsonProvisionalIdLocation(ObjectLocation objectLocation, JsonRegistrationResponse jsonRegistrationResponse, out JsonObjectLocatie location)
        {
            location = null;

            // This matcher is skipped only when the project name, object name and provisional id
            // are all empty.
            if (string.IsNullOrEmpty(objectLocation?.ProvisionalIdentification?.Projectnaam) &&
                string.IsNullOrEmpty(objectLocation?.ProvisionalIdentification?.Objectnaam) &&
                string.IsNullOrEmpty(objectLocation?.ProvisionalIdentification?.ProvisionalId))
            {
                return false;
            }

            // Matching by provisional id comes first, then by project and object name together.
            // The reply uses ProjectName and ProjectObject, while the file uses Projectnaam and
            // Objectnaam.
            location = jsonRegistrationResponse.ObjectLocaties.FirstOrDefault(l => l.ProvisionalIdentification.ProvisionalId.Equals(objectLocation.ProvisionalIdentification.ProvisionalId))
                       ?? jsonRegistrationResponse.ObjectLocaties.FirstOrDefault(l => l.ProvisionalIdentification.ProjectName.Equals(objectLocation.ProvisionalIdentification.Projectnaam) &&
                                                                                      l.ProvisionalIdentification.ProjectObject.Equals(objectLocation.ProvisionalIdentification.Objectnaam));

            return location != null;
        }
    }
}
