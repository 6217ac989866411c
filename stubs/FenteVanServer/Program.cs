// Stand-in for the FenteVan service, which can't be reached here. Sign-in is a plain stand-in that
// signs in the first user of accounts.json; tokens, codes and the rest live in memory.
using System.Collections.Concurrent;
using System.Text.Json.Nodes;

FenteVanServer.Create(args).Run();

public static class FenteVanServer
{
    private const int ExpiresIn = 3600;

    /// <summary>Builds the app; the tests start it in-process with --urls http://127.0.0.1:0.</summary>
    public static WebApplication Create(string[] args)
    {
        var app = WebApplication.Create(args);
        JsonNode accounts = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "accounts.json")));
        string clientId = (string)accounts["client_id"], clientSecret = (string)accounts["client_secret"];
        JsonNode signedIn = accounts["users"][0];
        var codes = new ConcurrentDictionary<string, string>(); // code -> redirect_uri
        var tokens = new ConcurrentDictionary<string, JsonNode>(); // access token -> user, null for the app's own
        var albums = new List<JsonObject>(); // aid - 1 -> album; locked, with photos, while in use
        var photos = new List<byte[]>(); // pid - 1 -> the uploaded bytes

        string NewToken(JsonNode user)
        {
            string token = Guid.NewGuid().ToString("N");
            tokens[token] = user;
            return token;
        }

        JsonObject NewAlbum(string server, JsonNode user, string name, string description, string location, int type)
        {
            long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            var album = new JsonObject
            {
                ["aid"] = albums.Count + 1, ["url"] = server + "albums/" + (albums.Count + 1), ["uid"] = user["uid"].DeepClone(), ["name"] = name,
                ["create_time"] = now, ["update_time"] = now, ["description"] = description ?? "", ["location"] = location ?? "",
                ["size"] = 0L, ["visible"] = 0, ["comment_count"] = 0, ["type"] = type
            };
            albums.Add(album);
            return album;
        }

        app.MapGet("/oauth/authorize", (HttpRequest request) =>
        {
            string redirectUri = request.Query["redirect_uri"];
            if (request.Query["client_id"] != clientId) return Error(400, "invalid_client", "unknown client_id");
            if (string.IsNullOrEmpty(redirectUri)) return Error(400, "invalid_request", "redirect_uri is missing");
            switch ((string)request.Query["response_type"])
            {
                case "code":
                    string code = Guid.NewGuid().ToString("N");
                    codes[code] = redirectUri;
                    return Results.Redirect(redirectUri + "?code=" + code);
                case "token":
                    return Results.Redirect(redirectUri + "#access_token=" + NewToken(signedIn) + "&expires_in=" + ExpiresIn);
                default:
                    return Error(400, "unsupported_response_type", "response_type must be code or token");
            }
        });

        app.MapPost("/oauth/token", (HttpRequest request) =>
        {
            var query = request.Query;
            if (query["client_id"] != clientId || query["client_secret"] != clientSecret) return Error(401, "invalid_client", "unknown client_id or wrong client_secret");
            JsonNode user = null;
            switch ((string)query["grant_type"])
            {
                case "authorization_code":
                    // A code serves once, for the redirect_uri it was issued to.
                    if (!codes.TryRemove(query["code"].ToString(), out string redirectUri) || query["redirect_uri"] != redirectUri)
                        return Error(400, "invalid_grant", "the code is unknown, used or issued to another redirect_uri");
                    user = signedIn;
                    break;
                case "client_credentials":
                    break;
                default:
                    return Error(400, "unsupported_grant_type", "grant_type must be authorization_code or client_credentials");
            }
            return Reply(new JsonObject { ["access_token"] = NewToken(user), ["expires_in"] = ExpiresIn, ["refresh_token"] = Guid.NewGuid().ToString("N") });
        });

        app.MapGet("/photos/{pid:int}", (int pid) =>
        {
            lock (albums) return pid >= 1 && pid <= photos.Count ? Results.Bytes(photos[pid - 1], "application/octet-stream") : Error(404, "not_found", "unknown photo");
        });

        app.MapPost("/restserver.do", async (HttpRequest request) =>
        {
            IFormCollection form = request.HasFormContentType ? await request.ReadFormAsync() : null;
            string Param(string name) => form?[name].FirstOrDefault() ?? request.Query[name].FirstOrDefault();
            string server = request.Scheme + "://" + request.Host + "/";

            if (!tokens.TryGetValue(Param("access_token") ?? "", out JsonNode user)) return Error(401, "invalid_token", "missing or unknown access_token");
            if (user == null) return Error(403, "no_user", "the access_token has no user");
            switch (Param("method"))
            {
                case "users.getInfo":
                    string[] fields = Param("fields")?.Split(',');
                    var info = new JsonObject();
                    foreach (var field in user.AsObject().Where(field => fields == null || fields.Contains(field.Key)))
                        info[field.Key] = field.Value.DeepClone();
                    return Reply(new JsonArray(info));
                case "photos.createAlbum":
                    if (string.IsNullOrEmpty(Param("name"))) return Error(400, "invalid_request", "name is missing");
                    lock (albums) return Reply(new JsonObject { ["aid"] = NewAlbum(server, user, Param("name"), Param("description"), Param("location"), 0)["aid"].DeepClone() });
                case "photos.getAlbums":
                    if (!long.TryParse(Param("uid"), out long uid) || !int.TryParse(Param("page") ?? "1", out int page) || page < 1 || !int.TryParse(Param("count") ?? "10", out int count) || count < 1)
                        return Error(400, "invalid_request", "uid, page or count is missing or wrong");
                    string[] aids = Param("aids")?.Split(',');
                    lock (albums)
                    {
                        var listed = albums.Where(album => (long)album["uid"] == uid && (aids == null || aids.Contains(album["aid"].ToString())));
                        return Reply(new JsonArray(listed.Skip((page - 1) * count).Take(count).Select(album => album.DeepClone()).ToArray()));
                    }
                case "photos.upload":
                    IFormFile upload = form?.Files["upload"];
                    if (upload == null) return Error(400, "invalid_request", "the upload file part is missing");
                    var bytes = new MemoryStream();
                    await upload.CopyToAsync(bytes);
                    string aid = Param("aid");
                    lock (albums)
                    {
                        // Without aid the photo goes to the user's default album (type 1), made on first use.
                        var own = albums.Where(album => (long)album["uid"] == (long)user["uid"]);
                        JsonObject album = aid != null ? own.FirstOrDefault(album => album["aid"].ToString() == aid)
                            : own.FirstOrDefault(album => (int)album["type"] == 1) ?? NewAlbum(server, user, "Default", null, null, 1);
                        if (album == null) return Error(400, "invalid_request", "unknown album");
                        photos.Add(bytes.ToArray());
                        album["size"] = (long)album["size"] + bytes.Length;
                        album["update_time"] = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
                        string src = server + "photos/" + photos.Count;
                        return Reply(new JsonObject
                        {
                            ["pid"] = photos.Count, ["aid"] = album["aid"].DeepClone(), ["uid"] = user["uid"].DeepClone(),
                            ["src"] = src, ["src_small"] = src, ["src_big"] = src, ["caption"] = Param("caption") ?? ""
                        });
                    }
                default:
                    return Error(400, "unknown_method", "unknown method");
            }
        });

        return app;
    }

    private static IResult Reply(JsonNode reply, int status = 200)
    {
        return Results.Text(reply.ToJsonString(), "application/json", statusCode: status);
    }

    private static IResult Error(int status, string error, string description)
    {
        return Reply(new JsonObject { ["error"] = error, ["error_description"] = description }, status);
    }
}
