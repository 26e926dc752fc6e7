/*
 * Builds the URL of one or more reports on a report host after obtaining an API token from that
 * host. A manager is created with either an access token or a secret, and AcquireApiTokenAsync
 * exchanges it for the API token. GetUrl needs that token and at least one report, added through
 * ReportName or AddReport, so the token call must complete first. Parameters added with
 * AddParameters, and the optional culture and content type, are appended to the URL as query
 * values.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace evlalin
{
    public class ReportManager
    {
        private Dictionary<string, string> Parameters;
        private string AccessToken;
        private string ApiToken;
        private string Secret;
        private List<string> _Reports;

        /// <summary>
        /// Each factory sets exactly one of AccessToken and Secret. AcquireApiTokenAsync uses the
        /// access-token endpoint whenever AccessToken is non-null.
        /// </summary>
        public static ReportManager CreateWithAccessToken(string reportHost, string accessToken)
        {
            if (accessToken == null)
            {
                throw new System.ArgumentNullException("accessToken");
            }

            return new ReportManager(reportHost, accessToken, null);
        }

        public static ReportManager CreateWithSecret(string reportHost, string secret)
        {
            if(secret == null)
            {
                throw new System.ArgumentNullException("secret");
            }

            return new ReportManager(reportHost, null, secret);
        }

        public CultureInfo CultureInfo { get; set; }
        public string ContentType { get; set; }

        public string ReportHost { get; }

        private ReportManager(string reportHost, string accessToken, string secret)
        {
            // A null host throws immediately, so every endpoint string starts from a non-null
            // host.
            this.ReportHost = reportHost ?? throw new ArgumentNullException("reportHost");
            this.AccessToken = accessToken;
            this.Secret = secret;
            this.Parameters = new Dictionary<string, string>();
        }

        public string ReportName
        {
            // Returns null with no reports, the single name with one report, and throws with more
            // than one. The setter discards every report added before it, so set ReportName first
            // and add further reports with AddReport.
            get => (_Reports != null && _Reports.Count > 0) 
                ? (_Reports.Count > 1) 
                    ? throw new System.InvalidOperationException("cannot access `ReportName' as multiple reports have been specified")
                    : _Reports[0]
                : null;
            set => _Reports = new List<string> { value };
        }

        /// <summary>
        /// Replaces "+", "/" and "=" with their percent codes, so "a+b/c=" becomes "a%2Bb%2Fc%3D";
        /// a null argument throws NullReferenceException.
        /// </summary>
        public static string EscapeAccessToken(string accessToken) 
            => accessToken.Replace("+", "%2B").Replace("/", "%2F").Replace("=", "%3D");

        private string ReportApiTokenEndPoint => this.ReportHost + "/token/grant";
        private string ReportApiTokenSecretEndPoint => this.ReportHost + "/token/grantsecret";
        private string ReportApiPrimaryEndPoint => this.ReportHost + "/report/" + ReportName;
        private string ReportApiMultipleEndPoint => this.ReportHost + "/report/multiple";

        /// <summary>
        /// Reports "a" and "b" give "/report/a,/report/b".
        /// </summary>
        private string ReportsCommaSeparatedString => (_Reports == null || _Reports.Count == 0) 
            ? string.Empty 
            : string.Join(",", new List<string>(_Reports.ConvertAll(input => string.Format("/report/{0}", input))));

        public void AddReport(string name)
        {
            if(this._Reports == null)
            {
                this._Reports = new List<string>();
            }

            this._Reports.Add(name);
        }

        public void AddParameters(string name, object value)
        {
            // A null value is stored as an empty string, and adding the same name again overwrites
            // the earlier value.
            this.Parameters[name] = value?.ToString() ?? string.Empty;
        }

        public async Task AcquireApiTokenAsync()
        {
            using (HttpClient httpClient = new HttpClient())
            {
                // Each token request may take up to 60 seconds before HttpClient cancels it.
                httpClient.Timeout = System.TimeSpan.FromSeconds(60);

                HttpResponseMessage response;

                if(AccessToken != null)
                {
                    response = await httpClient.PostAsync($"{ReportApiTokenEndPoint}?accessToken={EscapeAccessToken(AccessToken)}", null);
                }
                else
                {
                    response = await httpClient.PostAsync($"{ReportApiTokenSecretEndPoint}?secret={EscapeAccessToken(Secret)}", null);
                }

                // Only 201 Created counts as success; any other status, including 200, throws with
                // the status code and the response body.
                if (response.StatusCode != HttpStatusCode.Created)
                {
                    var statusCode = ((int)response.StatusCode).ToString();
                    var content = await response.Content.ReadAsStringAsync();
                    throw new Exception("Failed to apprehend API token: " + statusCode + ": " + content);
                }

                var responseContent = await response.Content.ReadAsStringAsync();
                // The whole response body is stored unparsed as the token that GetUrl appends.
                this.ApiToken = responseContent;
            }
        }

        public string GetUrl()
        {
            if(this._Reports == null || this._Reports.Count == 0)
            {
                throw new Exception("Cannot invoke `GetUrl()' before specifying at least one report.");
            }

            if (ApiToken == null)
            {
                throw new Exception("Cannot invoke `GetUrl()' before invoking `AcquireApiTokenAsync().'");
            }

            // One report puts its name in the path; several use the multiple endpoint with the
            // comma-separated list. In both cases the parameters are appended as encoded by
            // HttpQueryEncode.
            var result = (_Reports.Count == 1)
                ? $"{ReportApiPrimaryEndPoint}?reportApiToken={ApiToken}&query=" + ObfuscationTools.HttpQueryEncode(this.Parameters)
                : $"{ReportApiMultipleEndPoint}?reportsCommaSeparated={ReportsCommaSeparatedString}&reportApiToken={ApiToken}&query=" + ObfuscationTools.HttpQueryEncode(this.Parameters);

            if (CultureInfo != null)
            {
                // CultureInfo.ToString yields the culture name, for example "fr-FR".
                result += $"&overrideLanguage={CultureInfo.ToString()}";
            }

            if(ContentType != null)
            {
                result += $"&overrideContentType={ContentType}";
            }

            return result;
        }
    }
}
