/*
 * Each property looks its string up by its own name through nameof, so renaming a property changes
 * the key; an unknown key gives null.
 */
namespace Gardavik.EnergyLabelRegistration.Properties
{
   using System.Resources;

   /// <summary>
   /// The strings of Resources.resx.
   /// </summary>
   internal static class Resources
   {
      /// <summary>
      /// The base name must match the embedded resource's full name, or every lookup fails.
      /// </summary>
      private static readonly ResourceManager ResourceManager = new ResourceManager("Gardavik.EnergyLabelRegistration.Properties.Resources", typeof(Resources).Assembly);

      internal static string UnhandledExceptionUnloggedMessage => ResourceManager.GetString(nameof(UnhandledExceptionUnloggedMessage));

      internal static string CaptionError => ResourceManager.GetString(nameof(CaptionError));

      internal static string ErrorMessage => ResourceManager.GetString(nameof(ErrorMessage));

      internal static string Notification => ResourceManager.GetString(nameof(Notification));
   }
}
