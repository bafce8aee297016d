/*
 * Builds a diagnostic report into Literal2 on every page load: the request path and URI, the Pg
 * query value, its slash-separated parts with indexes, the application root path and a site URL
 * derived from Pg. CheckAuthorization looks up the page's view roles by the site URL and page name
 * taken from Pg, and grants access when the current user matches one of them. Both methods read
 * the Pg query value and need it to be present.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using LANREZO.Web.Lib;

public partial class _Default : System.Web.UI.Page
{
    protected global::System.Web.UI.WebControls.Literal Literal2;
    protected global::System.Web.UI.WebControls.Literal Literal1;
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e)
    {  
        Test();
    }

    private void Test()
    {
        int iCounter = 0;
        Literal2.Text = "Request.Url.AbsolutePath: " + HttpUtility.HtmlEncode(Request.Url.AbsolutePath.ToString()) + "<BR />";
        Literal2.Text += "Request.Url.AbsoluteUri: " + HttpUtility.HtmlEncode(Request.Url.AbsoluteUri.ToString()) + "<BR />";
        // Pg must be in the query string; without it the ToString call throws before anything else
        // is written.
        Literal2.Text += "Request.QueryString[\"Pg\"]: " + HttpUtility.HtmlEncode(Request.QueryString["Pg"].ToString()) + "<BR />";

        string[] sVirUrlParts = Request.QueryString["Pg"].ToString().Split('/');
        Literal2.Text += "Request.QueryString[\"Pg\"]: " + HttpUtility.HtmlEncode(Request.QueryString["Pg"].ToString()) + "<BR />";
        
        Literal2.Text += string.Format("Parts Length...{0}<BR />", sVirUrlParts.Length.ToString());
        // A part count of 5 or 7 is reported as a virtual directory; for example "/a/b/c/d" splits
        // into an empty first part plus four others, giving 5.
        if ((sVirUrlParts.Length == 7) || (sVirUrlParts.Length == 5))
        {
            Literal2.Text += "Virtual Directory...<BR />";
        }
        else
        {
            Literal2.Text += "Domain or Sub Domain<BR />";
        }
        
        
        foreach (string s in sVirUrlParts)
        {
            // Each part is listed with an index starting at 0 and is HTML-encoded before it is
            // written.
            Literal2.Text = Literal2.Text + iCounter.ToString() + ": " + HttpUtility.HtmlEncode(s) + "<BR />";
            iCounter += 1;
        }

        Literal2.Text += HttpUtility.HtmlEncode(HttpRuntime.AppDomainAppPath.ToString()) + "<BR />";
        Literal2.Text += HttpUtility.HtmlEncode(LANREZO.Web.Lib.Util.SiteURL(Request.QueryString["Pg"].ToString()));
        
    }
    public bool CheckAuthorization()
    {
        bool bVal = false;
        SqlServer ss = new SqlServer(LANREZO.Web.Lib.Util.SqlConnectionString());
        DataTable dtPageAuth;
        

        string sPageUrl = Util.SiteURL(Request.QueryString["Pg"].ToString());
        string sPageName = Util.PageName(Request.QueryString["Pg"].ToString());
        System.Security.Principal.IPrincipal usr = HttpContext.Current.User;


        dtPageAuth = ss.ZALDANO_PAGE_AUTH(sPageUrl, sPageName);
        // Only the first returned row's VIEW_ROLES is read; with no rows the method returns false.
        if (dtPageAuth.Rows.Count > 0)
        {
            string sViewRoles = dtPageAuth.Rows[0]["VIEW_ROLES"].ToString();
            // Roles are separated by semicolons, so "Admins;Guests" yields two entries.
            string[] sRoles = sViewRoles.Split(';');
            
            foreach (string sRole in sRoles)
            {
                // A "Guests" entry, compared case-insensitively, grants access to anyone, and the
                // first matching role ends the loop.
                if (usr.IsInRole(sRole) || string.Compare(sRole, "Guests", true) == 0)
                {
                    bVal = true;
                    break;
                }
                // A "Registered" entry grants access to any authenticated user, whatever their
                // roles.
                if (usr.Identity.IsAuthenticated && string.Compare(sRole, "Registered", true) == 0)
                {
                    bVal = true;
                    break;
                }
            }
        }

        return bVal;
    }
}
