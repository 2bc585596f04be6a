/*
 * Holds the view a presenter drives and refuses a null one. It records disposal so derived
 * presenters can call ValidateNonDisposedState, which throws ObjectDisposedException once
 * disposed.
 */
using System;

namespace Gardavik.Framework.Presenters
{
    /// <summary>
    /// Base of the presenters: holds the view and refuses work once disposed.
    /// </summary>
    public abstract class Presenter<TView> : IPresenter where TView : IView
    {
        private bool _disposed;

        protected Presenter(TView view)
        {
            if (view == null)
            {
                throw new ArgumentNullException(nameof(view));
            }

            View = view;
        }

        public TView View { get; }

        public abstract void InitView();

        protected void ValidateNonDisposedState()
        {
            if (_disposed)
            {
                throw new ObjectDisposedException(GetType().Name);
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Derived classes that override this must call it to set the flag that
        /// ValidateNonDisposedState checks.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            _disposed = true;
        }
    }
}
