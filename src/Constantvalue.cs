using System;

namespace CalriVo
{
    /// <summary>
    /// The service's addresses, built from one server address: the environment variable
    /// FENTEVAN_SERVER, read each time an address is used, else https://api.fentevan.com/.
    /// </summary>
    public static class Constantvalue
    {
        public static string Server
        {
            get { return Environment.GetEnvironmentVariable("FENTEVAN_SERVER") ?? "https://api.fentevan.com/"; }
        }

        public static string LoginAuth
        {
            get { return Server + "oauth/authorize?"; }
        }

        public static string OAuthUri
        {
            get { return Server + "oauth/token"; }
        }

        public static string RequestHttpsUri
        {
            get { return Server + "restserver.do"; }
        }
    }
}
