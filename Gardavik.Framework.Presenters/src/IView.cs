namespace Gardavik.Framework.Presenters
{
    /// <summary>
    /// A view that a presenter drives.
    /// </summary>
    public interface IView
    {
    }
}
