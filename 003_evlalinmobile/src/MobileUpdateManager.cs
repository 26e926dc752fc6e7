/*
 * Fetches the latest mobile release version as plain text from the update service at BaseUrl, with
 * a 30 second timeout. A wrong status or media type is shown to the user as a message and yields
 * an empty string.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace evlalin.mobile
{
    public static class MobileUpdateManager
    {
        public static string BaseUrl { get; set; } = "https://updates.example";

        public static async Task<string> GetLatestRelease()
        {
            var client = new HttpClient() {
	            Timeout = TimeSpan.FromSeconds(30),
	            BaseAddress = new Uri(BaseUrl)
            };

            var request = "api/download/crc2-mobile/version";
            // GetAsync sits outside the try, so network failures and timeouts propagate to the
            // caller instead of being shown as a message.
            HttpResponseMessage response = await client.GetAsync(request).ConfigureAwait(continueOnCapturedContext: false);
            try
            {
                if (response.StatusCode != HttpStatusCode.OK)
                {
                    throw new Exception(string.Format("Unexpected response code {0}.", (int)response.StatusCode));
                }

                if (string.Compare(response.Content.Headers.ContentType?.MediaType, "text/plain", StringComparison.OrdinalIgnoreCase) != 0)
                {
                    throw new Exception(string.Format("Unexpected media type: {0}.", response.Content.Headers.ContentType?.MediaType ?? "<none>"));
                }

                return await response.Content.ReadAsStringAsync().ConfigureAwait(continueOnCapturedContext: false);
            }
            catch (Exception e)
            {
                await App.ShowMessage(e.Message, "Check update");
                return "";
            }
        }
    }
}
