/*
 * Starts the program and registers three objects in the shared service container: the command-line
 * settings, the EP-Online hosts and paths read from appSettings, and the manager with an empty
 * file collection. It then hands the command line to SingleInstanceController. The presenters
 * resolve these objects from the container, so they are registered before Run.
 */
namespace Gardavik.EnergyLabelRegistration
{
   using System;
   using System.Collections.ObjectModel;
   using System.Configuration;

   using log4net;
   using log4net.Config;

   using Gardavik.EnergyLabelRegistration.Config;
   using Gardavik.EnergyLabelRegistration.Model.General;
   using Gardavik.Framework.Common;
   using Gardavik.Framework.Utils;

   public static class Program
   {
      /// <summary>
      /// mono Gardavik.EnergyLabelRegistration.exe -directory folder [-tailoredAdvice]
      /// [-program GardavikProgramType] [-debug ApiHostUrl]
      /// </summary>
      [STAThread]
      public static void Main()
      {
         // Logging is configured first so that everything after it can log.
         XmlConfigurator.Configure(LogManager.GetRepository(typeof(Program).Assembly));

         // CommandLine skips the first argument, which is the program itself.
         var commandLine = Environment.GetCommandLineArgs();
         // Without -program the parent is Epa. A name is matched case-insensitively, and one that
         // names no GardavikProgramType makes Enum.Parse throw at startup.
         var program = CommandLine.GetValueByOption(commandLine, "program");
         ServiceLocator.Container.Register(new UserSettings
         {
            Directory = CommandLine.GetValueByOption(commandLine, "directory"),
            TailoredAdvice = CommandLine.HasOption(commandLine, "tailoredAdvice"),
            ParentProgram = program == null ? GardavikProgramType.Epa : (GardavikProgramType)Enum.Parse(typeof(GardavikProgramType), program, true),
            Debug = CommandLine.HasOption(commandLine, "debug"),
            DebugApiHostUrl = CommandLine.GetValueByOption(commandLine, "debug")
         });

         // A key missing from appSettings yields null for its property.
         var appSettings = ConfigurationManager.AppSettings;
         ServiceLocator.Container.Register(new ApplicationSettings
         {
            EpOnlineApiHostUrl = appSettings["EpOnlineApiHostUrl"],
            EpOnlineShadowApiHostUrl = appSettings["EpOnlineShadowApiHostUrl"],
            TokenEndpointPath = appSettings["TokenEndpointPath"],
            RegisterEnergyLabelEndpointPath = appSettings["RegisterEnergyLabelEndpointPath"],
            ExpandEnergyLabelEndpointPath = appSettings["ExpandEnergyLabelEndpointPath"],
            ReplaceEnergyLabelEndpointPath = appSettings["ReplaceEnergyLabelEndpointPath"],
            RelabelEnergyLabelEndpointPath = appSettings["RelabelEnergyLabelEndpointPath"],
            RegisterTailoredAdviceEndpointPath = appSettings["RegisterTailoredAdviceEndpointPath"],
            PdfEndpointPath = appSettings["PdfEndpointPath"],
            AttachmentEndpointPath = appSettings["AttachmentEndpointPath"]
         });

         // The collection starts empty; EpOnlinePresenter.InitView later replaces it with the
         // files of the folder.
         ServiceLocator.Container.Register<IEnergyLabelRegistrationManager>(new EnergyLabelRegistrationManager
         {
            EpOnlineData = new EpOnlineData {MonitoringFileCollection = new ObservableCollection<MonitoringFile>()}
         });

         new SingleInstanceController().Run(commandLine);
      }
   }
}
