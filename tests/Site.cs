/*
 * A test client for the running site and its database. Each Site wraps one HttpClient whose
 * handler shares a CookieContainer, so a sign-in cookie carries over between that instance's
 * requests, and it stores every response in Last, which Location and the tests' status checks
 * read. Submit rebuilds a page's form from its HTML as a browser would, lays the caller's fields
 * over it and posts it. Scalar runs SQL straight against the database. The assembly attribute
 * turns off parallel tests, because all tests share one site and one database.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using MySqlConnector;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LANREZO.Tests
{
    /// <summary>
    /// The site started by run.sh: HTTP requests as a browser makes them (cookies kept, redirects
    /// not followed, forms posted with what their controls hold), and the database behind it.
    /// </summary>
    public class Site
    {
        /// <summary>
        /// Request paths are appended to this address with nothing in between.
        /// </summary>
        public const string Url = "http://127.0.0.1:8080/";
        public const string Db = "Server=127.0.0.1;Port=3307;Database=lanrezo;User ID=lanrezo;Password=lanrezo;Treat Tiny As Boolean=false;No Backslash Escapes=true";
        /// <summary>A field value that unchecks a box.</summary>
        public const string Off = "\0off";

        private readonly HttpClient _client;
        public readonly CookieContainer Cookies = new CookieContainer();
        /// <summary>
        /// Holds the response of the most recent Get or Submit; it is null until the first request.
        /// </summary>
        public HttpResponseMessage Last;

        public Site()
        {
            // Redirects are not followed, so a test can read a 302 and its Location.
            _client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false, CookieContainer = Cookies });
            _client.Timeout = TimeSpan.FromMinutes(3);
        }

        public string Get(string path)
        {
            Last = _client.GetAsync(Url + path).Result;
            // Blocks on the async calls. The body is read whatever the status, so the text of a
            // 403 page is returned too.
            return Last.Content.ReadAsStringAsync().Result;
        }

        /// <summary>
        /// Gives null when the last response had no Location header, as with a 200.
        /// </summary>
        public string Location { get { return Last.Headers.Location == null ? null : Last.Headers.Location.ToString(); } }

        public string PostBack(string path, IDictionary<string, string> fields, string button)
        {
            // The page is fetched first so the form's current values and its action come from the
            // server.
            return Submit(Get(path), fields, button);
        }

        /// <summary>
        /// Posts the page's form as a browser does, with the inputs whose names end with "$" + key
        /// set (null checks a box, Off unchecks it), as the named button, and with a file if given.
        /// </summary>
        public string Submit(string html, IDictionary<string, string> fields, string button, string fileField = null, string fileName = null, byte[] file = null)
        {
            // The form is built in three passes, inputs, then selects, then textareas, and a later
            // entry with the same name replaces an earlier one.
            var form = new Dictionary<string, string>();
            foreach (Match m in Regex.Matches(html, "<input([^>]*)>"))
            {
                string a = m.Groups[1].Value, type = Attr(a, "type"), name = Attr(a, "name");
                // As in a browser, these are not sent: inputs without a name, submit buttons, file
                // inputs, and checkboxes or radios that are not checked. A checked box with no
                // value attribute sends "on".
                if (name == null || type == "submit" || type == "file" || ((type == "checkbox" || type == "radio") && !a.Contains("checked")))
                    continue;
                form[name] = Attr(a, "value") ?? (type == "checkbox" ? "on" : "");
            }
            foreach (Match m in Regex.Matches(html, "<select[^>]*?name=\"([^\"]+)\"[^>]*>(.*?)</select>", RegexOptions.Singleline))
            {
                // The option marked selected wins, provided it is written with selected before
                // value. Otherwise the first option that has a value is used.
                Match o = Regex.Match(m.Groups[2].Value, "<option selected=\"selected\" value=\"([^\"]*)\"");
                if (!o.Success) o = Regex.Match(m.Groups[2].Value, "<option[^>]*value=\"([^\"]*)\"");
                if (o.Success) form[m.Groups[1].Value] = WebUtility.HtmlDecode(o.Groups[1].Value);
            }
            foreach (Match m in Regex.Matches(html, "<textarea[^>]*name=\"([^\"]+)\"[^>]*>(.*?)</textarea>", RegexOptions.Singleline))
                form[m.Groups[1].Value] = WebUtility.HtmlDecode(m.Groups[2].Value).TrimStart('\r', '\n');
            foreach (var f in fields)
            {
                // A key such as Password stands for the control whose name ends in "$Password".
                string name = FieldName(html, f.Key);
                if (f.Value == Off) form.Remove(name);
                else form[name] = f.Value ?? Value(html, name) ?? "on";
            }
            if (button != null)
                form[FieldName(html, button)] = Value(html, FieldName(html, button));

            string action = WebUtility.HtmlDecode(Regex.Match(html, "<form[^>]*action=\"([^\"]*)\"").Groups[1].Value);
            HttpContent content = new FormUrlEncodedContent(form);
            // With a file, the form goes as multipart/form-data: each field is its own part and
            // the file sits under its control's name. Without a file it goes URL-encoded.
            if (file != null)
            {
                var multipart = new MultipartFormDataContent();
                foreach (var f in form) multipart.Add(new StringContent(f.Value), f.Key);
                multipart.Add(new ByteArrayContent(file), FieldName(html, fileField), fileName);
                content = multipart;
            }
            // Leading dots and slashes are stripped from the relative action before it is put
            // after Url.
            Last = _client.PostAsync(Url + action.TrimStart('.', '/'), content).Result;
            return Last.Content.ReadAsStringAsync().Result;
        }

        private static string Attr(string tag, string attribute)
        {
            // The \b stops a search from matching inside a longer attribute name; for example,
            // "type" is not found in subtype="x", because there is no word boundary between "b"
            // and "t".
            Match m = Regex.Match(tag, "\\b" + attribute + "=\"([^\"]*)\"");
            return m.Success ? WebUtility.HtmlDecode(m.Groups[1].Value) : null;
        }

        private static string Value(string html, string name)
        {
            // Returns the value attribute of the first tag carrying exactly that name, or null if
            // the tag or the attribute is missing.
            Match m = Regex.Match(html, "<[^>]*name=\"" + Regex.Escape(name) + "\"[^>]*>");
            return m.Success ? Attr(m.Value, "value") : null;
        }

        /// <summary>Form fields from name, value, name, value, ...</summary>
        public static Dictionary<string, string> Fields(params string[] pairs)
        {
            var d = new Dictionary<string, string>();
            // Reads the pairs two at a time. A repeated name keeps its last value, and an odd
            // count throws IndexOutOfRangeException on the final name.
            for (int i = 0; i < pairs.Length; i += 2) d[pairs[i]] = pairs[i + 1];
            return d;
        }

        /// <summary>Signs in through Login.aspx.</summary>
        public string SignIn(string user, string password)
        {
            return PostBack("Login.aspx", new Dictionary<string, string> { { "User_Name", user }, { "Password", password } }, "Button1");
        }

        public static string FieldName(string html, string key)
        {
            // The key must close the name after a "$": key Password matches a name ending in
            // "$Password" but not "$PasswordConfirm", because the closing quote must follow. The
            // first match in the page wins.
            Match m = Regex.Match(html, "name=\"([^\"]*\\$" + Regex.Escape(key) + ")\"");
            // Fails the test at once when the page has no such control.
            Assert.True(m.Success, "no field " + key);
            return m.Groups[1].Value;
        }

        public static object Scalar(string sql, params object[] args)
        {
            using (var cn = new MySqlConnection(Db))
            using (var cmd = new MySqlCommand(sql, cn))
            {
                // Arguments bind to @p0, @p1, … in order, the same names the SQL text uses.
                for (int i = 0; i < args.Length; i++) cmd.Parameters.AddWithValue("@p" + i, args[i]);
                cn.Open();
                // Returns the first column of the first row, or null when the statement returns no
                // rows, as INSERT, UPDATE and DELETE do.
                return cmd.ExecuteScalar();
            }
        }
    }
}
