using System.ComponentModel;

namespace Gardavik.Framework.Common
{
	public static class OperationInfoBase
	{
		/// <summary>
		/// True while a designer hosts the code, not when the program runs.
		/// </summary>
		public static bool IsInDesignMode => LicenseManager.UsageMode == LicenseUsageMode.Designtime;
	}
}
