using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web;
using Xunit;

// The tests share one server stand-in and the process-wide FENTEVAN_SERVER, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CalriVo.Tests
{
    /// <summary>
    /// Starts the server stand-in once, in-process on a free loopback port, and points the library
    /// at it through FENTEVAN_SERVER.
    /// </summary>
    internal static class StandIn
    {
        public const string ClientId = "calrivo-demo";
        public const string ClientSecret = "calrivo-demo-secret";
        public const string RedirectUri = "http://127.0.0.1/callback";

        private static readonly Lazy<string> Server = new Lazy<string>(() =>
        {
            var app = FenteVanServer.Create(new[] { "--urls", "http://127.0.0.1:0" });
            app.StartAsync().GetAwaiter().GetResult();
            string server = app.Urls.First() + "/";
            Environment.SetEnvironmentVariable("FENTEVAN_SERVER", server);
            return server;
        });

        public static AuthFenteVan NewAuth()
        {
            _ = Server.Value;
            return new AuthFenteVan { AppKey = ClientId, ClientId = ClientId, ClientSecret = ClientSecret, RedirectUri = RedirectUri };
        }

        /// <summary>The browser's part: a GET of the sign-in address that doesn't follow the redirect.</summary>
        public static async Task<Uri> Authorize(AuthFenteVan auth)
        {
            using var client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false });
            HttpResponseMessage response = await client.GetAsync(auth.GetAuthorization(null));
            return response.Headers.Location;
        }

        public static string CodeOf(Uri location)
        {
            return HttpUtility.ParseQueryString(location.Query)["code"];
        }

        public static async Task<AuthFenteVan> SignedIn()
        {
            AuthFenteVan auth = NewAuth();
            auth.Code = CodeOf(await Authorize(auth));
            await auth.GetAccessToken();
            return auth;
        }
    }
}
