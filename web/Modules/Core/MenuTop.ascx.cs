/*
 * Renders the top bar into Literal1. A signed-in user gets page action links, an Admin link when
 * allowed, a sign-out link with the encoded user name and the client IP. An anonymous user gets
 * Sign In and Register links and the IP. MenuSignOut reads its rights from ZALDANOSecurity after
 * CheckPageAuth has run for the site and page in Pg. CheckAuthorization separately fills the
 * private permission fields from ZALDANO_PAGE_AUTH and the user's roles.
 */
using System;
using System.Data;
using System.Linq;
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

public partial class Modules_Core_MenuTop : System.Web.UI.UserControl
{
    /// <summary>
    /// These flags are written only by CheckAuthorization. They start false and are only ever set
    /// to true, so a flag once granted stays set for the control's lifetime.
    /// </summary>
    private bool CanView = false;
    private bool CanAdd = false;
    private bool CanEdit = false;
    private bool CanMove = false;
    private bool CanDelete = false;
    private bool CanAddModules = false;
    private bool IsAdmin = false;

    protected void Page_Load(object sender, EventArgs e)
    {
        System.Security.Principal.IPrincipal user = System.Web.HttpContext.Current.User;
        
        if (user.Identity.IsAuthenticated)
        {
            //User is Logged In
            this.Literal1.Text = MenuSignOut(user.Identity.Name);
        }
        else
        {
            //Not logged-in 
            this.Literal1.Text = MenuSignIn();
        }
    }



    /// <summary>
    /// Page links come from the page-level rights reported by ZALDANOSecurity, not from the fields
    /// of this class.
    /// </summary>
    public string MenuSignOut(string UserName)
    {
        //CMS
        LANREZO.Web.Lib.ZALDANOSecurity objSecurity = new ZALDANOSecurity();
        // This runs the page check for the site and page in Pg. The PageAdd, PageEdit, PageDelete,
        // PageAddModules and IsAdmin values read below are consulted only after it.
        objSecurity.CheckPageAuth(Util.SqlConnectionString(), Util.SiteURL(Request.QueryString["Pg"].ToString()), Util.PageName(Request.QueryString["Pg"].ToString()));

        StringBuilder newMyMenu = new StringBuilder();

        // The page name is HTML-encoded once here and reused in every action link's query string.
        string _current = HttpUtility.HtmlEncode(Util.PageName(Request.QueryString["Pg"].ToString()));

        // The "[ Page:" group opened here is closed by the " ]" that starts either the Admin group
        // or the sign-out part. For example, a user with only add rights sees "[ Page: Add ] Sign
        // out (name) IP:" followed by the address.
        newMyMenu.AppendFormat("[ <b>Page:</b>").AppendLine();
        if (objSecurity.PageAdd == true)
        {
            newMyMenu.AppendFormat("<a href=\"addPage.aspx?Parent_Page={0}\">Add</a>", _current).AppendLine(); //Add
        }

        if (objSecurity.PageEdit == true)
        {
            newMyMenu.AppendFormat(" | <a href=\"addPage.aspx?Parent_Page={0},Page_Edit=True\">Edit</a>", _current).AppendLine(); //Edit 
        }

        if (objSecurity.PageDelete == true)
        {
            newMyMenu.AppendFormat(" | <a href=\"DeletePage.aspx?Page_Name={0}\">Delete</a>", _current).AppendLine(); //Delete
        }

        if (objSecurity.PageAddModules == true)
        {
            newMyMenu.AppendFormat(" | <a href=\"AddModule.aspx?Page_Name={0}\">Add Module</a>", _current).AppendLine(); //New Module
        }


        if (objSecurity.IsAdmin == true)
        {
            //Administrator View Authentication  + Authorization
            newMyMenu.Append(" ]&nbsp;&nbsp;&nbsp;[ <b>Site: </b><a href=\"Admin.aspx\">Admin</a>").AppendLine(); //Administration 
        }

        //Sign Out
        newMyMenu.AppendFormat(" ]&nbsp;&nbsp;&nbsp;<a href=\"Login.aspx\">Sign out ({0})&nbsp;</a>", HttpUtility.HtmlEncode(UserName)).AppendLine();

        //Show Current Logged IP
        newMyMenu.AppendFormat(" IP:{0}", Request.UserHostAddress.ToString()).AppendLine();

        //Clean-Up
        objSecurity = null;

        return newMyMenu.ToString();
    }


