/*
 * Builds the left menu as HTML links and places it in Literal1. Page_Load passes the Pg query
 * value to LeftMenu. LeftMenu loads a DataSet for the current site and page, whose first table
 * gives heading links and whose second gives list items. A row is shown only when the user matches
 * one of its semicolon-separated View_Roles. List items also need their published, menu-item and
 * deleted flags set to the shown values.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Security.Principal;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using LANREZO.Web.Lib;
using System.Text;

public partial class Modules_JMDHTML_JMDHTMLMenuLeft : System.Web.UI.UserControl
{
    protected void Page_Load(object sender, EventArgs e)
    {
        LeftMenu(Request.QueryString["Pg"].ToString());
    }
    public void LeftMenu(string URI)
    {
        SqlServer Db = new SqlServer(Util.SqlConnectionString());
        StringBuilder sb = new StringBuilder();
        
        System.Security.Principal.IPrincipal user = HttpContext.Current.User;

        string View_Roles = string.Empty;
        string[] Required_Roles;

        // When no tables come back, the builder stays empty and Literal1 is cleared. When any
        // table comes back, both Tables[0] and Tables[1] are read.
        DataSet ds = Db.ZALDANO_MOD_HTML_LEFT_MENU(Util.SiteURL(URI), Util.PageName(URI));

        if (ds.Tables.Count > 0)
        {
            // Main Links Start
            sb.AppendFormat("<div class=\"MenuLeft\">" ).AppendLine();
            
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                View_Roles = dr["View_Roles"].ToString();
                // For example, "Admins;Guests;" splits into Admins, Guests and an empty entry,
                // which the Trim check skips.
                Required_Roles = View_Roles.Split(';');

                foreach (string Current_Role in Required_Roles)
                {
                    if (Current_Role.Trim()!= "")
                    {
                        // A role matches through IsInRole, or through the pseudo-roles Guests for
                        // anonymous users and Registered for any signed-in user. The pseudo-role
                        // names are compared case-insensitively.
                        if (user.IsInRole(Current_Role) || (!user.Identity.IsAuthenticated && string.Compare(Current_Role, "Guests", true) == 0 
                            || (user.Identity.IsAuthenticated && string.Compare(Current_Role, "Registered", true) == 0)))
                        {
                            // Page names and captions are HTML-encoded before going into the
                            // markup.
                            sb.AppendFormat("<h1><a href=\"{0}.aspx\"" + " " + "> {1}</a></h1> ",
                                 HttpUtility.HtmlEncode(dr["PAGE_NAME"].ToString()), HttpUtility.HtmlEncode(dr["PAGE_CAPTION"].ToString()))
                         .AppendLine();
                            // Stops at the first matching role, so a row is written at most once.
                            break;
                        }
                    }
                }
            }
            // Main Links End

            // Sub Links Start
            sb.AppendFormat("<ul>" ).AppendLine();
            foreach (DataRow dr in ds.Tables[1].Rows)
            {
                View_Roles = dr["View_Roles"].ToString();
                Required_Roles = View_Roles.Split(';');

                foreach (string Current_Role in Required_Roles)
                {
                    if (Current_Role.Trim() != "")
                    {
                        if (user.IsInRole(Current_Role) || (!user.Identity.IsAuthenticated && string.Compare(Current_Role, "Guests", true) == 0
                            || (user.Identity.IsAuthenticated && string.Compare(Current_Role, "Registered", true) == 0)))
                        {
                            // The flags are compared as the text "1" and "0" after ToString.
                            if (dr["IS_PUBLISHED"].ToString() == "1" && dr["IS_MENU_ITEM"].ToString() == "1" && dr["IS_DELETED"].ToString() == "0")
                            {
                                sb.AppendFormat("<li><a href=\"{0}.aspx\">{1}</a></li> ",
                                        HttpUtility.HtmlEncode(dr["PAGE_NAME"].ToString()), HttpUtility.HtmlEncode(dr["PAGE_CAPTION"].ToString()))
                                    .AppendLine();
                            }
                            // This break is outside the flag check, so a role-matched row that
                            // fails the flags also ends the role loop, with no output.
                            break;
                        }
                    }
                }
            }
            sb.AppendFormat("</ul>" ).AppendLine();
            sb.AppendFormat("</div>").AppendLine();
            // Sub Links End
        }
            ds.Dispose();
            Db = null;

            // The builder holds an opening div with no content when no tables came back; otherwise
            // it holds the full menu.
            Literal1.Text = sb.ToString();
            sb = null;
    }
}
