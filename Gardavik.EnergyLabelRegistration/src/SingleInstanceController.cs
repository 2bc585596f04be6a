/*
 * Runs the WinForms application as a single instance through the Visual Basic application
 * framework, so a later launch only brings the existing main form to the front. Startup hooks the
 * app-domain and UI-thread exception events, and the framework's own unhandled-exception override
 * also reports. Each route goes through HandleUnhandledException, which logs the fault and shows a
 * topmost error dialog before the app exits.
 */
namespace Gardavik.EnergyLabelRegistration
{
   using System;
   using System.Threading;
   using System.Windows.Forms;

   using log4net;

   using Microsoft.VisualBasic.ApplicationServices;

   using Gardavik.EnergyLabelRegistration.Config;
   using Gardavik.EnergyLabelRegistration.Views.MainForm;

   public class SingleInstanceController : WindowsFormsApplicationBase
   {
      #region Static Fields
      private static readonly FormSizeContext        SizeContext = new FormSizeContext();
      private static readonly ILog                   Logger      = LogManager.GetLogger(typeof(SingleInstanceController));
      #endregion

      #region Constructors
      public SingleInstanceController()
      {
         // Makes the framework send later launches to OnStartupNextInstance instead of opening a
         // second copy.
         this.IsSingleInstance = true;
      }
      #endregion

      #region Methods
      protected override bool OnStartup(StartupEventArgs eventArgs)
      {
         // Handlers are attached before base startup, so faults during main form creation are also
         // reported.
         AppDomain.CurrentDomain.UnhandledException += CurrentDomainOnUnhandledException;
         Application.ThreadException += this.ApplicationOnThreadException;
         return base.OnStartup(eventArgs);
      }

      protected override void OnCreateMainForm()
      {
         base.OnCreateMainForm();
         // Replaces whatever form the base call set; the value returned by SizeContext.AddForm
         // becomes the main form.
         this.MainForm = SizeContext.AddForm(new EnergyLabelRegistrationMainForm());
      }

      protected override void OnStartupNextInstance(StartupNextInstanceEventArgs eventArgs)
      {
         base.OnStartupNextInstance(eventArgs);
         // The type pattern skips the raise when MainForm is unset or of another type.
         if (this.MainForm is EnergyLabelRegistrationMainForm mainForm)
         {
            mainForm.BringToFront();
         }
      }

      private void ApplicationOnThreadException(object sender, ThreadExceptionEventArgs eventArgs)
      {
         try
         {
            HandleUnhandledException(eventArgs.Exception);
         }
         catch
         {
         }
         finally
         {
            // Exit runs even if reporting fails, and the empty catch keeps a second exception from
            // escaping the handler.
            Application.Exit();
         }
      }

      protected override bool OnUnhandledException(Microsoft.VisualBasic.ApplicationServices.UnhandledExceptionEventArgs eventArgs)
      {
         try
         {
            HandleUnhandledException(eventArgs.Exception);
         }
         catch
         {
         }
         finally
         {
            // Tells the framework to close the app after the report, whether or not reporting
            // succeeded.
            eventArgs.ExitApplication = true;
         }

         return base.OnUnhandledException(eventArgs);
      }

      private static void CurrentDomainOnUnhandledException(object sender, System.UnhandledExceptionEventArgs e)
      {
         try
         {
            // A non-Exception object gives null here, so e.Message in ShowExceptionDialog throws
            // and the fallback dialog is shown.
            HandleUnhandledException(e.ExceptionObject as Exception);
         }
         catch
         {
         }
         finally
         {
            Application.Exit();
         }
      }

      internal static void HandleUnhandledException(Exception exception)
      {
         try
         {
            LogFatalException(exception);
            ShowExceptionDialog(exception);
         }
         catch (Exception)
         {
            try
            {
               // Reached when the detailed dialog fails, since LogFatalException swallows its own
               // errors.
               MessageBox.Show(new Form {TopMost = true},
                               Properties.Resources.UnhandledExceptionUnloggedMessage,
                               Properties.Resources.CaptionError,
                               MessageBoxButtons.OK,
                               MessageBoxIcon.Error);
            }
            catch
            {
            }
         }
      }

      private static void LogFatalException(Exception ex)
      {
         try
         {
            Logger.Fatal("An error occurred causing Assets to shutdown.", ex);
         }
         catch
         {
         }
      }

      private static void ShowExceptionDialog(Exception e)
      {
         // The exception message follows the resource text after one blank line.
         MessageBox.Show(new Form {TopMost = true},
                         Properties.Resources.ErrorMessage + Environment.NewLine + Environment.NewLine + e.Message,
                         Properties.Resources.Notification,
                         MessageBoxButtons.OK,
                         MessageBoxIcon.Error);
      }
      #endregion
   }
}
