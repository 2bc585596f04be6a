/*
 * Builds the program's real grid, enum lists and sign-in window and checks what a user would see
 * in them. Grid tests register user settings and a manager holding the monitoring files before the
 * grid control and its presenter are created and initialised, then read captions, hidden bands and
 * cell values from the resulting UltraGrid. The sign-in test starts a local EpOnline server, opens
 * the token window against it and pumps the message loop until the visitor receives the page text.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Forms;
using CefSharp;
using Gardavik.EnergyLabelRegistration.Config;
using Gardavik.EnergyLabelRegistration.Model.General;
using Gardavik.EnergyLabelRegistration.Presenters.MainForm;
using Gardavik.EnergyLabelRegistration.Views.MainForm;
using Gardavik.Framework.Views;
using Infragistics.Win.UltraWinGrid;
using Xunit;

namespace Gardavik.Tests
{
    /// <summary>
    /// The views under Xvfb, through the program's own controls.
    /// </summary>
    public class ViewTests
    {
        /// <summary>
        /// Settings and data are registered first so they are already in place when the control is
        /// built and InitView runs; Single() fails the test unless the control holds exactly one
        /// UltraGrid.
        /// </summary>
        private static UltraGrid ShowGrid(bool tailoredAdvice, params MonitoringFile[] files)
        {
            RegistrationTests.Set(new UserSettings { TailoredAdvice = tailoredAdvice });
            RegistrationTests.Set<IEnergyLabelRegistrationManager>(new EnergyLabelRegistrationManager { EpOnlineData = new EpOnlineData { MonitoringFileCollection = new ObservableCollection<MonitoringFile>(files) } });
            var control = new MonitoringFileGridUserControl();
            new MonitoringFileGridPresenter(control).InitView();
            return control.Controls.OfType<UltraGrid>().Single();
        }

        /// <summary>
        /// Only the top band is read, and captions come back in column order, so the expected
        /// arrays below also fix the column order.
        /// </summary>
        private static string[] Visible(UltraGrid grid) => grid.DisplayLayout.Bands[0].Columns.Where(x => !x.Hidden).Select(x => x.Header.Caption).ToArray();

        [Fact]
        public void TheGridShowsDutchCaptionsAndHidesTheColumnsOfTheMode()
        {
            // With tailored advice off, only the file's own columns show; the child band keeps a
            // single BagResidenceId column and the XmlResponses band stays hidden.
            var traditional = ShowGrid(false, new MonitoringFile { File = "a.xml", Name = "A", BagResidenceId = "1" });
            Assert.Equal(new[] { "Naam", "Postcode/Huisnummer", "Referenties", "Aangemeld", "Pdf", "Statuscode" }, Visible(traditional));
            Assert.True(traditional.DisplayLayout.Bands["XmlResponses"].Hidden);
            Assert.Equal("BagResidenceId", traditional.DisplayLayout.Bands[1].Columns.Single().Header.Caption);
            Assert.Equal("A", traditional.Rows[0].Cells["Name"].Value);

            var residence = new MonitoringFile { Name = "B", BagResidenceId = "1", BuildingAnnotation = "Oost" };
            residence.ResidenceObjectCollection.Add(new ResidenceObject { BagResidenceId = "2" });
            // With tailored advice on, the residence-object collection becomes a child band, which
            // gives the layout a band depth of 2.
            var tailored = ShowGrid(true, residence);
            Assert.Equal(new[] { "Naam", "Postcode/Huisnummer", "Id bag verblijfsobjecten", "Toelichting", "Verblijfsobject bag id", "Aangemeld", "Statuscode" }, Visible(tailored));
            Assert.Equal(2, tailored.DisplayLayout.MaxBandDepth);
            Assert.Equal("Id bag verblijfsobjecten", tailored.DisplayLayout.Bands[1].Columns.Single().Header.Caption);
        }

        [Fact]
        public void TheActionsHaveTheirDutchNames()
        {
            // The dictionary maps each action to its display text; its keys are the enum values.
            var names = BindingUserControl.GetKeyValueListOfEnum<RegistrationActionType>().ToDictionary(x => x.Key, x => x.Value);
            Assert.Equal("Registreren", names[RegistrationActionType.RegisterEnergyLabel]);
            Assert.Equal("Nieuw energielabel", names[RegistrationActionType.RelabelEnergyLabel]);
            Assert.Equal("PDF bestanden ophalen", names[RegistrationActionType.RetrievePdfFiles]);
            // Only three of the six names are checked by text; the count catches actions added or
            // dropped.
            Assert.Equal(6, names.Count);
        }

        [Fact]
        public async System.Threading.Tasks.Task TheSignInWindowHandsTheTextOfTheTokenPageToTheVisitor()
        {
            // Random.Next excludes its upper bound, so the port falls between 40000 and 49999.
            using (var server = new EpOnline.EpOnlineServer(new Random().Next(40000, 50000)))
            {
                RegistrationTests.Set(new ApplicationSettings { TokenEndpointPath = "/token" });
                var visitor = new TaskStringVisitor();
                var parent = new FakeEpOnlineView();
                using (var view = new RetrieveTokenView(parent, visitor, server.HostUrl))
                {
                    view.Show();
                    var waited = DateTime.Now;
                    // The loop ends once the visitor's task completes or after 20 seconds,
                    // whichever comes first.
                    while (!visitor.Task.IsCompleted && DateTime.Now - waited < TimeSpan.FromSeconds(20))
                    {
                        // The window's events run on this thread, so they are only processed while
                        // the loop pumps messages here.
                        Application.DoEvents();
                    }

                    Assert.Contains("\"access_token\":", await visitor.Task);
                    view.Close();
                }

                // This is checked after the view has been closed and disposed.
                Assert.True(parent.ExecuteEnabled);
            }
        }
    }
}
