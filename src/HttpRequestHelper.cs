/*
 * Wraps HttpClient for one-off POST, GET and PUT calls, building and disposing a fresh handler and
 * client for every request. Each method first resets the static _lastResultCode and
 * _lastErrorReason, then records the response status (and sometimes the reason phrase) so a caller
 * can see why it got null, an empty string or false back. Two static flags raise buffer limits for
 * the next call only: each method that reads a flag clears it, and the flags are shared by every
 * caller, so one must be set just before the call it is meant for. Only the POST method catches
 * transport errors and time-outs; the others let them propagate.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using System.Net.Http;
using System.Net.Http.Headers;

namespace CalriVo
{
    public static class HttpRequestHelper
    {
        /// <summary>
        /// One-shot flag read by simpleHttpGet, simpleHttpPost and both simpleHttpPut overloads,
        /// which raise MaxResponseContentBufferSize to Int32.MaxValue bytes and then clear it.
        /// simpleHttpGetBuffer and simpleHttpGetSavedToStream neither read nor clear it, so it
        /// stays set across them.
        /// </summary>
        internal static bool LargeResultReturning = false;
        /// <summary>
        /// One-shot flag read and cleared by every method in this class, each of which then raises
        /// the handler's MaxRequestContentBufferSize for that single request.
        /// </summary>
        internal static bool SendingLargeRequest = false;
        /// <summary>
        /// Holds HttpStatusCode.Unused from the start of a call until a response arrives, so it is
        /// still Unused after POST swallows an exception or after a GET or PUT throws.
        /// </summary>
        internal static HttpStatusCode _lastResultCode { get; private set; }
        /// <summary>
        /// Set to "" at the start of each call; GET and POST copy the reason phrase on every
        /// response, while PUT and the buffer and stream methods fill it only on failure.
        /// </summary>
        internal static string _lastErrorReason { get; private set; }

        /// <summary>
        /// 简单POST
        /// </summary>
        /// <param name="url"></param>
        /// <param name="postData"></param>
        /// <param name="TimeOut"></param>
        /// <param name="authHeader"></param>
        /// <returns></returns>
        public static async Task<HttpResponseMessage> simpleHttpPost(string url, string postData = "", int TimeOut = 100000, string authHeader = "")
        {
            // Reset before anything can fail, so a stale status from an earlier call cannot be
            // read as this call's result.
            _lastResultCode = HttpStatusCode.Unused;
            _lastErrorReason = "";

            // Create the web request
            var uri = new Uri(url);
            HttpResponseMessage hrm = null;
            // Only this method turns off proxy use; the other methods keep the handler's default
            // proxy behaviour.
            using (var clientHandler = new HttpClientHandler
                {
                    UseProxy = false
                }
                )
            {
                // The flag is cleared before the client is built, even if the send later fails.
                if (SendingLargeRequest) { clientHandler.MaxRequestContentBufferSize = Int32.MaxValue; }
                SendingLargeRequest = false;
                using (HttpClient client = new HttpClient(clientHandler))
                {
                    // TimeOut is in milliseconds: the default 100000 gives 100 seconds. Passing -1
                    // means no time-out, while 0 or another negative value makes HttpClient throw
                    // ArgumentOutOfRangeException here, outside the try block.
                    client.Timeout = new TimeSpan(0, 0, 0, 0, TimeOut);
                    if (LargeResultReturning) { client.MaxResponseContentBufferSize = Int32.MaxValue; }
                    LargeResultReturning = false;
                    var request = new HttpRequestMessage(HttpMethod.Post, url);
                    // Only this method Base64-encodes authHeader before sending it, as a Basic
                    // credential. The other methods send the header value unchanged.
                    if (!string.IsNullOrEmpty(authHeader)) { request.Headers.Add(HttpRequestHeader.Authorization.ToString(), "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(authHeader))); }
                    // With an empty postData the request is still a POST, but it carries no body
                    // and no content type.
                    if (!string.IsNullOrEmpty(postData))
                    {
                        request.Content = new StringContent(postData);
                        request.Method = HttpMethod.Post;
                        // Replaces the text/plain type that StringContent sets by default, so the
                        // server receives a SOAP 1.2 media type.
                        request.Content.Headers.ContentType = MediaTypeHeaderValue.Parse("application/soap+xml;charset=UTF-8");
                    }

                    // Connection failures and time-outs return null with _lastResultCode left at
                    // Unused. HTTP error statuses are not caught, because SendAsync returns them
                    // as normal responses.
                    try
                    {
                        hrm = await client.SendAsync(request);
                        _lastResultCode = hrm.StatusCode;
                        _lastErrorReason = hrm.ReasonPhrase;
                    }
                    catch (HttpRequestException)
                    {
                        return null;
                    }
                    catch (System.Threading.Tasks.TaskCanceledException)
                    {
                        // A time-out from client.Timeout surfaces as TaskCanceledException, so it
                        // is also reported as null.
                        return null; //Use this approach to hide time-outs from ordinary users
                    }
                }
            }
            // SendAsync buffers the whole body by default before it returns, so hrm's content can
            // still be read after the client and handler above are disposed.
            return hrm;
        }

        /// <summary>
        /// 简单GET
        /// </summary>
        /// <param name="url"></param>
        /// <param name="authHeader"></param>
        /// <returns></returns>
        public static async Task<HttpResponseMessage> simpleHttpGet(string url, string authHeader = "")
        {
            _lastResultCode = HttpStatusCode.Unused;
            _lastErrorReason = "";

            // Building the Uri makes a null, malformed or relative url throw before any handler is
            // created.
            var uri = new Uri(url);
            using (var clientHandler = new HttpClientHandler())
            {
                if (SendingLargeRequest) { clientHandler.MaxRequestContentBufferSize = Int32.MaxValue; }
                SendingLargeRequest = false;
                using (HttpClient client = new HttpClient(clientHandler))
                {
                    if (LargeResultReturning) { client.MaxResponseContentBufferSize = Int32.MaxValue; }
                    LargeResultReturning = false;
                    var request = new HttpRequestMessage(HttpMethod.Get, url);
                    if (!string.IsNullOrEmpty(authHeader)) { request.Headers.Add(HttpRequestHeader.Authorization.ToString(), authHeader); }


                    // No exception handling here: network errors and the client's default
                    // 100-second time-out reach the caller as exceptions.
                    var response = await client.SendAsync(request);
                    _lastResultCode = response.StatusCode;
                    _lastErrorReason = response.ReasonPhrase;
                    // The response is returned whatever its status, so callers must check
                    // IsSuccessStatusCode or _lastResultCode themselves.
                    return response;
                }
            }
        }



        /// <summary>
        /// 简单Put
        /// </summary>
        /// <param name="url"></param>
        /// <param name="fileContents"></param>
        /// <param name="authHeader"></param>
        /// <returns></returns>
        public static async Task<string> simpleHttpPut(string url, byte[] fileContents, string authHeader = "")
        {
            _lastResultCode = HttpStatusCode.Unused;
            _lastErrorReason = "";

            var uri = new Uri(url);
            using (var clientHandler = new HttpClientHandler())
            {
                if (SendingLargeRequest) { clientHandler.MaxRequestContentBufferSize = Int32.MaxValue; }
                SendingLargeRequest = false;
                using (HttpClient client = new HttpClient(clientHandler))
                {
                    if (LargeResultReturning) { client.MaxResponseContentBufferSize = Int32.MaxValue; }
                    LargeResultReturning = false;
                    var request = new HttpRequestMessage(HttpMethod.Put, url);
                    if (!string.IsNullOrEmpty(authHeader)) { request.Headers.Add(HttpRequestHeader.Authorization.ToString(), authHeader); }
                    // A null fileContents makes ByteArrayContent throw ArgumentNullException
                    // before anything is sent.
                    request.Content = new ByteArrayContent(fileContents);


                    var response = await client.SendAsync(request);
                    _lastResultCode = response.StatusCode;
                    // A successful response with an empty body also returns "", the same value as
                    // a failure, so callers must check _lastResultCode to tell them apart.
                    if (response.IsSuccessStatusCode)
                    {
                        string keyReturn = await response.Content.ReadAsStringAsync();
                        return keyReturn;
                    }
                    else
                    {
                        // The reason phrase is kept only on failure; after a success
                        // _lastErrorReason stays "".
                        _lastErrorReason = response.ReasonPhrase;
                        return "";
                    }
                }
            }
        }


        /// <summary>
        /// 简单Put
        /// </summary>
        /// <param name="url"></param>
        /// <param name="fileStream"></param>
        /// <param name="authHeader"></param>
        /// <returns></returns>
        public static async Task<string> simpleHttpPut(string url, Stream fileStream, string authHeader = "")
        {
            _lastResultCode = HttpStatusCode.Unused;
            _lastErrorReason = "";

            var uri = new Uri(url);
            using (var clientHandler = new HttpClientHandler())
            {
                if (SendingLargeRequest) { clientHandler.MaxRequestContentBufferSize = Int32.MaxValue; }
                SendingLargeRequest = false;
                using (HttpClient client = new HttpClient(clientHandler))
                {
                    if (LargeResultReturning) { client.MaxResponseContentBufferSize = Int32.MaxValue; }
                    LargeResultReturning = false;
                    var request = new HttpRequestMessage(HttpMethod.Put, url);
                    if (!string.IsNullOrEmpty(authHeader)) { request.Headers.Add(HttpRequestHeader.Authorization.ToString(), authHeader); }
                    // StreamContent reads fileStream from its current position during SendAsync,
                    // so the caller must keep the stream open and positioned until this call
                    // completes.
                    request.Content = new StreamContent(fileStream);


                    var response = await client.SendAsync(request);
                    _lastResultCode = response.StatusCode;
                    if (response.IsSuccessStatusCode)
                    {
                        string keyReturn = await response.Content.ReadAsStringAsync();
                        return keyReturn;
                    }
                    else
                    {
                        _lastErrorReason = response.ReasonPhrase;
                        return "";
                    }
                }
            }
        }

        /// <summary>
        /// 简单GetBuffer
        /// </summary>
        /// <param name="url"></param>
        /// <param name="authHeader"></param>
        /// <returns></returns>
        public static async Task<byte[]> simpleHttpGetBuffer(string url, string authHeader = "")
        {
            _lastResultCode = HttpStatusCode.Unused;
            _lastErrorReason = "";

            var uri = new Uri(url);
            using (var clientHandler = new HttpClientHandler())
            {
                if (SendingLargeRequest) { clientHandler.MaxRequestContentBufferSize = Int32.MaxValue; }
                SendingLargeRequest = false;
                // The response limit is always raised here, whatever LargeResultReturning says.
                using (HttpClient client = new HttpClient(clientHandler) { MaxResponseContentBufferSize = Int32.MaxValue })//Force this to be large result returning
                {
                    var request = new HttpRequestMessage(HttpMethod.Get, url);
                    if (!string.IsNullOrEmpty(authHeader)) { request.Headers.Add(HttpRequestHeader.Authorization.ToString(), authHeader); }


                    var response = await client.SendAsync(request);
                    _lastResultCode = response.StatusCode;
                    if (response.IsSuccessStatusCode)
                    {
                        var responseBody = await response.Content.ReadAsByteArrayAsync();
                        return responseBody;
                    }
                    else
                    {
                        _lastErrorReason = response.ReasonPhrase;
                        // Returns null on a non-success status, while a success with an empty body
                        // returns an empty array.
                        return null;
                    }
                }
            }
        }

        /// <summary>
        /// 简单GetSavedStream
        /// </summary>
        /// <param name="url"></param>
        /// <param name="getStreamFunc"></param>
        /// <param name="authHeader"></param>
        /// <returns></returns>
        internal static async Task<bool> simpleHttpGetSavedToStream(string url, Func<Stream> getStreamFunc, string authHeader = "")
        {
            _lastResultCode = HttpStatusCode.Unused;
            _lastErrorReason = "";

            var uri = new Uri(url);
            using (var clientHandler = new HttpClientHandler())
            {
                if (SendingLargeRequest) { clientHandler.MaxRequestContentBufferSize = Int32.MaxValue; }
                SendingLargeRequest = false;
                using (HttpClient client = new HttpClient(clientHandler))
                {
                    // The response limit is always raised, so the flag is neither needed nor
                    // cleared here.
                    client.MaxResponseContentBufferSize = Int32.MaxValue;
                    var request = new HttpRequestMessage(HttpMethod.Get, url);
                    if (!string.IsNullOrEmpty(authHeader)) { request.Headers.Add(HttpRequestHeader.Authorization.ToString(), authHeader); }


                    var response = await client.SendAsync(request);
                    _lastResultCode = response.StatusCode;
                    if (response.IsSuccessStatusCode)
                    {
                        try
                        {
                            // The stream factory runs only after a success status, so no target is
                            // opened for an error response. A null factory returns true without
                            // reading the body.
                            if (getStreamFunc != null)
                            {
                                // The stream the factory returns is disposed once the copy ends,
                                // so the factory must hand over a stream this method may close.
                                using (var fileStream = getStreamFunc())
                                {
                                    await response.Content.CopyToAsync(fileStream);
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            // NotAcceptable here marks a local failure in the factory or the copy,
                            // not a status sent by the server, and the exception's message
                            // replaces the reason phrase.
                            _lastResultCode = HttpStatusCode.NotAcceptable;
                            _lastErrorReason = e.Message;
                            return false;
                        }
                        return true;
                    }
                    else
                    {
                        // Non-success statuses return false without calling the factory, leaving
                        // the server's status and reason phrase for the caller.
                        _lastErrorReason = response.ReasonPhrase;
                        return false;
                    }
                }
            }
        }
    }
}
