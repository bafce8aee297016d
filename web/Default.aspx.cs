/*
 * Serves a content page picked by the "Pg" query value, from which the Util helpers derive a site
 * URL, a page name and page parameters. On load it first checks for a page named CLICK and
 * redirects that request; otherwise it asks ZALDANOSecurity for page-view rights, answers 403 if
 * they are denied, and then fills the title, meta tags, stylesheet link and view-state setting
 * from the page and site rows in the database. CheckAuthorization offers a separate role check
 * built on the VIEW_ROLES column.
 */
using System;
using System.Security.Principal;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using LANREZO.Web.Lib;
using System.Data;
using System.Configuration;

public class _Default : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    protected Literal Literal_Title;
    protected Literal Literal_Meta;
    protected Literal Literal_Style;
    protected Modules_Core_ModuleContainer ModuleContainer1;
    protected copyright Copyright1;
    protected System.Web.UI.HtmlControls.HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e)
    {
        // The redirect check has to come first because a CLICK request ends at the redirect and
        // never reaches the access check or FillMeta.
        if (ProcessExternalLink() == false)
        {
            ZALDANOSecurity objSec = new ZALDANOSecurity();
            objSec.CheckPageAuth(Util.SqlConnectionString(),
                Util.SiteURL(Request.QueryString["Pg"].ToString()), Util.PageName(Request.QueryString["Pg"].ToString()));
            string strMsg = string.Format("Page View access is denied. Site: {0} Page:{1}",
                Util.SiteURL(Request.QueryString["Pg"].ToString()), Util.PageName(Request.QueryString["Pg"].ToString()));
            // The 403 is thrown only after CheckPageAuth has run, since PageView is read from
            // objSec.
            if (objSec.PageView == false) throw new HttpException((int)System.Net.HttpStatusCode.Forbidden, strMsg, 3);
            // Fill in the meta from the database
            FillMeta();
        }
    }

    private bool ProcessExternalLink()
    {
        bool retVal = false;

        // The page name is compared after upper-casing "Pg", so "click" and "Click" also match.
        if (Util.PageName(Request.QueryString["Pg"].ToString().ToUpper()) == "CLICK")
        {
            string strParams = Util.PageParams(Request.QueryString["Pg"].ToString());
            // Takes the value of the first comma-separated parameter and expects it to contain an
            // '='; for example, params "url=/News.aspx,x=1" give "/News.aspx".
            string strLink = strParams.Split(',')[0].Split('=')[1].ToString();
            // only to an address on this site; any other goes to the home page
            Uri link;
            if (!Uri.TryCreate(Request.Url, strLink, out link) || string.Compare(link.Host, Request.Url.Host, true) != 0)
            {
                strLink = "Default.aspx";
            }
            // Passing true ends the response here.
            Response.Redirect(strLink, true);
            retVal = true;
        }

        return retVal;
    }

    private void FillMeta()
    {
        LANREZO.Web.Lib.SqlServer obj = new SqlServer(Util.SqlConnectionString());
        DataTable dt;
        dt = obj.ZALDANO_PAGE_SELECT(Util.SiteURL(Request.QueryString["Pg"].ToString()), Util.PageName(Request.QueryString["Pg"].ToString()));
        // With no page row, the title, meta tags and view-state setting keep their markup
        // defaults.
        if (dt.Rows.Count > 0)
        {
            Literal_Title.Text = dt.Rows[0]["META_TITLE"].ToString();
            Literal_Meta.Text = string.Format(
                    "<Meta Name=\"Description\" Content=\"{0}\"/>", dt.Rows[0]["META_DESC"].ToString());
            Literal_Meta.Text += string.Format(
                    "<Meta Name=\"Keywords\" Content=\"{0}\"/>", dt.Rows[0]["META_KEYWORDS"].ToString());
            // View state is turned on only when the column's text is exactly "1"; any other value,
            // including empty, turns it off.
            if (dt.Rows[0]["IS_VIEWSTATE_ENABLED"].ToString() == "1")
                SetViewState(true);
            else
                SetViewState(false);
        }
        dt.Dispose();
        // The site row is looked up by site URL alone, so every page of one site gets the same
        // stylesheet.
        dt = obj.ZALDANO_SITE_SELECT(Util.SiteURL(Request.QueryString["Pg"].ToString()));
        if (dt.Rows.Count > 0)
        {
            Literal_Style.Text = string.Format(
                    "<link href=\"{0}\" rel=\"stylesheet\" type=\"text/css\" />", dt.Rows[0]["STYLE_SHEET"].ToString());
        }
        dt.Dispose();

        obj = null;
    }

    private void SetViewState(bool enableViewState)
    {
        this.Page.EnableViewState = enableViewState;
    }

    private void Test()
    {
        Literal l;
        l = new Literal();
        int i = 0;
        l.Text = "Request.Url.AbsolutePath: " + Request.Url.AbsolutePath.ToString() + "<BR />";
        l.Text += "Request.Url.AbsoluteUri: " + Request.Url.AbsoluteUri.ToString() + "<BR />";
        l.Text += "Request.QueryString[\"Pg\"]: " + Request.QueryString["Pg"].ToString() + "<BR />";
        string[] parts;
        parts = Request.QueryString["Pg"].ToString().Split('/');
        l.Text += "Request.QueryString[\"Pg\"]: " + Request.QueryString["Pg"].ToString() + "<BR />";
        l.Text += string.Format("Parts Length...{0}<BR />", parts.Length.ToString());
        if (parts.Length == 7 || parts.Length == 5)
            l.Text += "Virtual Directory...<BR />";
        else
            l.Text += "Domain or Sub Domain<BR />";

        foreach (string s in parts)
        {
            l.Text += i.ToString() + ": " + s + "<BR />";
            i++;
        }
        l.Text += System.Web.HttpRuntime.AppDomainAppPath.ToString() + "<BR />";
        l.Text += ConfigurationManager.ConnectionStrings["LANREZO"].ConnectionString + "<BR />";

        //check the connection
        LANREZO.Web.Lib.SqlServer obj = new SqlServer(Util.SqlConnectionString());
        l.Text += obj.Test() + "<BR />";
        l.Text += Util.SiteURL(Request.QueryString["Pg"].ToString());
        this.Page.Controls.Add(l);
    }


    public bool CheckAuthorization()
    {
        // Returns true when the page's VIEW_ROLES list grants the current user access, and false
        // when the page has no row or nothing in the list matches.
        LANREZO.Web.Lib.SqlServer objSql = new SqlServer(Util.SqlConnectionString());
        DataTable dt;

        string strSiteUrl;
        string strPageName;

        strSiteUrl = Util.SiteURL(Request.QueryString["Pg"].ToString());
        strPageName = Util.PageName(Request.QueryString["Pg"].ToString());

        System.Security.Principal.IPrincipal user = System.Web.HttpContext.Current.User;

        // check if the page is authorized
        dt = objSql.ZALDANO_PAGE_AUTH(strSiteUrl, strPageName);
        bool retVal = false;
        if (dt.Rows.Count > 0)
        {
            // check for the role
            string strRoles = dt.Rows[0]["VIEW_ROLES"].ToString();
            string[] roles;
            // VIEW_ROLES holds semicolon-separated role names.
            roles = strRoles.Split(';');
            foreach (string role in roles)
            {
                // "Guests" grants access to everyone, anonymous users included, and the first
                // match stops the loop.
                if (user.IsInRole(role) || (String.Compare(role, "Guests", true) == 0))
                {
                    retVal = true;
                    break;
                }
                // "Registered" grants access to any signed-in user; for example,
                // "Admins;Registered" returns true for a signed-in user outside Admins once the
                // second entry is reached.
                if (user.Identity.IsAuthenticated == true)
                {
                    if (String.Compare(role, "Registered", true) == 0)
                    {
                        retVal = true;
                        break;
                    }
                }
            }
        }
        return retVal;
    }
}
