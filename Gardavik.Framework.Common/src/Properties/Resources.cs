/*
 * Each property fetches the string whose key equals the property name; a key absent from the
 * resources gives null.
 */
using System.Resources;

namespace Gardavik.Framework.Common.Properties
{
	/// <summary>
	/// The strings of Resources.resx.
	/// </summary>
	internal static class Resources
	{
		/// <summary>
		/// Lookups fail unless this base name matches the embedded resource's full name.
		/// </summary>
		private static readonly ResourceManager ResourceManager = new ResourceManager("Gardavik.Framework.Common.Properties.Resources", typeof(Resources).Assembly);

		internal static string FrameworkExceptionMessage => ResourceManager.GetString(nameof(FrameworkExceptionMessage));

		internal static string AdditionalExceptionAdvice => ResourceManager.GetString(nameof(AdditionalExceptionAdvice));

		internal static string ArgumentOutOfRangeNonNegativeRequired => ResourceManager.GetString(nameof(ArgumentOutOfRangeNonNegativeRequired));
	}
}
