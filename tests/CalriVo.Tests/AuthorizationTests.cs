/*
 * Checks the sign-in address that GetAuthorization builds from the client's settings and scopes.
 */
using System.Collections.Generic;
using Xunit;

namespace CalriVo.Tests
{
    public class AuthorizationTests
    {
        [Fact]
        public void GetAuthorizationBuildsTheSignInAddressWithAppKeyAndScopes()
        {
            var auth = new AuthFenteVan
            {
                AppKey = "app-key",
                ClientId = "client-id",
                RedirectUri = "http://127.0.0.1/callback?x=1",
                ResponseType = ResponseTypeEnum.code,
                Display = DisplayEnum.popup
            };

            string url = auth.GetAuthorization(new List<string> { "read_user_album", "photo_upload" });

            // client_id comes from AppKey, not ClientId. The redirect URI is escaped whole,
            // including its own ?x=1, while scopes are joined by a space and left as they are.
            Assert.Equal(Constantvalue.LoginAuth + "client_id=app-key&response_type=code"
                + "&redirect_uri=http%3A%2F%2F127.0.0.1%2Fcallback%3Fx%3D1&display=popup"
                + "&scope=read_user_album photo_upload", url);
        }
    }
}
