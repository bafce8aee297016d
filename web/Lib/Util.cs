using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Security.Cryptography;
using System.Web.Security;
using System.Xml.Linq;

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

        /// <summary>
        /// A random salt of the given number of bytes, Base64-encoded.
        /// </summary>
        public static string CreateSalt(int size)
        {
            byte[] buffer = new byte[size];
            using (RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider())
            {
                rng.GetBytes(buffer);
            }
            return Convert.ToBase64String(buffer);
        }

        /// <summary>
        /// The stored form of a password: SHA1 of the password followed by its salt, as
        /// Login.VerifyPassword computes it.
        /// </summary>
        public static string CreatePasswordHash(string password, string salt)
        {
            return FormsAuthentication.HashPasswordForStoringInConfigFile(password + salt, "SHA1");
        }

        /// <summary>
        /// The names of the folder's files with one of the extensions whose names contain the
        /// search text, joined with ";".
        /// </summary>
        public static string GetFileNames(string folder, string[] extensions, string search)
        {
            List<string> names = new List<string>();
            foreach (string file in Directory.GetFiles(folder))
            {
                string name = Path.GetFileName(file);
                if (Array.IndexOf(extensions, Path.GetExtension(name).ToLower()) >= 0
                    && name.IndexOf(search, StringComparison.OrdinalIgnoreCase) >= 0)
                    names.Add(name);
            }
            names.Sort(StringComparer.OrdinalIgnoreCase);
            return string.Join(";", names.ToArray());
        }

        // The options of a form column (COL_EXT_DATA) are the attributes of one <Options /> element.

        public static string SingleLineOptionsToDb(bool required, string maxLength)
        {
            return OptionsToDb("Required", required.ToString(), "MaxLength", maxLength);
        }

        public static string MultiLineOptionsToDb(bool required, string totalLines)
        {
            return OptionsToDb("Required", required.ToString(), "TotalLines", totalLines);
        }

        public static string CheckBoxOptionsToDb(string defaultValue)
        {
            return OptionsToDb("Default", defaultValue);
        }

        /// <summary>
        /// The list's items are kept joined with ";", as NewRecord splits them.
        /// </summary>
        public static string ListOptionsToDb(bool required, string items, string defaultValue)
        {
            return OptionsToDb("Required", required.ToString(), "Items", items, "Default", defaultValue);
        }

        public static string LookupOptionsToDb(bool required, string source, string field)
        {
            return OptionsToDb("Required", required.ToString(), "Source", source, "Field", field);
        }

        public static bool IsRequired(string options) { return Option(options, "Required") == bool.TrueString; }
        public static string TextMaxLength(string options) { return Option(options, "MaxLength"); }
        public static string TextTotalLines(string options) { return Option(options, "TotalLines"); }
        public static string CheckBoxDefault(string options) { return Option(options, "Default") == bool.TrueString ? "True" : "False"; }
        public static string ListItems(string options) { return Option(options, "Items"); }
        public static string ListDefault(string options) { return Option(options, "Default"); }
        public static string LookupSource(string options) { return Option(options, "Source"); }
        public static string LookupField(string options) { return Option(options, "Field"); }

        private static string OptionsToDb(params string[] namesAndValues)
        {
            XElement element = new XElement("Options");
            for (int i = 0; i < namesAndValues.Length; i += 2)
                element.SetAttributeValue(namesAndValues[i], namesAndValues[i + 1] ?? string.Empty);
            return element.ToString();
        }

        private static string Option(string options, string name)
        {
            if (!options.StartsWith("<Options")) return string.Empty;
            XAttribute attribute = XElement.Parse(options).Attribute(name);
            return attribute == null ? string.Empty : attribute.Value;
        }

        private static string StripQuery(string URI)
        {
            int q = URI.IndexOf('?');
            return q < 0 ? URI : URI.Substring(0, q);
        }
    }
}
