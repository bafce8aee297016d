using System;
using System.Configuration;

namespace LANREZO.Web.Lib
{
    /// <summary>
    /// Reads the site's settings and the parts of the page address (the Pg value) that the
    /// modules key their data on.
    /// </summary>
    public static class Util
    {
        public static string SqlConnectionString()
        {
            return ConfigurationManager.ConnectionStrings["LANREZO"].ConnectionString;
        }

        /// <summary>
        /// The address between "//" and the last "/" of its path: host[:port] and any virtual folder.
        /// </summary>
        public static string SiteURL(string URI)
        {
            string path = StripQuery(URI);
            int start = path.IndexOf("//");
            start = start < 0 ? 0 : start + 2;
            int end = path.LastIndexOf('/');
            return end < start ? path.Substring(start) : path.Substring(start, end - start);
        }

        /// <summary>
        /// The last path segment without its query and ".aspx"; a bare name comes back as it is.
        /// </summary>
        public static string PageName(string URI)
        {
            string path = StripQuery(URI);
            string name = path.Substring(path.LastIndexOf('/') + 1);
            return name.EndsWith(".aspx", StringComparison.OrdinalIgnoreCase) ? name.Substring(0, name.Length - 5) : name;
        }

        /// <summary>
        /// The query after "?", or "" when there is none.
        /// </summary>
        public static string PageParams(string URI)
        {
            int q = URI.IndexOf('?');
            return q < 0 ? string.Empty : URI.Substring(q + 1);
        }

        private static string StripQuery(string URI)
        {
            int q = URI.IndexOf('?');
            return q < 0 ? URI : URI.Substring(0, q);
        }
    }
}
