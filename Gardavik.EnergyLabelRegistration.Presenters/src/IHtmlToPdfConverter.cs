/*
 * Declares an asynchronous conversion that takes an HTML file path and returns a string.
 */
using System.Threading.Tasks;

namespace Gardavik.EnergyLabelRegistration.Presenters.MainForm
{
    public interface IHtmlToPdfConverter
    {
        Task<string> ConvertAsync(string htmlPath);
    }
}
