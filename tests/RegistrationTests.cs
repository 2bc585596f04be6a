/*
 * Integration tests that drive EpOnlinePresenter through FakeEpOnlineView against two in-process
 * EpOnlineServer instances, a main one and a shadow one. The constructor registers the application
 * settings and an empty data manager in the static ServiceLocator.Container through Set. Start
 * copies one example folder into a fresh temporary folder, registers the user settings, builds the
 * presenter and calls InitView. Each test then runs actions through the view's Execute and checks
 * the view, the shared EpOnlineData and the rewritten XML files. xUnit makes a new instance for
 * every test, and Dispose stops both servers and deletes the folder.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System.Xml;
using EpOnline;
using Gardavik.EnergyLabelRegistration.Config;
using Gardavik.EnergyLabelRegistration.Model.General;
using Gardavik.EnergyLabelRegistration.Presenters.MainForm;
using Gardavik.EnergyLabelRegistration.Views.MainForm;
using Gardavik.Framework.Common;
using Xunit;

namespace Gardavik.Tests
{
    /// <summary>
    /// The presenter as the program joins it: settings and data in ServiceLocator.Container, the
    /// example files in a folder of their own and the EP-Online stand-in in process.
    /// </summary>
    public sealed class RegistrationTests : IDisposable
    {
        /// <summary>
        /// This goes four levels up from the build output folder to the example folder beside the
        /// tests.
        /// </summary>
        private static readonly string ExampleFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "example");

        private readonly EpOnlineServer _server;
        private readonly EpOnlineServer _shadowServer;
        private readonly string _folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        private readonly FakeEpOnlineView _view = new FakeEpOnlineView();
        private readonly ApplicationSettings _settings;
        private EpOnlinePresenter _presenter;

        public RegistrationTests()
        {
            // The ports are picked at random between 20000 and 39999. The shadow server uses the
            // next port up.
            var port = new Random().Next(20000, 40000);
            _server = new EpOnlineServer(port);
            _shadowServer = new EpOnlineServer(port + 1);
            // Paths containing {0} are templates that are filled with an identifier for the PDF
            // and attachment calls.
            _settings = new ApplicationSettings
            {
                EpOnlineApiHostUrl = _server.HostUrl,
                EpOnlineShadowApiHostUrl = _shadowServer.HostUrl,
                TokenEndpointPath = "/token",
                RegisterEnergyLabelEndpointPath = "/api/energylabel/register",
                ExpandEnergyLabelEndpointPath = "/api/energylabel/expand",
                ReplaceEnergyLabelEndpointPath = "/api/energylabel/replace",
                RelabelEnergyLabelEndpointPath = "/api/energylabel/relabel",
                RegisterTailoredAdviceEndpointPath = "/api/tailoredadvice/register",
                PdfEndpointPath = "/api/pdf/{0}",
                AttachmentEndpointPath = "/api/tailoredadvice/{0}/attachment"
            };
            // The container outlives each test, so these calls replace whatever an earlier test
            // left there.
            Set(_settings);
            Set<IEnergyLabelRegistrationManager>(new EnergyLabelRegistrationManager { EpOnlineData = new EpOnlineData { MonitoringFileCollection = new ObservableCollection<MonitoringFile>() } });
        }

        /// <summary>
        /// This is resolved on every read, so it always gives the manager registered by this test's
        /// constructor.
        /// </summary>
        private static EpOnlineData Data => ServiceLocator.Container.Resolve<IEnergyLabelRegistrationManager>().EpOnlineData;

        public void Dispose()
        {
            _presenter?.Dispose();
            _server.Dispose();
            _shadowServer.Dispose();
            Directory.Delete(_folder, true);
        }

        /// <summary>
        /// Release comes first because Register refuses a type that is already registered. Release
        /// also disposes the old instance if this was its last registration.
        /// </summary>
        internal static void Set<T>(T instance)
        {
            ServiceLocator.Container.Release(typeof(T));
            ServiceLocator.Container.Register(instance);
        }

        private void Start(string exampleFolder, bool tailoredAdvice, bool debug = false)
        {
            // Each test calls Start once. The files are copied flat into the folder, and copying
            // onto an existing file would throw.
            Directory.CreateDirectory(_folder);
            foreach (var file in Directory.GetFiles(Path.Combine(ExampleFolder, exampleFolder)))
            {
                System.IO.File.Copy(file, Path.Combine(_folder, Path.GetFileName(file)));
            }

            // This is registered before the presenter is built, so InitView works on this folder
            // and this mode.
            Set(new UserSettings { Directory = _folder, TailoredAdvice = tailoredAdvice, Debug = debug });
            _presenter = new EpOnlinePresenter(_view, new CefSharpHtmlToPdfConverter());
            _presenter.InitView();
        }

        /// <summary>
        /// Single throws if the file is missing from the grid data or appears twice.
        /// </summary>
        private MonitoringFile File(string name) => Data.MonitoringFileCollection.Single(x => x.File == name);

        private XmlDocument Xml(string name)
        {
            var document = new XmlDocument();
            document.Load(Path.Combine(_folder, name));
            return document;
        }

        [Fact]
        public void StartReadsTheFolderAndOffersTheActionsOfTheMode()
        {
            Start("traditional", false);
            // Traditional mode offers five actions, and the first one is selected.
            Assert.Equal(new[] { RegistrationActionType.RegisterEnergyLabel, RegistrationActionType.ExpandEnergyLabel, RegistrationActionType.ReplaceEnergyLabel, RegistrationActionType.RelabelEnergyLabel, RegistrationActionType.RetrievePdfFiles }, _view.RegistrationActions);
            Assert.Equal(RegistrationActionType.RegisterEnergyLabel, _view.RegistrationAction);
            Assert.Same(Data.MonitoringFileCollection, _view.DataSource);
            Assert.True(_view.ShadowVisible);
            Assert.False(_view.LogOutVisible);
            // The fake view starts with ShadowChecked true, so the presenter hands it the shadow
            // server's URL.
            Assert.Equal(_shadowServer.HostUrl, _view.HostUrl);
            Assert.Equal(new[] { "BagResidenceId", "BagBuildingId", "BagBerthId", "BagPitchId", "ResidenceObjects" }, _view.HiddenColumns);
            Assert.Equal(1, _view.MaxBandDepth);

            var bagFile = File("Lindelaan12.xml");
            Assert.Equal("Rijwoningen Lindelaan", bagFile.Name);
            Assert.Equal("1234AB 12", bagFile.ZipCodeHouseNumber);
            Assert.Equal(2, bagFile.References);
            Assert.Equal(MonitoringFile.Definitive, bagFile.CertificateStatus);
            Assert.Equal("20250312", bagFile.SurveyDate);
            var postcodeFile = File("Stationsweg3.xml");
            Assert.Equal("9876ZY 3 B-2", postcodeFile.ZipCodeHouseNumber);
            Assert.Equal("Vleugel Oost", postcodeFile.BuildingAnnotation);
            Assert.Equal(MonitoringFile.Provisional, postcodeFile.CertificateStatus);
        }

        [Fact]
        public void TailoredAdviceStartShowsTheResidenceObjectsAndOneAction()
        {
            // Tailored mode offers a single action and no shadow switch, and no host URL reaches
            // the view here. The grid goes two bands deep, so the residence objects can be shown.
            Start("tailored", true, debug: true);
            Assert.Equal(new[] { RegistrationActionType.RegisterTailoredAdvice }, _view.RegistrationActions);
            Assert.False(_view.ShadowVisible);
            Assert.Null(_view.HostUrl);
            Assert.Equal(2, _view.MaxBandDepth);
            Assert.Equal(new[] { "References", "PdfsRetrieved", "BagBerthId", "BagPitchId", "BuildingAnnotation" }, _view.HiddenColumns);

            var file = File("Dorpsstraat5.xml");
            Assert.Equal("Maatwerkadvies Dorpsstraat 5", file.Name);
            Assert.Equal("5678CD 5 A", file.ZipCodeHouseNumber);
            Assert.Equal("0855010000005501", file.BagResidenceId);
            Assert.Equal("0855100000005500", file.BagBuildingId);
            Assert.Equal(2, file.ResidenceObjects);
            Assert.Equal("0855010000005502", file.ResidenceObjectCollection.Single().BagResidenceId);
        }

        [Fact]
        public async Task SignInStoresTheTokenLogOutAndTheShadowSwitchClearIt()
        {
            Start("traditional", false);
            // Retrieving PDFs with nothing registered still signs in, and the run ends as a
            // success.
            Assert.Equal(nameof(IEpOnlineView.RegistrationCompletedSuccessfully), await _view.Execute(RegistrationActionType.RetrievePdfFiles));
            Assert.False(string.IsNullOrEmpty(Data.JwtToken));
            // After sign-in, LoginDetails shows the host URL that the token came from.
            Assert.Equal(_shadowServer.HostUrl, _view.LoginDetails);
            Assert.True(_view.LogOutVisible);
            Assert.True(_view.ExecuteEnabled);

            // Logging out clears the token and the login details.
            _view.ClickLogOut();
            Assert.Null(Data.JwtToken);
            Assert.Equal(string.Empty, _view.LoginDetails);
            Assert.False(_view.LogOutVisible);

            // Signing in again and then switching the shadow box moves the view to the main
            // server. It also drops the token, so the next run must sign in again.
            await _view.Execute(RegistrationActionType.RetrievePdfFiles);
            _view.ClickShadow();
            Assert.Equal(_server.HostUrl, _view.HostUrl);
            Assert.Null(Data.JwtToken);
            Assert.False(_view.LogOutVisible);
        }

        [Fact]
        public async Task WithoutAHostUrlExecuteSignsNothingInAndIsUsableAgain()
        {
            Start("traditional", false, debug: true);
            // With debug on, no host URL reaches the view, so the fake's RetrieveToken ends the
            // run at once with that name.
            Assert.Equal(nameof(IEpOnlineView.RetrieveToken), await _view.Execute(RegistrationActionType.RegisterEnergyLabel));
            Assert.Null(Data.JwtToken);
            Assert.True(_view.ExecuteEnabled);
            // Nothing was sent, so every status code stays 0.
            Assert.All(Data.MonitoringFileCollection, x => Assert.Equal((HttpStatusCode)0, x.StatusCode));
        }

        [Fact]
        public async Task RegisterWritesTheRepliesIntoTheFilesAndSavesEachPdf()
        {
            Start("traditional", false);
            // Reference building 16 is known by its address alone and must not take number 12's reply.
            var lindelaan = Xml("Lindelaan12.xml");
            // The BAG identification of reference building 16 is removed, so only its address
            // identifies it.
            var bagIdentification = lindelaan.SelectSingleNode("//ReferenceBuilding[.//Number='16']//BAGIdentification");
            bagIdentification.ParentNode.RemoveChild(bagIdentification);
            lindelaan.Save(Path.Combine(_folder, "Lindelaan12.xml"));
            Assert.Equal(nameof(IEpOnlineView.RegistrationCompletedSuccessfully), await _view.Execute(RegistrationActionType.RegisterEnergyLabel));
            // The progress goes 50 and then 100: the two files take one step each.
            Assert.Equal(new[] { 50, 100 }, _view.Progress);
            Assert.Contains(_view.Calls, x => x.StartsWith("Geregistreerde certificaten: 2/2") && x.Contains("Geregistreerde referenties: 2/2"));

            var file = File("Lindelaan12.xml");
            Assert.True(file.Registered && file.Completed);
            Assert.Equal(HttpStatusCode.OK, file.StatusCode);
            Assert.Equal(2, file.RegisteredReferenceBuildings);
            // Three PDFs: two are for reference buildings 14 and 16, and both carry the main
            // building's certificate number.
            Assert.Equal(3, file.PdfsRetrieved);
            var document = Xml("Lindelaan12.xml");
            var certificaatnummer = document.SelectSingleNode("//MainBuilding/EPOnlineResponse/certificaatnummer").InnerText;
            Assert.Equal(2, document.SelectNodes($"//ReferenceBuilding/EPOnlineResponse[certificaatnummer='{certificaatnummer}']").Count);
            foreach (XmlNode pdfName in document.SelectNodes("//EPOnlineResponse/pdfBestandsnaam"))
            {
                Assert.StartsWith("%PDF-", System.IO.File.ReadAllText(Path.Combine(_folder, pdfName.InnerText)));
            }

            Assert.True(System.IO.File.Exists(Path.Combine(_folder, $"1234AB-14-- (Definitief label {certificaatnummer}).pdf")));
            Assert.True(System.IO.File.Exists(Path.Combine(_folder, $"1234AB-16-- (Definitief label {certificaatnummer}).pdf")));
            // In the PDF name, the addition "B-2" becomes "B2" and the building annotation
            // follows. The first 42 characters run up to the certificate number.
            Assert.Equal("9876ZY-3-B2-Vleugel Oost (Voorlopig label ", Xml("Stationsweg3.xml").SelectSingleNode("//MainBuilding/EPOnlineResponse/pdfBestandsnaam").InnerText.Substring(0, 42));

            // Registered files are not sent again.
            Assert.Equal(nameof(IEpOnlineView.RegistrationCompletedSuccessfully), await _view.Execute(RegistrationActionType.ReplaceEnergyLabel));
            // The certificate number is unchanged, which shows the file was not sent again with
            // the Replace action.
            Assert.Equal(certificaatnummer, Xml("Lindelaan12.xml").SelectSingleNode("//MainBuilding/EPOnlineResponse/certificaatnummer").InnerText);
        }

        [Fact]
        public async Task AFailedReplyIsKeptAndEndsInTheFailureQuestion()
        {
            Start("traditional", false);
            // The server answers Expand for this file with Conflict. Its reply is kept on the
            // file, but nothing is written into the XML.
            Assert.Equal(nameof(IEpOnlineView.RegistrationFailedOpenLogFile), await _view.Execute(RegistrationActionType.ExpandEnergyLabel));
            var file = File("Lindelaan12.xml");
            Assert.False(file.Registered || file.Completed);
            Assert.Equal(HttpStatusCode.Conflict, file.StatusCode);
            Assert.Contains("eerdere registratie", file.JsonResponseContent);
            Assert.Contains("Registratie niet gelukt.", _view.Calls);
            Assert.Null(Xml("Lindelaan12.xml").SelectSingleNode("//EPOnlineResponse"));
        }

        [Fact]
        public async Task RelabelStopsBeforeSendingWhenAStatusOrSurveyDateDoesNotAllowIt()
        {
            Start("traditional", false);
            // With an empty certificate status on one file, the relabel stops with the provisional
            // warning before anything is sent.
            File("Stationsweg3.xml").CertificateStatus = string.Empty;
            Assert.Equal(nameof(IEpOnlineView.RelabelCertificateStatusProvisionalWarning), await _view.Execute(RegistrationActionType.RelabelEnergyLabel));
            File("Stationsweg3.xml").CertificateStatus = MonitoringFile.Provisional;
            // A survey date ten years and one day back is refused as expired. Exactly ten years
            // back (today minus 10 years) is accepted further down.
            File("Lindelaan12.xml").SurveyDate = DateTime.Today.AddYears(-10).AddDays(-1).ToString("yyyyMMdd");
            Assert.Equal(nameof(IEpOnlineView.RelabelDateExpiredWarning), await _view.Execute(RegistrationActionType.RelabelEnergyLabel));
            Assert.All(Data.MonitoringFileCollection, x => Assert.Equal((HttpStatusCode)0, x.StatusCode));

            // A relabel acts on an earlier registration of the same object.
            File("Lindelaan12.xml").SurveyDate = DateTime.Today.AddYears(-10).ToString("yyyyMMdd");
            await _view.Execute(RegistrationActionType.RegisterEnergyLabel);
            var registered = Xml("Lindelaan12.xml").SelectSingleNode("//MainBuilding/EPOnlineResponse/certificaatnummer").InnerText;
            // Registered is cleared so the relabel sends the file again. The new certificate
            // number replaces the old one, and only one response node remains.
            File("Lindelaan12.xml").Registered = false;
            Assert.Equal(nameof(IEpOnlineView.RegistrationCompletedSuccessfully), await _view.Execute(RegistrationActionType.RelabelEnergyLabel));
            Assert.NotEqual(registered, Xml("Lindelaan12.xml").SelectSingleNode("//MainBuilding/EPOnlineResponse/certificaatnummer").InnerText);
            Assert.Single(Xml("Lindelaan12.xml").SelectNodes("//MainBuilding/EPOnlineResponse"));
        }

        [Fact]
        public async Task RetrievePdfFilesFetchesWhatAFailedDownloadLeft()
        {
            Start("traditional", false);
            // _settings is the same instance that is registered in the container, so this change
            // sends the PDF downloads to a path that fails while the registration itself succeeds.
            _settings.PdfEndpointPath = "/api/missing/{0}";
            Assert.Equal(nameof(IEpOnlineView.RegistrationCompletedSuccessfullyPdfFailed), await _view.Execute(RegistrationActionType.RegisterEnergyLabel));
            Assert.Contains("Registratie gelukt. Geen PDF gedownloaded.", _view.Calls);
            // No PDF was saved, so the file stays incomplete.
            Assert.Equal(0, Data.PdfCount());
            Assert.False(File("Lindelaan12.xml").Completed);

            _settings.PdfEndpointPath = "/api/pdf/{0}";
            Assert.Equal(nameof(IEpOnlineView.RegistrationCompletedSuccessfully), await _view.Execute(RegistrationActionType.RetrievePdfFiles));
            // Four PDFs: three for Lindelaan 12 and one for Stationsweg 3.
            Assert.Equal(4, Data.PdfCount());
            Assert.Equal(4, Directory.GetFiles(_folder, "*.pdf").Length);
        }

        [Fact]
        public async Task TailoredAdviceIsRegisteredWithItsReportAsAttachment()
        {
            Start("tailored", true);
            Assert.Equal(nameof(IEpOnlineView.RegistrationCompletedSuccessfully), await _view.Execute(RegistrationActionType.RegisterTailoredAdvice));
            var file = File("Dorpsstraat5.xml");
            Assert.Equal(HttpStatusCode.OK, file.BijlageStatusCode);
            var registratienummer = Xml("Dorpsstraat5.xml").SelectSingleNode("//TAObject/EPOnlineResponse/registratienummer").InnerText;
            Assert.Contains(registratienummer, file.BijlageResponseContent);
            // The attachment is held by whichever server the token came from. An empty main-server
            // list means the shadow server received it.
            var attachment = System.Text.Encoding.ASCII.GetString(_server.Attachments.Count == 0 ? _shadowServer.Attachments[registratienummer] : _server.Attachments[registratienummer]);
            Assert.StartsWith("%PDF-", attachment);
            // The attachment text contains a PDF text-show operator holding the report's expected
            // label.
            Assert.Contains("(Verwacht energielabel na de maatregelen: B) Tj", attachment);

            // Without its report the attachment fails, the registration stands.
            System.IO.File.Delete(Path.Combine(_folder, "Dorpsstraat5.html"));
            // Registered is cleared so the advice is sent again. Without the HTML report the
            // attachment fails and the run ends as PdfFailed, while the registration still
            // succeeds.
            file.Registered = false;
            Assert.Equal(nameof(IEpOnlineView.RegistrationCompletedSuccessfullyPdfFailed), await _view.Execute(RegistrationActionType.RegisterTailoredAdvice));
            Assert.True(file.Registered);
        }
    }
}
