// Stands in for the product's servers: the API server (App.ApiServer), the report server
// (App.ReportServer) and the update server (MobileUpdateManager.BaseUrl), in one program.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Linq;
using evlalin;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace EvlalinServer
{
    /// <summary>
    /// Command line: <c>--urls URL</c> (default http://127.0.0.1:0, a free port), <c>--db FILE</c>
    /// (SQLite; made from the schema when new, default a temporary file), <c>--seed FILE</c> (rows
    /// for a new database), <c>--version V</c> (what the update server answers, default 6.0),
    /// <c>--mail DIR</c> (sent mail is written there) and <c>--storage DIR</c> (stored files).
    /// </summary>
    public static class Program
    {
        public static async Task Main(string[] args)
        {
            using (var server = Start(args))
            {
                Console.WriteLine("EvlalinServer (stand-in for the API, report and update servers) listening on " + server.BaseUrl);
                await server.App.WaitForShutdownAsync();
            }
        }

        /// <summary>
        /// Starts the servers and returns once they listen; the result's BaseUrl has the real port.
        /// </summary>
        public static Server Start(string[] args)
        {
            string Option(string name, string fallback)
            {
                var i = Array.IndexOf(args, name);
                return i >= 0 && i + 1 < args.Length ? args[i + 1] : fallback;
            }

            var store = new Store(Option("--db", Path.Combine(Path.GetTempPath(), "evlalin-" + Guid.NewGuid().ToString("N") + ".db")), Option("--seed", null));
            // The transaction services' own 001 code converts times through Tz (TimeZones.Default), as
            // the app does after its login; the server knows the zones of its store.
            Tz.InitializeIfNecessary(store.Connection);
            var api = new Api(store, new Mailer(Option("--mail", null)), Option("--storage", Path.Combine(Path.GetTempPath(), "evlalin-storage")));
            var version = Option("--version", "6.0");

            var builder = WebApplication.CreateBuilder(new WebApplicationOptions { Args = new string[0] });
            builder.Logging.ClearProviders();
            builder.WebHost.UseUrls(Option("--urls", "http://127.0.0.1:0"));
            var app = builder.Build();
            var server = new Server(app, store, api);

            app.MapPost(HttpAccess.AccessPath, server.Access);
            app.MapPost("/token/grant", (string accessToken) => server.Grant(accessToken));
            app.MapPost("/token/grantsecret", () => Results.Text("No secret is configured on the stand-in.", statusCode: 403));
            app.MapGet("/report/multiple", (HttpRequest request) => server.Report(request, request.Query["reportsCommaSeparated"].ToString()
                .Split(',', StringSplitOptions.RemoveEmptyEntries).Select(r => r.Trim().Split('/').Last()).ToArray()));
            app.MapGet("/report/{name}", (HttpRequest request, string name) => server.Report(request, new[] { name }));
            app.MapGet("/api/download/crc2-mobile/version", () => Results.Text(version, "text/plain"));
            app.MapPost("/email/send", (HttpContext context) => server.SendEmail(context, Option("--mail-secret", null)));

            app.StartAsync().GetAwaiter().GetResult();
            server.BaseUrl = app.Urls.First().TrimEnd('/');
            return server;
        }
    }

    /// <summary>
    /// The running servers. Requests run one at a time on the store.
    /// </summary>
    public class Server : IDisposable
    {
        readonly ConcurrentDictionary<string, int> m_ReportTokens = new ConcurrentDictionary<string, int>();

        public Server(WebApplication app, Store store, Api api)
        {
            App = app;
            Store = store;
            Api = api;
        }

        public WebApplication App { get; }
        public Store Store { get; }
        public Api Api { get; }
        public string BaseUrl { get; set; }

        /// <summary>
        /// One XML request per POST, in the body's scheme (gzip, bzip2 or plain XML, told by its
        /// first bytes); the reply uses the same scheme. A missing or expired token is 401.
        /// </summary>
        public async Task Access(HttpContext context)
        {
            var body = new MemoryStream();
            await context.Request.Body.CopyToAsync(body);
            var bytes = body.ToArray();
            ICompressionScheme scheme = bytes.Length > 1 && bytes[0] == 0x1f && bytes[1] == 0x8b ? new GZipCompressionScheme()
                : bytes.Length > 2 && bytes[0] == 'B' && bytes[1] == 'Z' && bytes[2] == 'h' ? new BZip2CompressionScheme()
                : (ICompressionScheme)new IdentityCompressionScheme();
            XElement request;
            try
            {
                request = scheme.DecompressToXml(new MemoryStream(bytes));
            }
            catch (Exception ex)
            {
                context.Response.StatusCode = 400;
                await context.Response.WriteAsync("The request could not be read: " + ex.Message);
                return;
            }

            var code = request.GetAttrValue<string>("Code");
            var token = context.Request.Headers[HttpAccess.SessionTokenHeader].ToString();
            var descriptorHeader = context.Request.Headers[HttpAccess.ClientDescriptorHeader].ToString();
            var descriptor = descriptorHeader == "" ? null : Encoding.UTF8.GetString(Convert.FromBase64String(descriptorHeader));
            XElement response;
            lock (Store)
            {
                var userId = Api.SessionUser(token);
                if (Api.NeedsSession(code) && userId == null)
                {
                    response = null;
                }
                else
                {
                    try
                    {
                        response = Api.Handle(request, userId ?? 0, token, descriptor, context.Connection.RemoteIpAddress?.ToString());
                    }
                    catch (Exception ex)
                    {
                        response = System.Net.HttpExtensions.CreateResponse();
                        response.SetError(ex);
                        Console.WriteLine($"[api] {code}: {ex.GetBaseException().Message}");
                    }
                }
            }
            if (response == null)
            {
                context.Response.StatusCode = 401;
                await context.Response.WriteAsync("Bad session token.");
                return;
            }
            var reply = new MemoryStream();
            scheme.CompressXml(response, reply);
            context.Response.ContentType = "application/xml";
            await context.Response.Body.WriteAsync(reply.ToArray());
        }

        /// <summary>
        /// The mail service: one gzipped request, answered with a gzipped response (an error in it
        /// when the message is refused).
        /// </summary>
        public async Task SendEmail(HttpContext context, string secret)
        {
            var body = new MemoryStream();
            await context.Request.Body.CopyToAsync(body);
            body.Position = 0;
            var response = System.Net.HttpExtensions.CreateResponse();
            try
            {
                lock (Store)
                    Api.SendEmail(GZip.UnzipXml(body), secret);
            }
            catch (Exception ex)
            {
                response.SetError(ex);
            }
            using (var zipped = GZip.Zip(response))
                await zipped.CopyToAsync(context.Response.Body);
        }

        /// <summary>
        /// Exchanges a session token for a report token (201, the token as the whole body).
        /// </summary>
        public IResult Grant(string accessToken)
        {
            int? userId;
            lock (Store)
                userId = Api.SessionUser(accessToken);
            if (userId == null)
                return Results.Text("Bad session token.", statusCode: 401);
            var reportToken = Convert.ToHexString(RandomNumberGenerator.GetBytes(24));
            m_ReportTokens[reportToken] = userId.Value;
            return Results.Text(reportToken, statusCode: 201);
        }

        /// <summary>
        /// A PDF that names the reports and the parameters they were asked with.
        /// </summary>
        public IResult Report(HttpRequest request, string[] names)
        {
            if (!m_ReportTokens.TryGetValue(request.Query["reportApiToken"].ToString(), out var userId))
                return Results.Text("Bad report token.", statusCode: 401);
            var lines = names.Select(n => "Report: " + n).ToList();
            lines.Add("Parameters: " + request.Query["query"]);
            lines.Add("Language: " + request.Query["overrideLanguage"]);
            lines.Add($"User: {userId}");
            lines.Add($"Made: {DateTime.UtcNow:u}");
            return Results.Bytes(Pdf.Write(lines), "application/pdf");
        }

        public void Dispose()
        {
            App.StopAsync().GetAwaiter().GetResult();
            ((IDisposable)App).Dispose();
            Store.Dispose();
        }
    }
}
