using System;
using System.Collections.Generic;
using System.Linq;

namespace CalriVo
{
    public static class HttpUtil
    {
        /// <summary>Escapes a query value; null gives an empty value.</summary>
        public static string UrlEncode(string value)
        {
            return Uri.EscapeDataString(value ?? "");
        }

        /// <summary>
        /// Gives "name=value&amp;name=value" with no leading "?". Values are not encoded here; the
        /// callers encode what needs it.
        /// </summary>
        public static string GetQueryFromParas(List<QueryParameter> paras)
        {
            return string.Join("&", paras.Select(p => p.Name + "=" + p.Value));
        }
    }
}
