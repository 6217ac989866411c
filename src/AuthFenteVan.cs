/*
 * Wraps an OAuth-style login and a set of REST calls against a remote service, keeping the client
 * credentials and the current access token as instance state. A caller first builds the login URL
 * with GetAuthorization, then exchanges the returned code through GetAccessToken, which stores the
 * token in AccessToken; the profile, album-list, album-creation and upload calls read that
 * property and send it as access_token. Most requests are built as a list of QueryParameter
 * values, turned into a query string by HttpUtil and posted with an empty body through
 * HttpRequestHelper; uploads instead send a multipart form through a local HttpClient. A success
 * body goes to the ParseJson method for that call, a non-success body is parsed as error info and
 * wrapped in an otherwise empty result, and a null response yields null.
 */
using Windows.Data.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using Windows.Storage;
using Windows.Storage.Streams;
using System.Threading.Tasks;
using System.Net.Http;
using System.Net.Http.Headers;

namespace CalriVo
{
    /// <summary>
    /// The properties are plain field pairs with no validation, so they can be set in any order;
    /// each call reads them when the request is built.
    /// </summary>
    public class AuthFenteVan
    {

        #region Member 


        /// <summary>
        /// With no initializer this starts as the enum member whose value is zero.
        /// </summary>
        private ResponseTypeEnum _response_type;


        public ResponseTypeEnum ResponseType
        {
            get { return _response_type; }
            set { _response_type = value; }
        }

        /// <summary>
        /// This default makes GetAccessToken send code and redirect_uri unless the grant type is
        /// changed first.
        /// </summary>
        private GrantTypeEnum _grant_type = GrantTypeEnum.authorization_code;


        public GrantTypeEnum GrantType
        {
            get { return _grant_type; }
            set { _grant_type = value; }
        }

        /// <summary>
        /// Only the token exchange sends this value; the authorization URL sends AppKey under the
        /// client_id name instead.
        /// </summary>
        private string _client_id = string.Empty;
        public string ClientId
        {
            set { this._client_id = value; }
            get { return this._client_id; }
        }

        private string _AppKey = string.Empty;

        public string AppKey
        {
            get { return _AppKey; }
            set { _AppKey = value; }
        }

        private string _client_secret = string.Empty;
        public string ClientSecret
        {
            set { this._client_secret = value; }
            get { return this._client_secret; }
        }

        private string _redirect_uri = string.Empty;
        public string RedirectUri
        {
            set { this._redirect_uri = value; }
            get { return this._redirect_uri; }
        }

        /// <summary>
        /// Starts empty and is filled by a successful GetAccessToken, so API calls made before the
        /// exchange send an empty access_token.
        /// </summary>
        private string _access_token = string.Empty;
        public string AccessToken
        {
            set { this._access_token = value; }
            get { return this._access_token; }
        }

        private DisplayEnum _display;

        public DisplayEnum Display
        {
            get { return _display; }
            set { _display = value; }
        }

        /// <summary>
        /// Sent only when GrantType is authorization_code.
        /// </summary>
        private string _code = string.Empty;
        public string Code
        {
            set { this._code = value; }
            get { return this._code; }
        }
        #endregion

        #region Method

