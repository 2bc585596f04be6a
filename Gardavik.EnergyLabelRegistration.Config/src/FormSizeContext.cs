using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Gardavik.EnergyLabelRegistration.Config
{
    /// <summary>
    /// Keeps the size of the forms it tracks from one run to the next, in a small file per form
    /// in the user's application data folder.
    /// </summary>
    public class FormSizeContext
    {
        private readonly string _folder;

        public FormSizeContext() : this(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Gardavik", "EnergyLabelRegistration"))
        {
        }

        public FormSizeContext(string folder)
        {
            _folder = folder;
        }

        public Form AddForm(Form form)
        {
            var file = Path.Combine(_folder, form.Name + ".size");
            var parts = File.Exists(file) ? File.ReadAllText(file).Split(',') : new string[0];
            if (parts.Length == 2 && int.TryParse(parts[0], out var width) && int.TryParse(parts[1], out var height))
            {
                form.Size = new Size(width, height);
            }

            form.FormClosed += (sender, e) =>
            {
                var size = form.WindowState == FormWindowState.Normal ? form.Size : form.RestoreBounds.Size;
                Directory.CreateDirectory(_folder);
                File.WriteAllText(file, $"{size.Width},{size.Height}");
            };
            return form;
        }
    }
}
