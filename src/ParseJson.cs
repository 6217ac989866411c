/*
 * Maps service replies onto the model classes field by field. A missing key gives null for text, 0
 * for numbers, and null for nested objects and lists. Numbers arrive as doubles and are cast down,
 * so any fraction is dropped. The user and album readers expect the array under "user" that their
 * callers wrap around the reply. The token, error, new-album and photo readers take the reply
 * object as it is. Only ParseErrorinfo builds an ErrorInfo; the other readers leave errorinfo
 * null.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Windows.Data.Json;

namespace CalriVo
{
    /// <summary>
    /// Turns the service's replies into the models, reading each key through AuthFenteVanKey. An
    /// absent key leaves its field at its default. The list replies come wrapped by their callers
    /// as {"user": [...]}.
    /// </summary>
    public static class ParseJson
    {
        /// <summary>
        /// expires_in comes as a JSON number of seconds: the double is truncated to long, and a
        /// missing key gives 0 rather than an error.
        /// </summary>
        public static TokenInfo ParseAccessToken(JsonObject jsonObject)
        {
            return new TokenInfo
            {
                access_token = jsonObject.GetNamedString(AuthFenteVanKey.OAuthAccess_tokenKey, null),
                expires_in = (long)jsonObject.GetNamedNumber(AuthFenteVanKey.OAuthExpires_inKey, 0),
                refresh_token = jsonObject.GetNamedString(AuthFenteVanKey.OAuthRefresh_tokenKey, null)
            };
        }

        /// <summary>
        /// Both fields read as null when their keys are absent, so the result is never null itself
        /// even for a reply with neither key.
        /// </summary>
        public static ErrorInfo ParseErrorinfo(JsonObject jsonObject)
        {
            return new ErrorInfo
            {
                error = jsonObject.GetNamedString(AuthFenteVanKey.OAutherrorKey, null),
                error_description = jsonObject.GetNamedString(AuthFenteVanKey.OAutherror_descriptionKey, null)
            };
        }

        public static UserDetails ParseUserinfo(JsonObject jsonObject)
        {
            // Only the first object of the wrapped "user" array is read. The array must be present
            // and hold at least one object: a missing array gives null, and the call on it then
            // fails.
            JsonObject user = jsonObject.GetNamedArray("user", null).GetObjectAt(0);
            // Kept as null when absent, so hometown_location below stays null instead of becoming
            // an empty HometownLocation; Program reads it through ?. for that reason.
            JsonObject hometown = user.GetNamedObject(AuthFenteVanKey.OAuthHometown_locationKey, null);
            // uid and name are read through the OAlbum keys, the same ones ParseAlbumsinfo uses
            // for an album's uid and name; the work and university lists are null when their key
            // is absent and empty when the array is empty.
            return new UserDetails
            {
                uid = (long)user.GetNamedNumber(AuthFenteVanKey.OAlbumuidKey, 0),
                name = user.GetNamedString(AuthFenteVanKey.OAlbumnameKey, null),
                sex = (int)user.GetNamedNumber(AuthFenteVanKey.OAuthSexKey, 0),
                star = (int)user.GetNamedNumber(AuthFenteVanKey.OAuthStarKey, 0),
                zidou = (int)user.GetNamedNumber(AuthFenteVanKey.OAuthZidouKey, 0),
                vip = (int)user.GetNamedNumber(AuthFenteVanKey.OAuthVipKey, 0),
                birthday = GetText(user, AuthFenteVanKey.OAuthBirthdayKey),
                email_hash = user.GetNamedString(AuthFenteVanKey.OAuthEmail_hashKey, null),
                tinyurl = user.GetNamedString(AuthFenteVanKey.OAuthTinyurlKey, null),
                headurl = user.GetNamedString(AuthFenteVanKey.OAuthHeadurlKey, null),
                mainurl = user.GetNamedString(AuthFenteVanKey.OAuthMainurlKey, null),
                hometown_location = hometown == null ? null : new HometownLocation
                {
                    country = hometown.GetNamedString(AuthFenteVanKey.OAuthCountryKey, null),
                    province = hometown.GetNamedString(AuthFenteVanKey.OAuthProvinceKey, null),
                    city = hometown.GetNamedString(AuthFenteVanKey.OAuthCityKey, null)
                },
                work_history = user.GetNamedArray(AuthFenteVanKey.OAuthWork_infoKey, null)?.Select(item => item.GetObject()).Select(work => new WorkInfo
                {
                    company_name = work.GetNamedString(AuthFenteVanKey.OAuthCompany_nameKey, null),
                    description = work.GetNamedString(AuthFenteVanKey.OAuthDescriptionKey, null),
                    start_date = GetText(work, AuthFenteVanKey.OAuthStart_dateKey),
                    end_date = GetText(work, AuthFenteVanKey.OAuthEnd_dateKey)
                }).ToList(),
                university_history = user.GetNamedArray(AuthFenteVanKey.OAuthUniversity_infoKey, null)?.Select(item => item.GetObject()).Select(university => new UniversityInfo
                {
                    name = university.GetNamedString(AuthFenteVanKey.OAuthUniversitynameKey, null),
                    year = GetText(university, AuthFenteVanKey.OAuthUniversityyearKey),
                    department = university.GetNamedString(AuthFenteVanKey.OAuthUniversitydepartmentKey, null)
                }).ToList()
            };
        }

        /// <summary>
        /// Each array element must be a JSON object, read through GetObject. An empty array gives
        /// an empty list, and the reply's order is kept.
        /// </summary>
        public static List<Album> ParseAlbumsinfo(JsonObject jsonObject)
        {
            // Select runs on whatever GetNamedArray returns, so a reply with no "user" array
            // throws here instead of giving an empty list; callers must always wrap it.
            return jsonObject.GetNamedArray("user", null).Select(item => item.GetObject()).Select(album => new Album
            {
                aid = (long)album.GetNamedNumber(AuthFenteVanKey.OAlbumaidKey, 0),
                url = album.GetNamedString(AuthFenteVanKey.OAlbumurlKey, null),
                uid = (long)album.GetNamedNumber(AuthFenteVanKey.OAlbumuidKey, 0),
                name = album.GetNamedString(AuthFenteVanKey.OAlbumnameKey, null),
                create_time = (long)album.GetNamedNumber(AuthFenteVanKey.OAlbumcreate_timeKey, 0),
                update_time = (long)album.GetNamedNumber(AuthFenteVanKey.OAlbumupdate_timeKey, 0),
                description = album.GetNamedString(AuthFenteVanKey.OAlbumdescriptionKey, null),
                location = album.GetNamedString(AuthFenteVanKey.OAlbumlocationKey, null),
                size = (long)album.GetNamedNumber(AuthFenteVanKey.OAlbumsizeKey, 0),
                visible = (int)album.GetNamedNumber(AuthFenteVanKey.OAlbumvisibleKey, 0),
                comment_count = (int)album.GetNamedNumber(AuthFenteVanKey.OAlbumcomment_countKey, 0),
                type = (int)album.GetNamedNumber(AuthFenteVanKey.OAlbumtypeKey, 0)
            }).ToList();
        }

        public static AlbumCreate ParseCreateAlbuminfo(JsonObject jsonObject)
        {
            // Only aid is read; a reply without it gives aid 0.
            return new AlbumCreate { aid = (long)jsonObject.GetNamedNumber(AuthFenteVanKey.OAlbumaidKey, 0) };
        }

        public static Photo ParsePhotoinfo(JsonObject jsonObject)
        {
            // The photo reply is read as a flat object, with no "user" wrapper; src, src_small and
            // src_big are each read from their own key.
            return new Photo
            {
                pid = (long)jsonObject.GetNamedNumber(AuthFenteVanKey.OAuthPidKey, 0),
                aid = (long)jsonObject.GetNamedNumber(AuthFenteVanKey.OAlbumaidKey, 0),
                uid = (long)jsonObject.GetNamedNumber(AuthFenteVanKey.OAlbumuidKey, 0),
                src = jsonObject.GetNamedString(AuthFenteVanKey.OAuthPhotosrcKey, null),
                src_small = jsonObject.GetNamedString(AuthFenteVanKey.OAuthPhotosrc_smallKey, null),
                src_big = jsonObject.GetNamedString(AuthFenteVanKey.OAuthPhotosrc_bigKey, null),
                caption = jsonObject.GetNamedString(AuthFenteVanKey.OAuthPhotocaptionKey, null)
            };
        }

        /// <summary>
        /// For the values that come as a number or as text (birthday, start_date, end_date, year):
        /// kept as text either way.
        /// </summary>
        private static string GetText(JsonObject jsonObject, string key)
        {
            // The value can be a number or text, so this reader takes no default. Checking first
            // turns an absent key into null, so GetNamedValue is never called on a missing key.
            if (!jsonObject.ContainsKey(key)) return null;
            IJsonValue value = jsonObject.GetNamedValue(key);
            // Numbers are printed in the invariant culture, so 1990 gives "1990" and -1 gives "-1"
            // on every machine; any other value is read as a string.
            return value.ValueType == JsonValueType.Number ? value.GetNumber().ToString(CultureInfo.InvariantCulture) : value.GetString();
        }
    }
}
