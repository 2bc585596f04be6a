/*
 * Builds an observable list with one MonitoringEntry per XML file found directly in the given
 * directory. XmlTools fills each entry from its file, in tailored-advice or traditional mode.
 */
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using Gardavik.EnergyLabelRegistration.Model.General;

namespace Gardavik.EnergyLabelRegistration.Utils.IO
{
    public static class IoTools
    {
        public static ObservableCollection<MonitoringFile> GetMonitoringFileCollection(string directory, bool tailoredAdvice)
        {
            var fileCollection = new ObservableCollection<MonitoringFile>();
            foreach (var file in Directory.EnumerateFiles(directory, "*.xml", SearchOption.TopDirectoryOnly).Select(Path.GetFileName))
            {
                fileCollection.Add(new MonitoringFile { File = file });
                // Last() is the entry just added, so the file's properties land on it.
                XmlTools.GetMonitoringFileProperties(directory, fileCollection.Last(), tailoredAdvice);
            }
            return fileCollection;
        }
    }
}
