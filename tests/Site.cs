using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Web;
using MySqlConnector;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LANREZO.Tests
{
    /// <summary>
    /// The site started by run.sh: HTTP requests as a browser makes them (cookies kept, redirects
    /// not followed), and the database behind it.
    /// </summary>
    public class Site
    {
        public const string Url = "http://127.0.0.1:8080/";
        public const string Db = "Server=127.0.0.1;Port=3307;Database=lanrezo;User ID=lanrezo;Password=lanrezo;Treat Tiny As Boolean=false";

        private readonly HttpClient _client;
        public HttpResponseMessage Last;

        public Site()
        {
            _client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false, CookieContainer = new CookieContainer() });
            _client.Timeout = TimeSpan.FromMinutes(3);
        }

        public string Get(string path)
        {
            Last = _client.GetAsync(Url + path).Result;
            return Last.Content.ReadAsStringAsync().Result;
        }

        public string Location { get { return Last.Headers.Location == null ? null : Last.Headers.Location.ToString(); } }

        /// <summary>
        /// Opens the page, fills the inputs whose names end with "$" + key, and posts the form
        /// as the named button (by its id's end) sends it.
        /// </summary>
        public string PostBack(string path, IDictionary<string, string> fields, string button)
        {
            string html = Get(path);
            return Submit(html, fields, button);
        }

        public string Submit(string html, IDictionary<string, string> fields, string button)
        {
            var form = new Dictionary<string, string>();
            foreach (Match m in Regex.Matches(html, "<input[^>]*type=\"hidden\"[^>]*name=\"([^\"]+)\"[^>]*value=\"([^\"]*)\""))
                form[m.Groups[1].Value] = HttpUtility.HtmlDecode(m.Groups[2].Value);
            foreach (var f in fields)
                form[FieldName(html, f.Key)] = f.Value ?? Value(html, FieldName(html, f.Key)); // null: as a checked box sends it
            if (button != null)
                form[FieldName(html, button)] = Value(html, FieldName(html, button));
            string action = HttpUtility.HtmlDecode(Regex.Match(html, "<form[^>]*action=\"([^\"]*)\"").Groups[1].Value);
            Last = _client.PostAsync(Url + action.TrimStart('.', '/'), new FormUrlEncodedContent(form)).Result;
            return Last.Content.ReadAsStringAsync().Result;
        }

        private static string Value(string html, string name)
        {
            return HttpUtility.HtmlDecode(Regex.Match(html, "name=\"" + Regex.Escape(name) + "\"[^>]*value=\"([^\"]*)\"").Groups[1].Value);
        }

        /// <summary>Signs in through Login.aspx.</summary>
        public string SignIn(string user, string password)
        {
            return PostBack("Login.aspx", new Dictionary<string, string> { { "User_Name", user }, { "Password", password } }, "Button1");
        }

        public static string FieldName(string html, string key)
        {
            Match m = Regex.Match(html, "name=\"([^\"]*\\$" + Regex.Escape(key) + ")\"");
            Assert.True(m.Success, "no field " + key);
            return m.Groups[1].Value;
        }

        public static object Scalar(string sql, params object[] args)
        {
            using (var cn = new MySqlConnection(Db))
            using (var cmd = new MySqlCommand(sql, cn))
            {
                for (int i = 0; i < args.Length; i++) cmd.Parameters.AddWithValue("@p" + i, args[i]);
                cn.Open();
                return cmd.ExecuteScalar();
            }
        }
    }
}
