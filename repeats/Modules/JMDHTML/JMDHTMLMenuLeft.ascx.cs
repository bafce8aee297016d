/*
 * Builds the left menu HTML for the current page from two result tables, the first giving heading
 * links and the second list items. A row is shown only when the current user matches one of its
 * semicolon-separated view roles. The markup is placed in the literal.
 */
using System;
using System.Text;
using System.Web;
using System.Data;
using System.Security.Principal;

using LANREZO.Web.Lib;

public partial class Modules_JMDHTML_JMDHTMLMenuLeft : System.Web.UI.UserControl
{
    protected void Page_Load(object sender, EventArgs e)
    {
        LeftMenu(Request.QueryString["Pg"].ToString());
    }

    #region Custom functions

    public void LeftMenu(string URI)
    {
        SqlServer sqlServer = new SqlServer(Util.SqlConnectionString());

        StringBuilder sb = new StringBuilder();

        IPrincipal currentUserCredentials = System.Web.HttpContext.Current.User;

        string[] arrViewRoles;
        
        // Site and page name are both derived from the Pg query value.
        DataSet dsLeftMenu = sqlServer.ZALDANO_MOD_HTML_LEFT_MENU(Util.SiteURL(URI), Util.PageName(URI));

        // With no tables returned, the literal ends up empty.
        if (dsLeftMenu.Tables.Count > 0)
        {
            sb.AppendFormat("<div class=\"MenuLeft\">").AppendLine();

                foreach (DataRow row in dsLeftMenu.Tables[0].Rows)
                {
                    string pageViewRoles = row["View_Roles"].ToString();

                    // "Admins;Guests;" splits into three entries, and the blank last one is
                    // skipped by the trim check.
                    arrViewRoles = pageViewRoles.Split(';');

                    foreach (string viewRole in arrViewRoles)
                    {
                        if (viewRole.Trim() != "")
                        {
                            // A role matches by real membership; "Guests" also matches any
                            // anonymous user and "Registered" any signed-in user, compared
                            // case-insensitively.
                            if (currentUserCredentials.IsInRole(viewRole) ||
                                (!currentUserCredentials.Identity.IsAuthenticated && string.Compare(viewRole, "Guests", true) == 0) ||
                                (currentUserCredentials.Identity.IsAuthenticated && string.Compare(viewRole, "Registered", true) == 0))
                            {
                                // Name and caption are HTML-encoded, and the link target is
                                // PAGE_NAME plus ".aspx".
                                sb.AppendFormat("<h1><a href=\"{0}.aspx\"> {1}</a></h1> ", HttpUtility.HtmlEncode(row["PAGE_NAME"].ToString()), HttpUtility.HtmlEncode(row["PAGE_CAPTION"].ToString())).AppendLine();

                                // Stops after the first matching role so a row is written once.
                                break;
                            }
                        }
                    }
                }

                sb.AppendFormat("<ul>").AppendLine();

                foreach (DataRow row in dsLeftMenu.Tables[1].Rows)
                {
                    string pageViewRoles = row["View_Roles"].ToString();

                    arrViewRoles = pageViewRoles.Split(';');

                    foreach (string viewRole in arrViewRoles)
                    {
                        if (viewRole.Trim() != "")
                        {
                            if (currentUserCredentials.IsInRole(viewRole) ||
                                (!currentUserCredentials.Identity.IsAuthenticated && string.Compare(viewRole, "Guests", true) == 0) ||
                                (currentUserCredentials.Identity.IsAuthenticated && string.Compare(viewRole, "Registered", true) == 0))
                            {
                                // Flags are compared as the strings "1" and "0"; the row must be
                                // published, a menu item and not deleted.
                                if (row["IS_PUBLISHED"].ToString() == "1" &&
                                    row["IS_MENU_ITEM"].ToString() == "1" &&
                                    row["IS_DELETED"].ToString() == "0")
                                {
                                    sb.AppendFormat("<li><a href=\"{0}.aspx\">{1}</a></li> ", HttpUtility.HtmlEncode(row["PAGE_NAME"].ToString()), HttpUtility.HtmlEncode(row["PAGE_CAPTION"].ToString())).AppendLine();

                                    // If the flags fail, the loop goes on to the other roles, but
                                    // each one repeats the same flag test, so the row is still
                                    // left out.
                                    break;
                                }
                            }
                        }
                    }
                }

                sb.AppendFormat("</ul>").AppendLine();

            sb.AppendFormat("</div>").AppendLine();
        }
        dsLeftMenu.Dispose();

        sqlServer = null;

        Literal1.Text = sb.ToString();

        sb = null;
    }

    #endregion
}
