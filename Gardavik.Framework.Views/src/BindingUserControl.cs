using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows.Forms;
using Gardavik.Framework.Presenters;

namespace Gardavik.Framework.Views
{
    /// <summary>
    /// Base of the user controls: the presenter initializes the view when the control loads and
    /// is disposed with the control.
    /// </summary>
    public class BindingUserControl : UserControl
    {
        public IPresenter Presenter { get; set; }

        /// <summary>
        /// Each value of the enum, in declaration order, with its Display name (the member name
        /// when it has none).
        /// </summary>
        public static List<KeyValuePair<T, string>> GetKeyValueListOfEnum<T>() where T : struct, Enum
        {
            return Enum.GetValues(typeof(T)).Cast<T>()
                .Select(value => new KeyValuePair<T, string>(value,
                    typeof(T).GetField(value.ToString()).GetCustomAttributes(typeof(DisplayAttribute), false).Cast<DisplayAttribute>().FirstOrDefault()?.GetName() ?? value.ToString()))
                .ToList();
        }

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