        /// <summary>
        /// Builds the login URL without any network call. A null or empty scope adds nothing;
        /// otherwise the scopes are joined with single spaces and appended unencoded, so ["a","b"]
        /// adds "&amp;scope=a b" after the query string.
        /// </summary>
        public string GetAuthorization(List<string> scope)
        {
            try
            {
                //构造参数列表
                var Querylist = new List<QueryParameter>();
                Querylist.Add(new QueryParameter("client_id", AppKey));
                Querylist.Add(new QueryParameter("response_type", ResponseType));
                // The redirect URI is encoded explicitly here before the list is turned into a
                // query string.
                Querylist.Add(new QueryParameter("redirect_uri", HttpUtil.UrlEncode(RedirectUri)));
                Querylist.Add(new QueryParameter("display", Display));

                string querystr = HttpUtil.GetQueryFromParas(Querylist);
                // No "?" is inserted here, unlike the token and API calls, so the separator must
                // come from LoginAuth or from the query string itself.
                string strurl = Constantvalue.LoginAuth + querystr;
                //权限范围
                if (scope != null && scope.Count > 0)
                {
                    var parlist = scope.ToArray();
                    string scoperet = string.Join(" ", parlist);
                    strurl = strurl + "&scope=" + scoperet;
                }

                return strurl;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns the parsed token on success, a TokenInfo holding only errorinfo on an HTTP
        /// error, and null when the response is null or when any exception is thrown, since the
        /// empty catch swallows network and JSON parse failures alike; callers must check both null
        /// and errorinfo.
        /// </summary>
        public async Task<TokenInfo> GetAccessToken()
        {
            try
            {
                var Querylist = new List<QueryParameter>();
                Querylist.Add(new QueryParameter("client_id", ClientId));
                Querylist.Add(new QueryParameter("client_secret", ClientSecret));
                if (GrantType == GrantTypeEnum.authorization_code)
                {
                    Querylist.Add(new QueryParameter("code", Code));
                    Querylist.Add(new QueryParameter("redirect_uri", HttpUtil.UrlEncode(RedirectUri)));
                }

                // ToString gives the enum member name, so the default sends "authorization_code"
                // and the member names must match the values the server expects.
                Querylist.Add(new QueryParameter("grant_type", GrantType.ToString()));
                string strurl = Constantvalue.OAuthUri + "?" + HttpUtil.GetQueryFromParas(Querylist);


                var response = await HttpRequestHelper.simpleHttpPost(strurl, null);
                if (response != null && response.IsSuccessStatusCode)
                {
                    string retstr = await response.Content.ReadAsStringAsync();
                    JsonObject jsonObject = JsonObject.Parse(retstr);
                    var ret1 = ParseJson.ParseAccessToken(jsonObject);
                    // Storing the token here is what lets the later calls authenticate; an error
                    // result leaves any earlier AccessToken unchanged.
                    this.AccessToken = ret1.access_token;
                    return ret1;
                }
                else if (response != null)
                {
                    string retstr = await response.Content.ReadAsStringAsync();
                    JsonObject jsonObject = JsonObject.Parse(retstr);
                    var ret1 = ParseJson.ParseErrorinfo(jsonObject);
                    TokenInfo ret = new TokenInfo();
                    ret.errorinfo = ret1;
                    return ret;
                }

            }
            catch
            {

            }
            return null;
        }

        /// <summary>
        /// Unlike GetAccessToken there is no try/catch, so network failures and JSON parse errors
        /// propagate to the caller.
        /// </summary>
        public async Task<UserDetails> Getuserinfo()
        {
            List<string> lstField = new List<string>()
            {
             "uid","name","sex","star","zidou" ,"vip" ,"birthday" ,"email_hash", "tinyurl","headurl","mainurl","hometown_location","work_history","university_history"
            };

            var Querylist = new List<QueryParameter>();
            Querylist.Add(new QueryParameter("method", Method.GetInfo));
            Querylist.Add(new QueryParameter("access_token", this.AccessToken));
            string uid = string.Format("{0}", DateTime.Now.Second);
            Querylist.Add(new QueryParameter("v", "1.0"));
            Querylist.Add(new QueryParameter("uid", uid));
            Querylist.Add(new QueryParameter("format", "JSON"));

            // lstField is a non-empty literal, so this branch always runs and the fields parameter
            // is always sent, e.g. "uid,name,sex,...".
            if (lstField != null && lstField.Count > 0)
            {
                string[] pars = lstField.ToArray();
                Querylist.Add(new QueryParameter("format", pars));
                // Fields are joined with commas, e.g. "uid,name,sex,...".
                string fields = string.Join(",", pars);
                Querylist.Add(new QueryParameter("fields", fields));
            }
            string strurl = Constantvalue.RequestHttpsUri + "?" + HttpUtil.GetQueryFromParas(Querylist);

            var response = await HttpRequestHelper.simpleHttpPost(strurl, null);
            if (response != null && response.IsSuccessStatusCode)
            {
                string retstr = await response.Content.ReadAsStringAsync();
                // JsonObject.Parse accepts only an object at the top level, so the body is wrapped
                // first; a body of [ {...} ] becomes {"user": [ {...} ]}.
                String jsonsubstr = "{\"user\": " + retstr + "}";
                JsonObject jsonObject = JsonObject.Parse(jsonsubstr);
                var ret1 = ParseJson.ParseUserinfo(jsonObject);
                return ret1;
            }
            else if (response != null)
            {
                // The error body is parsed without wrapping, so it must itself be a JSON object or
                // Parse throws out of this method.
                string retstr = await response.Content.ReadAsStringAsync();
                JsonObject jsonObject = JsonObject.Parse(retstr);
                var ret1 = ParseJson.ParseErrorinfo(jsonObject);
                UserDetails ret = new UserDetails();
                ret.errorinfo = ret1;
                return ret;
            }
            return null;
        }

        /// <summary>
        /// page and count use -1 to mean "omit", and a null or empty aids is left out; for example
        /// page 2 with count -1 sends only page=2. An HTTP error returns a one-element list whose
        /// Album carries errorinfo, so a non-empty list does not by itself mean success.
        /// </summary>
        public async Task<List<Album>> GetAlbumList(int userId, int page, int count, string aids)
        {
            //构造参数
            string callIdStr = string.Format("{0}", DateTime.Now.Second);
            var Querylist = new List<QueryParameter>();
            Querylist.Add(new QueryParameter("method", Method.GetAlbums));
            Querylist.Add(new QueryParameter("access_token", this.AccessToken));
            // call_id is the current clock second, a value from 0 to 59.
            Querylist.Add(new QueryParameter("call_id", callIdStr));
            Querylist.Add(new QueryParameter("v", "1.0"));
            Querylist.Add(new QueryParameter("uid", userId.ToString()));
            Querylist.Add(new QueryParameter("format", "JSON"));

            if (page != -1)
            {
                Querylist.Add(new QueryParameter("page", page.ToString()));
            }
            if (count != -1)
            {
                Querylist.Add(new QueryParameter("count", count.ToString()));
            }
            if (!string.IsNullOrEmpty(aids))
            {
                Querylist.Add(new QueryParameter("aids", aids));
            }

            //发送请求
            string strurl = Constantvalue.RequestHttpsUri + "?" + HttpUtil.GetQueryFromParas(Querylist);
            var response = await HttpRequestHelper.simpleHttpPost(strurl, null);
            if (response != null && response.IsSuccessStatusCode)
            {
                string retstr = await response.Content.ReadAsStringAsync();
                // Same wrapping as the profile call, so the top-level value can be parsed as an
                // object. ParseAlbumsinfo reads it under "user".
                String jsonsubstr = "{\"user\": " + retstr + "}";
                JsonObject jsonObject = JsonObject.Parse(jsonsubstr);
                var ret1 = ParseJson.ParseAlbumsinfo(jsonObject);
                return ret1;
            }
            else if (response != null)
            {
                string retstr = await response.Content.ReadAsStringAsync();
                // As in the profile call, the error body is parsed unwrapped and must be a JSON
                // object.
                JsonObject jsonObject = JsonObject.Parse(retstr);
                var ret1 = ParseJson.ParseErrorinfo(jsonObject);
                Album ret = new Album();
                ret.errorinfo = ret1;
                var ret2 = new List<Album>();
                ret2.Add(ret);
                return ret2;
            }
            return null;
        }

        //读取图片内容
        private async Task<byte[]> GetPhotoBytesAsync(StorageFile file)
        {

            using IRandomAccessStream accessStream = await file.OpenAsync(FileAccessMode.Read);
            // Reading starts at position 0 regardless of where the stream was opened.
            using var reader = new DataReader(accessStream.GetInputStreamAt(0));

            // The whole file is loaded in one call, so the buffer below is sized to the stream's
            // Size at open time and ReadBytes fills it exactly.
            await reader.LoadAsync((uint)accessStream.Size);
            var bytes = new byte[accessStream.Size];
            reader.ReadBytes(bytes);

            return bytes;
        }
        //格外注意：传入file，仅仅支持单张上传
        public async Task<Photo> UploadPhoto(StorageFile file, string filename, long albumId, string caption)
        {
            // A null file returns null without sending anything.
            if (file != null)
            {

                byte[] content = await GetPhotoBytesAsync(file);
                // A new client is created for each upload and disposed when the method returns.
                using var httpClient = new HttpClient();

                // The relative "restserver.do" below is resolved against this address, so a Server
                // path without a trailing slash has its last segment replaced.
                httpClient.BaseAddress = new Uri(Constantvalue.Server);
                using var formContent = new MultipartFormDataContent();

                HttpContent streamContent = new ByteArrayContent(content);
                // The file bytes go in the "upload" part under the given filename; only this one
                // file is sent per call.
                formContent.Add(streamContent, "upload", filename);
                //添加method
                streamContent = new StringContent(Method.UploadPhoto);
                // streamContent is reused for each text field, and each part's content type is
                // overridden from StringContent's default text/plain to form-urlencoded.
                streamContent.Headers.ContentType = MediaTypeHeaderValue.Parse("application/x-www-form-urlencoded");
                formContent.Add(streamContent, "method");
                //添加format
                streamContent = new StringContent("JSON");
                streamContent.Headers.ContentType = MediaTypeHeaderValue.Parse("application/x-www-form-urlencoded");
                formContent.Add(streamContent, "format");

                streamContent = new StringContent(this.AccessToken);
                streamContent.Headers.ContentType = MediaTypeHeaderValue.Parse("application/x-www-form-urlencoded");
                formContent.Add(streamContent, "access_token");
                streamContent = new StringContent("1.0");
                streamContent.Headers.ContentType = MediaTypeHeaderValue.Parse("application/x-www-form-urlencoded");
                formContent.Add(streamContent, "v");
                // aid is sent only for a positive id; zero or a negative value leaves the album
                // choice to the server.
                if (albumId > 0)
                {
                    streamContent = new StringContent(albumId.ToString());
                    streamContent.Headers.ContentType = MediaTypeHeaderValue.Parse("application/x-www-form-urlencoded");
                    formContent.Add(streamContent, "aid");
                }
                // Only null omits the caption; an empty string is still sent as an empty part.
                if (caption != null)
                {
                    streamContent = new StringContent(caption);
                    streamContent.Headers.ContentType = MediaTypeHeaderValue.Parse("application/x-www-form-urlencoded");
                    formContent.Add(streamContent, "caption");
                }

                HttpResponseMessage response = null;
                try
                {
                    response = await httpClient.PostAsync("restserver.do", formContent);
                }
                catch (Exception ex)
                {
                    throw ex;
                }

                // The upload's success body is parsed directly, without the {"user": ...} wrapping
                // used by the profile and album-list calls.
                if (response != null && response.IsSuccessStatusCode)
                {
                    string retstr = await response.Content.ReadAsStringAsync();
                    JsonObject jsonObject = JsonObject.Parse(retstr);
                    var ret1 = ParseJson.ParsePhotoinfo(jsonObject);

                    return ret1;
                }
                else if (response != null)
                {
                    // The error body must be a JSON object, and a Photo holding only errorinfo is
                    // returned.
                    string retstr = await response.Content.ReadAsStringAsync();
                    JsonObject jsonObject = JsonObject.Parse(retstr);
                    var ret1 = ParseJson.ParseErrorinfo(jsonObject);
                    Photo ret = new Photo();
                    ret.errorinfo = ret1;
                    return ret;
                }
            }
            return null;
        }


        //创建好友相册
        public async Task<AlbumCreate> CreateAlbum(string name, string description, string location)
        {
            //构造参数
            string callIdStr = string.Format("{0}", DateTime.Now.Second);
            // Builds the same common parameters as the album list, but without uid, since the
            // album is created for the token's owner.
            var Querylist = new List<QueryParameter>();
            Querylist.Add(new QueryParameter("method", Method.CreateAlbum));
            Querylist.Add(new QueryParameter("access_token", this.AccessToken));
            Querylist.Add(new QueryParameter("call_id", callIdStr));
            Querylist.Add(new QueryParameter("v", "1.0"));
            Querylist.Add(new QueryParameter("format", "JSON"));
            // name is always added and URL-encoded here, while description and location are added,
            // also encoded, only when not null or empty.
            Querylist.Add(new QueryParameter("name", HttpUtil.UrlEncode(name)));
            if (!string.IsNullOrEmpty(description))
            {
                Querylist.Add(new QueryParameter("description", HttpUtil.UrlEncode(description)));
            }
            if (!string.IsNullOrEmpty(location))
            {
                Querylist.Add(new QueryParameter("location", HttpUtil.UrlEncode(location)));
            }
            //发送请求
            string strurl = Constantvalue.RequestHttpsUri + "?" + HttpUtil.GetQueryFromParas(Querylist);
            var response = await HttpRequestHelper.simpleHttpPost(strurl, null);
            if (response != null && response.IsSuccessStatusCode)
            {
                string retstr = await response.Content.ReadAsStringAsync();
                // The success body is parsed as an object without wrapping, so the server must
                // return an object here.
                JsonObject jsonObject = JsonObject.Parse(retstr);
                var ret1 = ParseJson.ParseCreateAlbuminfo(jsonObject);
                return ret1;
            }
            else if (response != null)
            {
                string retstr = await response.Content.ReadAsStringAsync();
                JsonObject jsonObject = JsonObject.Parse(retstr);
                var ret1 = ParseJson.ParseErrorinfo(jsonObject);
                // As in the other calls, an HTTP error yields a result object whose only filled
                // member is errorinfo.
                AlbumCreate ret = new AlbumCreate();
                ret.errorinfo = ret1;
                return ret;
            }
            return null;
        }

        #endregion

    }
}
