/*
 * Tests HttpRequestHelper's static calls against an ASP.NET Core listener that xUnit starts before
 * and disposes after each test through IAsyncLifetime. The listener echoes what each request
 * carried, so assertions read back the method, content type, body and Authorization header the
 * helper sent, and the /fail path shows how each call reports a failed status.
 */
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Xunit;

namespace CalriVo.Tests
{
    public class HttpRequestHelperTests : IAsyncLifetime
    {
        private WebApplication _listener;
        private string _url;

        public async Task InitializeAsync()
        {
            // Port 0 lets the system pick a free loopback port, and the real address can be read
            // from Urls only after StartAsync.
            _listener = WebApplication.Create(new[] { "--urls", "http://127.0.0.1:0" });
            // /fail answers 500; any other path echoes the method, the content type, the body and the Authorization header.
            _listener.Run(async context =>
            {
                if (context.Request.Path == "/fail")
                {
                    context.Response.StatusCode = 500;
                    return;
                }
                string body = await new StreamReader(context.Request.Body).ReadToEndAsync();
                // Parts are joined with no separator before the header, so an empty content type
                // shows as two spaces and an empty body puts the header right after them.
                await context.Response.WriteAsync(context.Request.Method + " " + context.Request.ContentType + " " + body + context.Request.Headers.Authorization);
            });
            await _listener.StartAsync();
            _url = _listener.Urls.First() + "/";
        }

        public Task DisposeAsync() => _listener.DisposeAsync().AsTask();

        [Fact]
        public async Task PostSendsSoapAndFailedGetsComeBackAsTheyAre()
        {
            HttpResponseMessage posted = await HttpRequestHelper.simpleHttpPost(_url + "echo", "<ping/>");
            Assert.Equal("POST application/soap+xml; charset=UTF-8 <ping/>", await posted.Content.ReadAsStringAsync());
            HttpResponseMessage signed = await HttpRequestHelper.simpleHttpPost(_url + "echo", authHeader: "user:pw");
            // With no body, no content type is sent, and authHeader arrives under the Basic
            // scheme.
            Assert.Equal("POST  Basic dXNlcjpwdw==", await signed.Content.ReadAsStringAsync());

            HttpResponseMessage failed = await HttpRequestHelper.simpleHttpGet(_url + "fail");
            Assert.Equal(HttpStatusCode.InternalServerError, failed.StatusCode);
            // The buffer call turns the same 500 into null.
            Assert.Null(await HttpRequestHelper.simpleHttpGetBuffer(_url + "fail"));
        }

        [Fact]
        public async Task PutSendsBytesOrAStreamAndGivesEmptyOnFailure()
        {
            Assert.Equal("PUT  abc", await HttpRequestHelper.simpleHttpPut(_url + "echo", Encoding.UTF8.GetBytes("abc")));
            Assert.Equal("PUT  def", await HttpRequestHelper.simpleHttpPut(_url + "echo", new MemoryStream(Encoding.UTF8.GetBytes("def"))));
            Assert.Equal("", await HttpRequestHelper.simpleHttpPut(_url + "fail", new MemoryStream(new byte[] { 1 })));
        }
    }
}
