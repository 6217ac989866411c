/*
 * Checks the album calls against a server reached through StandIn.SignedIn. Created albums are
 * listed back with name, description and location as sent, and absent ones come back as empty
 * text. Page, count and aids narrow the list, and refused calls carry the server's error code in
 * errorinfo.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace CalriVo.Tests
{
    public class AlbumTests
    {
        [Fact]
        public async Task CreatedAlbumsAreListedAsGiven()
        {
            AuthFenteVan auth = await StandIn.SignedIn();
            // The & and # in these values would split or cut them if sent unescaped, so they must
            // come back intact.
            AlbumCreate trip = await auth.CreateAlbum("Trip & hike", "West Lake #2 in spring", "Hangzhou");
            AlbumCreate plain = await auth.CreateAlbum("Plain", null, null);
            Assert.Null(trip.errorinfo);
            Assert.NotEqual(trip.aid, plain.aid);

            List<Album> albums = await auth.GetAlbumList(100001, -1, -1, null);
            Album listedTrip = albums.Single(album => album.aid == trip.aid);
            Assert.Equal(("Trip & hike", "West Lake #2 in spring", "Hangzhou", 100001L), (listedTrip.name, listedTrip.description, listedTrip.location, listedTrip.uid));
            Album listedPlain = albums.Single(album => album.aid == plain.aid);
            // Null description and location come back as empty strings, not null.
            Assert.Equal(("Plain", "", ""), (listedPlain.name, listedPlain.description, listedPlain.location));
        }

        [Fact]
        public async Task PageCountAndAidsKeepTheListToWhatWasAsked()
        {
            AuthFenteVan auth = await StandIn.SignedIn();
            long first = (await auth.CreateAlbum("First", null, null)).aid;
            long second = (await auth.CreateAlbum("Second", null, null)).aid;
            List<Album> all = await auth.GetAlbumList(100001, -1, -1, null);

            // Page 2 with count 1 skips (2-1)*1 = 1 album and takes one, which is the second of
            // the full list.
            Assert.Equal(all[1].aid, Assert.Single(await auth.GetAlbumList(100001, 2, 1, null)).aid);
            // Filtering by aids keeps the albums in creation order.
            Assert.Equal(new[] { first, second }, (await auth.GetAlbumList(100001, -1, -1, first + "," + second)).Select(album => album.aid));
        }

        [Fact]
        public async Task RefusedAlbumCallsComeBackWithTheServersError()
        {
            AuthFenteVan auth = await StandIn.SignedIn();
            Assert.Equal("invalid_request", (await auth.CreateAlbum("", "no name", null)).errorinfo.error);

            auth.AccessToken = "wrong";
            // With an unknown token, the list holds a single Album that carries only the error.
            Assert.Equal("invalid_token", Assert.Single(await auth.GetAlbumList(100001, -1, -1, null)).errorinfo.error);
        }
    }
}
