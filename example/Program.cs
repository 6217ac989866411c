// Runs every job of CalriVo, in order, against the server that FENTEVAN_SERVER names.
using System.Web;
using CalriVo;
using Windows.Storage;

// Needs exactly four arguments and an existing photo file. Otherwise it prints usage and exits
// with 2, which keeps it apart from the 1 used for a failed job.
if (args.Length != 4 || !File.Exists(args[2]))
{
    Console.WriteLine("usage: FENTEVAN_SERVER=http://127.0.0.1:5080/ dotnet run --project example -- CLIENT_ID CLIENT_SECRET PHOTO_FILE ALBUM_NAME");
    return 2;
}

// args[0] is set as both AppKey and ClientId, because the sign-in address carries AppKey as its
// client_id, as AuthorizationTests checks.
var auth = new AuthFenteVan { AppKey = args[0], ClientId = args[0], ClientSecret = args[1], RedirectUri = "http://127.0.0.1/callback" };
string address = auth.GetAuthorization(new List<string> { "read_user_album", "photo_upload" });
Console.WriteLine("sign-in address: " + address);

// The browser's part: the sign-in page sends the browser on to the redirect URI with the code.
using (var browser = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false }))
{
    // With redirects off, the sign-in reply's Location header stays readable here instead of being
    // followed.
    HttpResponseMessage signIn = await browser.GetAsync(address);
    // The code is taken from the query of Location, so .../callback?code=abc gives "abc". With no
    // Location or no code, Code stays null.
    auth.Code = signIn.Headers.Location == null ? null : HttpUtility.ParseQueryString(signIn.Headers.Location.Query)["code"];
    if (auth.Code == null)
    {
        Console.WriteLine("sign-in failed: " + await signIn.Content.ReadAsStringAsync());
        return 1;
    }
}

TokenInfo token = await auth.GetAccessToken();
// The ?. lets a null reply reach Failed, which then reports "no reply" instead of throwing.
if (Failed("token", token, token?.errorinfo)) return 1;
Console.WriteLine($"access token: {token.access_token}, expires in {token.expires_in} s");

UserDetails user = await auth.Getuserinfo();
if (Failed("profile", user, user?.errorinfo)) return 1;
Console.WriteLine($"user {user.uid}: {user.name}, from {user.hometown_location?.city}, {user.hometown_location?.province}, {user.hometown_location?.country}");
// Only the first entry is shown; a missing list or entry prints blanks through ?. instead of
// failing.
WorkInfo work = user.work_history?.FirstOrDefault();
Console.WriteLine($"work: {work?.company_name}, {work?.description}, from {work?.start_date} to {work?.end_date}");
UniversityInfo university = user.university_history?.FirstOrDefault();
Console.WriteLine($"university: {university?.name}, {university?.department}, from {university?.year}");

AlbumCreate album = await auth.CreateAlbum(args[3], null, null);
if (Failed("new album", album, album?.errorinfo)) return 1;
Console.WriteLine($"new album: {album.aid}");

// Uploads into the album just created, by its aid.
Photo photo = await auth.UploadPhoto(await StorageFile.GetFileFromPathAsync(args[2]), Path.GetFileName(args[2]), album.aid, null);
if (Failed("upload", photo, photo?.errorinfo)) return 1;
Console.WriteLine($"photo {photo.pid} in album {photo.aid}: {photo.src}");

List<Album> albums = await auth.GetAlbumList((int)user.uid, -1, -1, null);
// A refused list comes back as one Album holding errorinfo (AlbumTests checks this), so the first
// entry's errorinfo decides; an empty list passes.
if (Failed("album list", albums, albums?.FirstOrDefault()?.errorinfo)) return 1;
foreach (Album each in albums)
{
    // update_time is UNIX seconds, shown in the universal sortable form.
    Console.WriteLine($"album {each.aid}: {each.name}, {each.size} bytes, updated {DateTimeOffset.FromUnixTimeSeconds(each.update_time):u}");
}
return 0;

// Failure means no reply or an error set; both ends of the job print one line.
static bool Failed(string job, object result, ErrorInfo error)
{
    if (result != null && error == null) return false;
    Console.WriteLine(job + " failed: " + (error == null ? "no reply" : error.error + ": " + error.error_description));
    return true;
}
