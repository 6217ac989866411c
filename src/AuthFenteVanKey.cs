/*
 * Gathers the string names used when talking to an OAuth-protected web service: the parameters of
 * the authorization request and of the code-for-token exchange, the fields of the token and error
 * responses, the common call parameters, and the field names of album, user profile and photo
 * records. The class holds no state and no methods, and every member is a public const string, so
 * callers read the values directly without creating an instance. Several constants share the same
 * text because the same key appears in different records. The constant chosen only records which
 * record is meant; at runtime the values are identical.
 */
using System;
using System.Runtime.Serialization.Json;

namespace CalriVo
{
    /// <summary>
    /// Because these are const fields, C# copies each value into every assembly that references it
    /// at compile time. Changing a value here only takes effect in those assemblies after they are
    /// rebuilt.
    /// </summary>
    public class AuthFenteVanKey
    {
        /***************一登录常量*******************/
        /**
        * client_id为不可变参数，值为API Key，获取AccessToken时必须提供
        */
        public const String OAuthClientIdKey = "client_id";
        /**
         * client_secret为不可变参数，值为Secret Key，获取AccessToken时必须提供
         */
        public const String OAuthClientSecretKey = "client_secret";
        /**
         * response_type为不可变参数，值固定为"token"，必须提供
         */
        public const String OAuthResponse_typeKey = "response_type";
        /**
         * display为可选参数，默认值为"page"，用于指定授权页面的样式类型
         */
        public const String OAuthDisplayKey = "display";
        /**
         * redirect_uri是不可变参数，值为授权结束后的回调页地址，必须提供
         */
        public const String OAuthRedirectUriKey = "redirect_uri";
        /**
         * response_type为不可变参数，用来获取code值，有则必须包含。获取完code值之后整个过程的response_type参数都应使用"code"
         */
        public const String OAuthResponseTypeKey = "response_type";
        /**
         * scope为可选参数，用来指定应用程序期望获取用户授予权限的范围列表，比如有发download等权限，多个请用空格隔开
         */
        public const String OAuthScopeKey = "scope";

        /****以下是获取Token过程中使用的参数，用户请求使用的具体信息如下*****/
        /**
         * grant_type为不可变参数，值固定为"authorization_code"，必须提供
         */
        public const String OAuthGrantTypeKey = "grant_type";
        /**
         * code为上一步返回的参数值，必须提供
         */
        public const String OAuthCodeKey = "code";

        /****以下是返回值常量******/
        /**
         * access_token为返回的请求所授权的SessionKey
         */
        public const String OAuthAccess_tokenKey = "access_token";
        /**
         * expires_in为返回的秒数时间，表示用户在该秒数之内进行的Api调用不再提示鉴权
         */
        public const String OAuthExpires_inKey = "expires_in";
        /**
         * refresh_token为返回的参数，用来与session_key交换新的session_key和access_token
         */
        public const String OAuthRefresh_tokenKey = "refresh_token";
        /**
         * error为错误信息类型
         */
        public const String OAutherrorKey = "error";
        /**
         * error_description为错误信息描述
         */
        public const String OAutherror_descriptionKey = "error_description";
      
        /****我已拥有的相册*******/
        /**
         * aid 相册Id
         */
        public const String OAlbumaidKey = "aid";
        /**
         * url 相册地址
         */
        public const String OAlbumurlKey = "url";
        /**
         * uid 所属人Id
         */
        public const String OAlbumuidKey = "uid";
        /**
         * name 相册名称
         */
        public const String OAlbumnameKey = "name";
        /**
         * create_time 创建时间，UNIX时间戳
         */
        public const String OAlbumcreate_timeKey = "create_time";
        /**
         * update_time 更新时间，UNIX时间戳
         */
        public const String OAlbumupdate_timeKey = "update_time";
        /**
         * description 相册描述
         */
        public const String OAlbumdescriptionKey = "description";
        /**
         * location 照片拍摄地点
         */
        public const String OAlbumlocationKey = "location";
        /**
         * size 照片大小（单位：Byte）
         */
        public const String OAlbumsizeKey = "size";
        /**
         * visible 谁可以看，0-->所以人都可以看，1-->好友可以看，2-->仅自己可以看，3-->密码保护
         */
        public const String OAlbumvisibleKey = "visible";
        /**
         * comment_count 相册的评论数
         */
        public const String OAlbumcomment_countKey = "comment_count";
        /**
         * type 相册类型
         */
        public const String OAlbumtypeKey = "type";

        /********调用参数说明*************/
        /**
         * method为不可变参数，表示调用的方法名，具体支持的接口见新鲜事接口说明
         */
        public const String OAuthMetholdKey = "method";
        /**
         * v为不可变参数
         */
        public const String OAuthVersionKey = "v";
        /**
         * call_id为必须参数，表示调用方法所需要的序列号，传入的call_id必须大于服务器上一次所被调用的call_id的值
         */
        public const String OAuthCall_idKey = "call_id";
        /**
         * format为调用的返回格式，目前允许的值为json, xml
         */
        public const String OAuthFormatKey = "format";
        /**
         * page为可选参数，默认值为“1”，表示返回结果的页码
         */
        public const String OAuthPageKey = "page";

        /*****获取用户列表参数********/
        /**
         * aids为必须参数，表示要获取照片的相册Id串，多个ID之间用逗号分隔
         */
        public const String OAuthAidsKey = "aids";
        /**
         * count为可选参数，默认值为“27”，表示一页中的照片数量
         */
        public const String OAuthCountKey = "count";

