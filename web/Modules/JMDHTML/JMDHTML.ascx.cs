/*
 * Renders one stored HTML block and, if that block holds a redirect marker, sends users with no
 * page rights to the marked address. Page_Load calls HTMLText on every request. HTMLText takes the
 * content key from the control ID, loads the row and decodes it into Literal1, then scans the
 * decoded text for the marker. Any exception is written into the response as its message.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using LANREZO.Web.Lib;
using System.Text.RegularExpressions;

public partial class Modules_JMDHTML : System.Web.UI.UserControl
{
    protected void Page_Load(object sender, EventArgs e)
    {
        HTMLText();
    }
    public void HTMLText()
    {
        try
        {
            SqlServer Db = new SqlServer(Util.SqlConnectionString());

            string s_Content_Id = string.Empty;

            // For an ID such as Mod_42, Params[1] is "42". An ID without an underscore gives a
            // one-element array, so the index throws and the catch prints the message.
            string[] Params = this.ID.Split('_');

            DataTable dt = Db.ZALDANO_MOD_HTML_Select(Params[1].ToString());

            // Cleared first so that no row found renders nothing.
            Literal1.Text = string.Empty;

            if (dt.Rows.Count > 0)
            {
                Literal1.Text = Server.HtmlDecode(dt.Rows[0]["HTML_TEXT"].ToString());

                #region Redirect script
                // Captures the text between [redirect] and [/redirect]. The dot does not match a
                // newline, so the marker must sit on one line. The greedy .* runs to the last
                // closing tag on that line.
                string pattern = "\\[redirect\\](.*)\\[\\/redirect\\]";
                RegexOptions options = RegexOptions.Multiline | RegexOptions.IgnorePatternWhitespace | RegexOptions.IgnoreCase;

                Regex reg = new Regex(pattern, options);
                Match m = reg.Match(Literal1.Text);

                // The redirect never happens on a page named DEFAULT, in any letter case.
                if (m.Success && Util.PageName(Request.QueryString["Pg"].ToString()).ToUpper() != "DEFAULT")
                {
                    ZALDANOSecurity Auth = new ZALDANOSecurity();
                    Auth.CheckPageAuth(Util.SqlConnectionString(), Util.SiteURL(Request.QueryString["Pg"].ToString()), Util.PageName(Request.QueryString["Pg"].ToString()));

                    // Only users holding none of these rights are redirected. Editors and admins
                    // stay on the page and can still see and change the marker.
                    if (!Auth.PageAdd && !Auth.IsAdmin && !Auth.PageAddModules && !Auth.PageEdit && !Auth.PageDelete && !Auth.PageMove)
                    {
                        Response.Redirect(m.Groups[1].ToString());
                    }
                }
                #endregion
            }
            

        }
        catch (Exception ex)
        {
            Response.Write(ex.Message);
        }
    }
    
}
