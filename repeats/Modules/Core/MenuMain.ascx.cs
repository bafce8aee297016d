/*
 * Builds the main navigation as an HTML list and puts it in the LtMainMenu literal on every load.
 * MainMenu fetches page rows for the site derived from the Pg query-string value. It keeps each
 * row whose View_Roles grant the current user access and whose flags mark it published, a menu
 * item and not deleted, and marks the current page's row as the active tab.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Security;
using System.Security.Principal;
using System.Security.Cryptography;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using LANREZO.Web.Lib;

public partial class Modules_Core_MenuMain : System.Web.UI.UserControl
{
    protected void Page_Load(object sender, EventArgs e)
    {
        LtMainMenu.Text = MainMenu();
    }

    /// <summary>
    /// Generate Main Menu from database
    /// </summary>
    public string MainMenu()
    {
        StringBuilder sb = new StringBuilder();
        string sActiveTab = "activenavitab";
        string tabFormat = "<li><a class=\"{2}\" href=\"{0}.aspx\"><span>{1}</span></a></li>";        

        SqlServer objSqlServer = new SqlServer(Util.SqlConnectionString());
        DataTable dt;

        IPrincipal user = HttpContext.Current.User;

        // The Pg query-string value feeds both this site lookup and the active-page comparison
        // below.
        dt = objSqlServer.ZALDANO_MAIN_MENU(Util.SiteURL(Request.QueryString["Pg"].ToString()));

        if (dt.Rows.Count > 0)
        {
            sb.AppendFormat("<ul>", null).AppendLine();

            foreach (DataRow dr in dt.Rows)
            {
                string[] authRoles;
                // View_Roles is semicolon-separated, so "Admins;Guests" yields two roles, each
                // tested in turn until one matches.
                authRoles = dr["View_Roles"].ToString().Split(';');
                foreach (string _Role in authRoles)
                {
                    // A role grants access when the user holds it, when it is Guests and the user
                    // is anonymous, or when it is Registered and the user is signed in; an
                    // anonymous visitor on "Admins;Guests" matches on Guests.
                    if ((user.IsInRole(_Role) && string.Compare(_Role.Trim(), string.Empty) != 0) ||
                        (!user.Identity.IsAuthenticated && string.Compare(_Role, "Guests", true) == 0) || (user.Identity.IsAuthenticated && string.Compare(_Role, "Registered", true) == 0))
                    {
                        // The page names are compared case-insensitively, so only the row for the
                        // current page gets the active class.
                        if (string.Compare(Util.PageName(Request.QueryString["Pg"].ToString()), dr["PAGE_NAME"].ToString(), true) == 0)
                        {
                            sActiveTab = "activenavitab";
                        }
                        else
                        {
                            sActiveTab = "navitab";
                        }

                        if (dr["IS_PUBLISHED"].ToString() != "1" || dr["IS_MENU_ITEM"].ToString() != "1" || dr["IS_DELETED"].ToString() != "0")
                        {
                            // Leaves the role loop, so a row failing any flag check is skipped
                            // even if other roles would match.
                            break;
                        }

                        sb.AppendFormat(tabFormat, HttpUtility.HtmlEncode(dr["PAGE_NAME"].ToString()), HttpUtility.HtmlEncode(dr["PAGE_CAPTION"].ToString()), sActiveTab).AppendLine();
                        // Stops after the first matching role so a row is never emitted twice.
                        break;
                    }

                }
            }
            sb.AppendFormat("</ul>", null).AppendLine();
        }
        else
        {
            // With no rows the output is a table cell instead of a list.
            sb.AppendFormat("<td> No Menu Found...", null).AppendLine();
            sb.AppendFormat("</td>", null).AppendLine();
        }
        dt.Dispose();
        objSqlServer = null;
        return sb.ToString();
    }
}
