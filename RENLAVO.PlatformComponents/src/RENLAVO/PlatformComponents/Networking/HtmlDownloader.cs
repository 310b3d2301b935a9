/*
 * Downloads a URL's content as a string with WebClient and logs its start at trace level. A null
 * URL, or any exception, gives a null result; exceptions are also logged as errors.
 */
using System;
using System.Net;
using System.Threading.Tasks;
using de.bravavex.vellania.dd.BaseComponents;

namespace RENLAVO.PlatformComponents.Networking
{
    public static class HtmlDownloader
    {
        public static async Task<string> DownloadHtmlAsync(string url)
        {
            try
            {
                if (url == null) return null;

                WebClient client = new WebClient();
                string result = await client.DownloadStringTaskAsync(url).ConfigureAwait(true);
                // Math.Min keeps Substring in range for short texts: a 40-character result logs
                // all 40 characters, and longer ones log the first 100.
                Logger.Trace("[HtmlDownloader.DownloadHtml] Downloaded HTML: " + result.Substring(0, Math.Min(100, result.Length)), null);
                client.Dispose();
                return result;
            }
            catch (Exception exception)
            {
                Logger.Error("[HtmlDownloader.DownloadHtml] Exception: " + exception.Message, exception);
                return null;
            }
        }
    }
}
