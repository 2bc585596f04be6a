/*
 * Parses a JSON object string and returns the value of the named property, found at any depth, as
 * invariant-culture text.
 */
using System.Globalization;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace Gardavik.EnergyLabelRegistration.Utils.IO
{
    public static class JSonTools
    {
        public static string GetJSonValueByKey(this string json, string key, bool isUnique)
        {
            // With isUnique, a name occurring twice throws; otherwise the first match in document
            // order wins. A missing key gives null, and an object or array value makes the JValue
            // cast throw.
            return isUnique
                ? ((JValue)JObject.Parse(json).DescendantsAndSelf().OfType<JProperty>().SingleOrDefault(x => x.Name.Equals(key))?.Value)?.ToString(CultureInfo.InvariantCulture)
                : ((JValue)JObject.Parse(json).DescendantsAndSelf().OfType<JProperty>().FirstOrDefault(x => x.Name.Equals(key))?.Value)?.ToString(CultureInfo.InvariantCulture);
        }
    }
}