    /// <summary>
    /// This is the anonymous menu. Unlike MenuSignOut, it needs no Pg value and makes no security
    /// call.
    /// </summary>
    public string MenuSignIn()
    {
        StringBuilder newMyMenu = new StringBuilder();
        //Anonymous Menu - Login, Register
        newMyMenu.AppendFormat("<a href=\"Login.aspx\">Sign In</a>");
        newMyMenu.AppendFormat("&nbsp;|&nbsp;<a href=\"NewUser.aspx\">Register</a>").AppendLine();
        newMyMenu.AppendFormat("&nbsp;|&nbsp;IP:{0}", Request.UserHostAddress.ToString()).AppendLine();

        return newMyMenu.ToString();
    }


    /// <summary>
    /// Reads the permission row for the site and page in Pg and sets the fields. Only the first
    /// returned row is used; with no rows, only the Admin grants apply.
    /// </summary>
    public void CheckAuthorization()
    {
        SqlServer objSqlServer = new SqlServer(Util.SqlConnectionString());
        DataTable dt;

        string _UrlSite = Util.SiteURL(Request.QueryString["Pg"].ToString());
        string _UrlPage = Util.PageName(Request.QueryString["Pg"].ToString());

        System.Security.Principal.IPrincipal user = System.Web.HttpContext.Current.User;

        dt = objSqlServer.ZALDANO_PAGE_AUTH(_UrlSite, _UrlPage);

        //NOTE: Do not Hide Menu Controls But use these variables to determine administrative
        //rights.
        if (user.IsInRole("Admin"))
        {
            //User is Administrator
            IsAdmin = true;
            // Admin flags are set before the rows are read. The loops below never clear a flag, so
            // these grants survive whatever the role lists say.
            CanView = true;
            CanAdd = true;
            CanEdit = true;
            CanMove = true;
            CanAddModules = true;
        }

        if (dt.Rows.Count > 0)
        {
            string[] ViewRoles, AddRoles, EditRoles, MoveRoles, DeleteRoles, AddModuleRoles;

            ViewRoles = dt.Rows[0]["VIEW_ROLES"].ToString().Split(';');
            AddRoles = dt.Rows[0]["ADD_ROLES"].ToString().Split(';');
            EditRoles = dt.Rows[0]["EDIT_ROLES"].ToString().Split(';');
            MoveRoles = dt.Rows[0]["MOVE_ROLES"].ToString().Split(';');
            DeleteRoles = dt.Rows[0]["DELETE_ROLES"].ToString().Split(';');
            AddModuleRoles = dt.Rows[0]["ADD_MODULE_ROLES"].ToString().Split(';');

            //Security:Membership[Authentication]-Roles[Authorization]

            foreach (string _Role in ViewRoles)
            {
                // View is granted by a role the user is in, by a Guests entry whatever the sign-in
                // state, or by Registered for a signed-in user. The first match ends the scan.
                if (user.IsInRole(_Role) || (string.Compare(_Role,"Guests", true) == 0 ))
                {
                    //Is Guests
                    CanView = true;
                    break;
                }


                if (user.Identity.IsAuthenticated && (string.Compare(_Role, "Registered", true) == 0))
                {
                    //Is User
                    CanView = true;
                    break;
                }
            }

            // The remaining rights come from role membership alone, with no Guests or Registered
            // shortcut. For example, ADD_ROLES "Editors;Admin" sets CanAdd for a user in either
            // role.
            foreach (string _Role in AddRoles)
            {
                if (user.IsInRole(_Role))
                {
                    CanAdd = true;
                    break;
                }
            }

            foreach (string _Role in EditRoles)
            {
                if (user.IsInRole(_Role))
                {
                    CanEdit = true;
                    break;
                }
            }

            foreach (string _Role in DeleteRoles)
            {
                if (user.IsInRole(_Role))
                {
                    CanDelete = true;
                    break;
                }
            }

            foreach (string _Role in MoveRoles)
            {
                if (user.IsInRole(_Role))
                {
                    CanMove = true;
                    break;
                }
            }

            foreach (string _Role in AddModuleRoles)
            {
                if (user.IsInRole(_Role))
                {
                    CanAddModules = true;
                    break;
                }
            }
        }

    }
    

}
