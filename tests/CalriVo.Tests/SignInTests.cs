/*
 * Walks AuthFenteVan through sign-in against the server StandIn starts: the redirect carries a
 * code, the code is traded for a token the object keeps, and the token fetches the profile.
 * Refused steps still return an object whose errorinfo holds the server's error code while its
 * data fields stay empty.
 */
using System;
using System.Threading.Tasks;
using Xunit;

namespace CalriVo.Tests
{
    public class SignInTests
    {
        [Fact]
        public async Task SignInThenProfileGivesTheFirstUser()
        {
            AuthFenteVan auth = StandIn.NewAuth();
            Uri location = await StandIn.Authorize(auth);
            Assert.StartsWith(StandIn.RedirectUri + "?code=", location.ToString());
            // GetAccessToken trades whatever Code holds, so Code must be set from the redirect
            // first.
            auth.Code = StandIn.CodeOf(location);

            TokenInfo token = await auth.GetAccessToken();
            Assert.Null(token.errorinfo);
            Assert.False(string.IsNullOrEmpty(token.access_token));
            // The token is also stored on the object, and that stored token is what Getuserinfo
            // sends.
            Assert.Equal(token.access_token, auth.AccessToken);
            Assert.Equal(3600, token.expires_in);

            UserDetails user = await auth.Getuserinfo();
            Assert.Null(user.errorinfo);
            Assert.Equal(100001, user.uid);
            Assert.Equal("Wen Jiahui", user.name);
            Assert.Equal(1, user.vip);
            Assert.Equal("1990-04-12", user.birthday);
            Assert.Equal("avatars/100001/main.jpg", user.mainurl);
            Assert.Equal("Hangzhou", user.hometown_location.city);
            WorkInfo work = Assert.Single(user.work_history);
            Assert.Equal(("Qiantang Software", "2012-07", "-1"), (work.company_name, work.start_date, work.end_date));
            UniversityInfo university = Assert.Single(user.university_history);
            Assert.Equal(("Zhejiang University", "2008", "Computer Science"), (university.name, university.year, university.department));
        }

        [Fact]
        public async Task RefusedSignInsComeBackWithTheServersError()
        {
            AuthFenteVan wrongSecret = StandIn.NewAuth();
            wrongSecret.ClientSecret = "wrong";
            // The refusal is expected from the token exchange, not from Authorize.
            wrongSecret.Code = StandIn.CodeOf(await StandIn.Authorize(wrongSecret));
            Assert.Equal("invalid_client", (await wrongSecret.GetAccessToken()).errorinfo.error);
            // A refused exchange leaves AccessToken as the empty string rather than null.
            Assert.Equal("", wrongSecret.AccessToken);

            // SignedIn has already traded its code, so trading it a second time is refused.
            AuthFenteVan usedTwice = await StandIn.SignedIn();
            TokenInfo again = await usedTwice.GetAccessToken();
            Assert.Equal("invalid_grant", again.errorinfo.error);
            Assert.Null(again.access_token);

            AuthFenteVan app = StandIn.NewAuth();
            // client_credentials gets a token without a code, but that token is tied to no user,
            // so the profile call fails.
            app.GrantType = GrantTypeEnum.client_credentials;
            Assert.Null((await app.GetAccessToken()).errorinfo);
            Assert.Equal("no_user", (await app.Getuserinfo()).errorinfo.error);

            AuthFenteVan wrongToken = StandIn.NewAuth();
            wrongToken.AccessToken = "wrong";
            UserDetails user = await wrongToken.Getuserinfo();
            Assert.Equal("invalid_token", user.errorinfo.error);
            Assert.Null(user.name);
        }
    }
}
