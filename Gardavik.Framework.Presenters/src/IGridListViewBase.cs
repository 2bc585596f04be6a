namespace Gardavik.Framework.Presenters
{
    /// <summary>
    /// A view that shows a list in a grid.
    /// </summary>
    public interface IGridListViewBase
    {
        void SetDataSource(object dataSource);

        void RefreshGridList();
    }
}
