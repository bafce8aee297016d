/*
 * Shows the stored HTML for one module instance in a literal. If that HTML holds a
 * [redirect]url[/redirect] marker and the current page is not DEFAULT, a visitor without any edit
 * permission on the page is sent to that url. The module id comes from the control's own ID, and
 * any exception's message is written into the response.
 */
using System;
using System.Data;
using System.Text.RegularExpressions;

using LANREZO.Web.Lib;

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
            SqlServer sqlServer = new SqlServer(Util.SqlConnectionString());

            // The id is the second '_'-separated part of the control ID, so "Mod_42_x" gives "42".
            string moduleId = this.ID.Split('_')[1];

            DataTable dataTable = sqlServer.ZALDANO_MOD_HTML_Select(moduleId);

            // Cleared first so the literal is empty when no row is found.
            Literal1.Text = string.Empty;

            if (dataTable.Rows.Count > 0)
            {
                // Only the first row is used; the stored text is HTML-encoded and is decoded here
                // for display.
                Literal1.Text = Server.HtmlDecode(dataTable.Rows[0]["HTML_TEXT"].ToString());

                #region Redirect to another page based on the requester authentication

                // Without Singleline the dot does not cross a newline, so the marker must sit on
                // one line; the greedy group spans from the first opening tag to the last closing
                // tag on it.
                string regxPattern = "\\[redirect\\](.*)\\[\\/redirect\\]";
                RegexOptions regxOptions = RegexOptions.IgnoreCase
                                           | RegexOptions.Multiline
                                           | RegexOptions.IgnorePatternWhitespace;
                Regex regx = new Regex(regxPattern, regxOptions);

                Match regxMatch = regx.Match(Literal1.Text);

                if (regxMatch.Success && (Util.PageName(Request.QueryString["Pg"].ToString())).ToUpper() != "DEFAULT")
                {
                    ZALDANOSecurity zaldanoSecurity = new ZALDANOSecurity();
                    zaldanoSecurity.CheckPageAuth(Util.SqlConnectionString(), Util.SiteURL(Request.QueryString["Pg"].ToString()),
                                              Util.PageName(Request.QueryString["Pg"].ToString()));

                    // Any one of these six flags keeps the user on the page, with the marker text
                    // still in the literal.
                    if (!zaldanoSecurity.PageAdd && !zaldanoSecurity.IsAdmin && !zaldanoSecurity.PageAddModules &&
                        !zaldanoSecurity.PageEdit &&
                        !zaldanoSecurity.PageDelete && !zaldanoSecurity.PageMove)
                    {
                        // Group 1 is the text between the tags, used as the target url.
                        Response.Redirect(regxMatch.Groups[1].ToString());        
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
