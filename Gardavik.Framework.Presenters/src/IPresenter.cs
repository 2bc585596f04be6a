using System;

namespace Gardavik.Framework.Presenters
{
    /// <summary>
    /// What a form or control knows of its presenter: it initializes the view when it loads and
    /// is disposed with it.
    /// </summary>
    public interface IPresenter : IDisposable
    {
        void InitView();
    }
}