        //获取用户的所有all信息，参数表示对应的属性列表，多个属性之间用逗号分隔
        //         *users.getInfo和users.getLoggedInUser里面的fields参数对应的值，支持如下常量定义：
        //                  * USER_ID ("uid"), NAME ("name"), SEX ("sex"), STAR ("star"), ZIDOU ("zidou"), VIP ("vip"),
        //        	              BIRTHDAY ("birthday"), EMAIL_HASH ("email_hash"), TINYURL ("tinyurl"), HEADURL ("headurl"),
        //        	              MAINURL    ("mainurl"), HOMETOWN_LOCATION ("hometown_location"), WORK_HISTORY ("work_history"),
        //        	              UNIVERSITY_HISTORY ("university_history"), HS_HISTORY ("hs_history");
        /**
         * fields:完整字段信息包括
         * sex表示性别；
         */
        public const String OAuthfieldsKey = "fields";
        /// <summary>
        /// Key for the gender field. It is one of the values that can be listed in the fields
        /// parameter, and the block comment above covers both fields and this key.
        /// </summary>
        public const String OAuthSexKey = "sex";
        /**
         * star为1表示星级认证，0表示没有；
         */
        public const String OAuthStarKey = "star";
        /**
         * zidou表示认证，0表示没有认证，如果大于0则表示认证的类型
         */
        public const String OAuthZidouKey = "zidou";
        /**
         * vip为1表示vip认证，0表示非vip认证
         */
        public const String OAuthVipKey = "vip";
        /**
         * birthday表示生日
         */
        public const String OAuthBirthdayKey = "birthday";
        /**
         * email_hash表示 用户的邮箱hash
         */
        public const String OAuthEmail_hashKey = "email_hash";
        /**
         * tinyurl表示方形头像地址
         */
        public const String OAuthTinyurlKey = "tinyurl";
        /**
         * headurl表示头像地址
         */
        public const String OAuthHeadurlKey = "headurl";
        /**
         * mainurl表示主站头像地址
         */
        public const String OAuthMainurlKey = "mainurl";
        /**
         * hometown_location:结构体，用户的家乡，包括以下字段：
         * country表示国家字符串，province表示省字符串，city表示城市字符串
         */
        public const String OAuthHometown_locationKey = "hometown_location";
        /// <summary>
        /// Read inside the hometown_location object rather than at the top level of a user record.
        /// Country, province and city each hold a plain string.
        /// </summary>
        public const String OAuthCountryKey = "country";
        public const String OAuthProvinceKey = "province";
        /// <summary>
        /// City is the last of the three hometown_location keys. A user record without
        /// hometown_location has none of them to read.
        /// </summary>
        public const String OAuthCityKey = "city";
        /**
         * work_history: 结构体数组，用户的工作经历，每一项工作经历包括以下字段：
        company_name表示公司名称
        description表示工作描述
        start_date表示起始时间，格式为year-month，如果不填，则为-1
        end_date表示结束时间，格式为year-month，如果不填，则为-1如果当前正好在工作，则描述为"现在"
         */
        
        public const String OAuthWork_infoKey = "work_history";
        //工作经历
        public const String OAuthCompany_nameKey = "company_name";//公司名称
        /// <summary>
        /// This has the same text as OAlbumdescriptionKey. Here it marks the description inside a
        /// work_history entry, while the album constant marks an album's description; code that
        /// compares by value cannot tell the two apart.
        /// </summary>
        public const String OAuthDescriptionKey = "description";//工作描述
        /// <summary>
        /// Both date keys hold a year-month value, or -1 when the user left it blank. A numeric
        /// check alone therefore cannot separate a real date from a missing one.
        /// </summary>
        public const String OAuthStart_dateKey = "start_date";//起始时间
        /// <summary>
        /// The end date may hold the text for "present" instead of year-month when the job is
        /// current, so parsing must not assume it is always a date or -1.
        /// </summary>
        public const String OAuthEnd_dateKey = "end_date";//结束时间
        /**
         * university_history: 结构体数组，用户的大学经历，每一项大学经历包括以下字段
        name表示大学名称
        year表示入学时间，格式为year，如果不填则为-1
        department表示系所名称
         */
        public const String OAuthUniversity_infoKey = "university_history";//大学经历
        /// <summary>
        /// Each university_history entry is one element of an array, so these three keys are read
        /// per element. Name has the same text as OAlbumnameKey and OAuthHs_infonameKey.
        /// </summary>
        public const String OAuthUniversitynameKey = "name";//大学名称
        /// <summary>
        /// The enrolment year is a bare year, or -1 when not filled in. A negative value means
        /// missing, not a real year.
        /// </summary>
        public const String OAuthUniversityyearKey = "year";//入学时间
        public const String OAuthUniversitydepartmentKey = "department";//系所名称
        /// <summary>
        /// This is a top-level user field alongside university_history, not nested inside it. The
        /// two keys below are read inside each of its entries.
        /// </summary>
        public const String OAuthHs_infoKey = "hs_history";//高中经历
        public const String OAuthHs_infonameKey = "name";//高中名称
        /// <summary>
        /// The graduation year of a high school entry uses the key grad_year, unlike the year key
        /// used in university entries. The two cannot share one constant.
        /// </summary>
        public const String OAuthHs_infograd_yearKey = "grad_year";//毕业时间

        /******************获取照片参数**************/
        /**
         * caption:照片的描述
         */
        public const String OAuthCaptionKey = "caption";
        /**
         * pid:照片的id
         */
        public const String OAuthPidKey = "pid";
        /**
         * src:照片地址
         */
        public const String OAuthPhotosrcKey = "src";
        /**
         * src_small:照片小图地址
         */
        public const String OAuthPhotosrc_smallKey = "src_small";
        /**
         * src_big:照片大图
         */
        public const String OAuthPhotosrc_bigKey = "src_big";
        /**
         * caption:照片描述
         */
        public const String OAuthPhotocaptionKey = "caption";
    }
}
