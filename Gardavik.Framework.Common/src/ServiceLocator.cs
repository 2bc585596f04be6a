namespace Gardavik.Framework.Common
{
	/// <summary>
	/// Holds the one service container of the program.
	/// </summary>
	public static class ServiceLocator
	{
		public static ServiceContainer Container { get; } = new ServiceContainer();
	}
}
