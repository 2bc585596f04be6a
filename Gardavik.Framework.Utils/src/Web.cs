/*
 * Accepts only absolute URIs whose scheme is http or https.
 */
using System;

namespace Gardavik.Framework.Utils
{
    public static class Web
    {
        public static bool UrlIsValid(string url)
        {
            return Uri.TryCreate(url, UriKind.Absolute, out var uriResult)
                && (uriResult.Scheme == Uri.UriSchemeHttp || uriResult.Scheme == Uri.UriSchemeHttps);
        }

    }

}
