using System;
using System.Windows.Forms;
using Gardavik.Framework.Presenters;

namespace Gardavik.Framework.Views
{
    /// <summary>
    /// Base of the forms: the presenter initializes the view when the form loads and is disposed
    /// with the form.
    /// </summary>
    public class FormBase : Form
    {
        public IPresenter Presenter { get; set; }

        protected override void OnLoad(EventArgs e)
        {
            Presenter?.InitView();
            base.OnLoad(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Presenter?.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
