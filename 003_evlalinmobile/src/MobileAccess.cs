/*
 * Extends the CSV HTTP access layer for the mobile client. It asks for uncompressed transfers,
 * sets default headers on each client that the base class initialises, and fetches rendered PDF
 * reports. To fetch reports it builds a ReportManager from the report server address and the
 * current access token, obtains an API token, and issues a plain GET to the URL the manager
 * produces. The response body comes back as a stream.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Authentication;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace evlalin.mobile
{
    public class MobileAccess : HttpCsvAccess
    {
        public MobileAccess(string host) : base(host)
        {
            // The identity scheme means payloads are sent without compression.
            CompressionScheme = CompressionUtils.GetSchemeByName("identity");
            ClientDescriptor = "CRC2 Mobile;Version=6.0";
        }

        protected override void ClientAncillaryInitiation(HttpClient client)
        {
            // A null ExpectContinue is treated like true, so the header always ends up explicitly
            // false and requests do not wait for a 100-continue reply.
            if (client.DefaultRequestHeaders.ExpectContinue ?? true)
            {
                client.DefaultRequestHeaders.ExpectContinue = false;
            }
            
            if (DeviceInfo.Platform == DevicePlatform.iOS)
            {
                // Identity is added at the low quality 0.1 only when it is absent, so initialising
                // the same client again does not stack duplicate Accept-Encoding entries.
                if (!client.DefaultRequestHeaders.AcceptEncoding.Any(v => string.Equals(v.Value, "identity", StringComparison.OrdinalIgnoreCase)))
                {
                    client.DefaultRequestHeaders.AcceptEncoding.Add(new StringWithQualityHeaderValue("identity", 0.1));
                }
            }
        }

        /// <summary>
        /// Wraps the single name in an array, so the same validation applies to it.
        /// </summary>
        public async Task<System.IO.Stream> GetReportAsync(string reportName, Dictionary<string, object> parameters)
        {
            return await GetReportsAsync(new[] { reportName }, parameters);
        }

        public async Task<System.IO.Stream> GetReportsAsync(string[] reportNames, Dictionary<string, object> parameters)
        {
            if (reportNames == null)
            {
                throw new ArgumentNullException(nameof(reportNames));
            }

            if (reportNames.Length == 0)
            {
                throw new ArgumentException("`reportNames' may not be empty.", nameof(reportNames));
            }

            // Each name must contain visible characters. Parameters may be an empty dictionary but
            // not null.
            if (reportNames.Any(string.IsNullOrWhiteSpace))
            {
                throw new ArgumentException("`reportNames' may not contain any string swhich are empty or white space.", nameof(reportNames));
            }

            if (parameters == null)
            {
                throw new ArgumentNullException(nameof(parameters));
            }

            var reportManager = ReportManager.CreateWithAccessToken(App.ReportServer, Token);
            foreach (var reportName in reportNames)
            {
                reportManager.AddReport(reportName);
            }
            reportManager.CultureInfo = await GetCultureInfo();
            reportManager.ContentType = "application/pdf";
            foreach (var key in parameters.Keys)
            {
                reportManager.AddParameters(key, parameters[key]);
            }

            await reportManager.AcquireApiTokenAsync();

            using (var client = new HttpClient())
            {
                string url = reportManager.GetUrl();

                var response = await client.GetAsync(url);
                var responseContent = await response.Content.ReadAsStringAsync();

                // Any status other than 200 fails, including other 2xx codes; for example, a 404
                // gives "Unexpected status code: 404 (NotFound)."
                if (response.StatusCode != HttpStatusCode.OK)
                {
                    throw new Exception($"Failed to load report: Unexpected status code: {(int)response.StatusCode} ({response.StatusCode}).");
                }

                return await response.Content.ReadAsStreamAsync();
            }
        }
    }
}
