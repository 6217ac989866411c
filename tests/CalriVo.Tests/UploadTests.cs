/*
 * Uploads a fixed byte array as a photo through AuthFenteVan against the server StandIn starts,
 * after signing in. It checks where the photo lands and that its src serves the same bytes. It
 * also checks how an upload with no album, no file or a bad token comes back.
 */
using System.IO;
using System.Threading.Tasks;
using Windows.Storage;
using Xunit;

namespace CalriVo.Tests
{
    public class UploadTests
    {
        private static readonly byte[] Picture = { 0xFF, 0xD8, 0xFF, 0xE0, 1, 2, 3, 0xFF, 0xD9 };

        /// <summary>
        /// UploadPhoto takes a StorageFile, so the bytes go through a fresh temporary file for each
        /// upload.
        /// </summary>
        private static async Task<StorageFile> WritePicture()
        {
            string path = Path.GetTempFileName();
            await File.WriteAllBytesAsync(path, Picture);
            return await StorageFile.GetFileFromPathAsync(path);
        }

        [Fact]
        public async Task UploadedPhotoLandsInItsAlbumAndIsServedAtItsSrc()
        {
            AuthFenteVan auth = await StandIn.SignedIn();
            long aid = (await auth.CreateAlbum("Lake", null, null)).aid;

            Photo photo = await auth.UploadPhoto(await WritePicture(), "lake.jpg", aid, "At the lake");

            Assert.Null(photo.errorinfo);
            Assert.True(photo.pid > 0);
            Assert.Equal((aid, 100001L, "At the lake"), (photo.aid, photo.uid, photo.caption));
            Assert.Equal(Picture, await HttpRequestHelper.simpleHttpGetBuffer(photo.src));
            // The album's size counts bytes, so one upload of the nine-byte array gives 9.
            Assert.Equal(Picture.Length, Assert.Single(await auth.GetAlbumList(100001, -1, -1, aid.ToString())).size);
        }

        [Fact]
        public async Task UploadWithoutAlbumOrFileOrToken()
        {
            AuthFenteVan auth = await StandIn.SignedIn();
            // Album id 0 sends both uploads to the same default album, which the listing shows
            // with type 1.
            Photo first = await auth.UploadPhoto(await WritePicture(), "a.jpg", 0, null);
            Photo second = await auth.UploadPhoto(await WritePicture(), "b.jpg", 0, null);
            Assert.Equal(first.aid, second.aid);
            Album defaultAlbum = Assert.Single(await auth.GetAlbumList(100001, -1, -1, first.aid.ToString()));
            Assert.Equal(1, defaultAlbum.type);

            // A null file gives null, not an object with errorinfo.
            Assert.Null(await auth.UploadPhoto(null, "none.jpg", 0, null));

            auth.AccessToken = "wrong";
            Assert.Equal("invalid_token", (await auth.UploadPhoto(await WritePicture(), "c.jpg", 0, null)).errorinfo.error);
        }
    }
}
