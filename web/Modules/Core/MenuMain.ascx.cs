/*
 * Builds the main navigation list for the site named in the Pg query string and puts it into
 * LtMainMenu. MainMenu reads rows from ZALDANO_MAIN_MENU and checks each row's semicolon-separated
 * View_Roles against the current user. It writes one tab for each row the user may see that is
 * also published, marked as a menu item and not deleted. The tab whose Page_Name matches the
 * current page, ignoring case, gets the activenavitab class.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using System.Data.SqlClient;
using System.Data.Odbc;
using System.Text;
using LANREZO.Web.Lib;

public partial class Modules_Core_MenuMain : System.Web.UI.UserControl
{
	protected void Page_Load(object sender, EventArgs e)
    {
        //BUILD MAIN MENU
        LtMainMenu.Text = MainMenu();
    }

    public string MainMenu()
    {
        StringBuilder sb = new StringBuilder();
        string sActiveTab = "activenavitab";
        //html format
        string tabFormat = "<li><a class=\"{2}\" href=\"{0}.aspx\"><span>{1}</span></a></li>";


        LANREZO.Web.Lib.SqlServer objSqlServer = new SqlServer(Util.SqlConnectionString());
        DataTable dt;

        System.Security.Principal.IPrincipal user = System.Web.HttpContext.Current.User;

        string[] authRoles;

        dt = objSqlServer.ZALDANO_MAIN_MENU(Util.SiteURL(Request.QueryString["Pg"].ToString()));

        if (dt.Rows.Count > 0)
        { 
            sb.AppendFormat("<ul>").AppendLine();

            foreach (DataRow dr in dt.Rows)
            {
                authRoles = dr["View_Roles"].ToString().Split(';');

                //GUESTS and REGISTERED are also part of Membership Roles, nut not used in User.IsInRole
                foreach (string _Role in authRoles)
                {
                    // Precedence groups this as three alternatives: a non-blank role the user is
                    // in, Guests for an anonymous user, or Registered for any signed-in user.
                    // Guests and Registered are compared untrimmed and ignoring case.
                    if ((user.IsInRole(_Role) && string.Compare(_Role.Trim(), string.Empty) != 0)
                        || !user.Identity.IsAuthenticated && string.Compare(_Role, "Guests", true) == 0
                        || user.Identity.IsAuthenticated && string.Compare(_Role, "Registered", true) == 0)
                    {
                        if (string.Compare(Util.PageName(Request.QueryString["Pg"].ToString()), dr["Page_Name"].ToString(), true) == 0)
                        {
                            sActiveTab = "activenavitab";
                        }
                        else
                        {
                            sActiveTab = "navitab";
                        }

                        // A role match alone adds no tab: the flags must read exactly "1", "1" and
                        // "0". A hidden page still ends the role scan through the break below.
                        if (dr["IS_PUBLISHED"].ToString() == "1" && dr["IS_MENU_ITEM"].ToString() == "1" && dr["IS_DELETED"].ToString() == "0")
                        {
                                sb.AppendFormat(tabFormat, HttpUtility.HtmlEncode(dr["PAGE_NAME"].ToString()), HttpUtility.HtmlEncode(dr["PAGE_CAPTION"].ToString()), sActiveTab).AppendLine();
                        }

                        break;
                    }
                }
            }

            sb.AppendFormat("</ul>").AppendLine();
        }
        else
        {
            // With no rows the result is a bare cell holding a message and no list.
            sb.AppendFormat("<td> No Menu Found...").AppendLine();
            sb.AppendFormat("</td>").AppendLine();
        }


        dt.Dispose();
        objSqlServer = null;

        return sb.ToString();
    }
}
