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
        StringBuilder sm = new StringBuilder();
        string g = "activenavitab";
        // Placeholders are {0} page name, {1} caption, {2} CSS class; "Home", "Start", "navitab"
        // gives href "Home.aspx".
        string s = "<li><a class=\"{2}\" href=\"{0}.aspx\"><span>{1}</span></a></li>";        

        SqlServer d = new SqlServer(Util.SqlConnectionString());
        DataTable dm;

        IPrincipal users = HttpContext.Current.User;

        // Needs the "Pg" query string value; the same value later decides which row gets the
        // active class.
        dm = d.ZALDANO_MAIN_MENU(Util.SiteURL(Request.QueryString["Pg"].ToString()));

        if (dm.Rows.Count > 0)
        {
            sm.AppendFormat("<ul>", null).AppendLine();

            foreach (DataRow r in dm.Rows)
            {
                string[] role;
                // View_Roles holds a semicolon-separated list. A row is listed at most once,
                // because both paths below break out of the role loop at the first matching entry.
                role = r["View_Roles"].ToString().Split(';');
                foreach (string m in role)
                {
                    // Guests matches only anonymous visitors and Registered only signed-in ones,
                    // both case-insensitively. A blank entry never matches through IsInRole.
                    if ((users.IsInRole(m) && string.Compare(m.Trim(), string.Empty) != 0) ||
                        (!users.Identity.IsAuthenticated && string.Compare(m, "Guests", true) == 0) || (users.Identity.IsAuthenticated && string.Compare(m, "Registered", true) == 0))
                    {
                        if (string.Compare(Util.PageName(Request.QueryString["Pg"].ToString()), r["PAGE_NAME"].ToString(), true) == 0)
                        {
                            g = "activenavitab";
                        }
                        else
                        {
                            g = "navitab";
                        }

                        // A row that passes the role check but is unpublished, not a menu item, or
                        // deleted is skipped.
                        if (r["IS_PUBLISHED"].ToString() != "1" || r["IS_MENU_ITEM"].ToString() != "1" || r["IS_DELETED"].ToString() != "0")
                        {
                            break;
                        }

                        sm.AppendFormat(s, HttpUtility.HtmlEncode(r["PAGE_NAME"].ToString()), HttpUtility.HtmlEncode(r["PAGE_CAPTION"].ToString()), g).AppendLine();
                        break;
                    }

                }
            }
            sm.AppendFormat("</ul>", null).AppendLine();
        }
        else
        {
            // With no rows the output is a table cell instead of a list.
            sm.AppendFormat("<td> No Menu Found...", null).AppendLine();
            sm.AppendFormat("</td>", null).AppendLine();
        }
        dm.Dispose();
        d = null;
        return sm.ToString();
    }
}
