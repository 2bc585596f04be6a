using System;

namespace Gardavik.Framework.Utils
{
    public static class Web
    {
        public static bool UrlIsValid(string url)
        {
            Uri uriResult;
            // Relative addresses and schemes other than http or https are rejected.
            bool result = Uri.TryCreate(url, UriKind.Absolute, out uriResult)
                && (uriResult.Scheme == Uri.UriSchemeHttp || uriResult.Scheme == Uri.UriSchemeHttps);
            return result;
        }

    }

}
