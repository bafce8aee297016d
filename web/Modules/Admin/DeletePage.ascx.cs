/*
 * Confirms and performs deletion of the page named in the page parameters. InitPage shows the page
 * name and caption, then asks ZALDANOSecurity whether the current user may delete that page,
 * throwing an HttpException if not. The delete button runs InitPage again before calling
 * ZALDANO_PAGE_DELETE, so the rights check also happens on the request that does the deletion, not
 * only on the one that showed the form.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using LANREZO.Web.Lib;

public partial class Modules_Admin_DeletePage : System.Web.UI.UserControl
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            InitPage(Request.QueryString["Pg"].ToString());
        }
    }

    private void InitPage(string URI)
    {
        //1. Query String
        //Get Params
        //Get Page_Name

        string Params = Util.PageParams(URI);

        string[] Param;

        // With no parameters, Page_Name keeps whatever text it already had, and the rights check
        // below runs against that text.
        if (String.Compare(Params, String.Empty) != 0)
        {
            Param = Params.Split(',');
            Page_Name.Text = Param[0].Split('=')[1].ToString();
            Caption.Text = string.Format("Delete Page: {0}", Page_Name.Text);
        }


        //2. Authorization
        ZALDANOSecurity security = new ZALDANOSecurity();

        security.CheckPageAuth(Util.SqlConnectionString(), Util.SiteURL(Request.QueryString["Pg"].ToString()), Util.PageName(Page_Name.Text));
        // PageDelete is read only after CheckPageAuth has set it for this site URL and page.
        if (!security.PageDelete)
        {
            throw new System.Web.HttpException(416, "You do not have sufficient rights to delete this page!", 3);
        }

        security = null;
    }
 
    protected void Button1_Click(object sender, EventArgs e)
    {
        // the rights are checked again on the page that is deleted
        InitPage(Request.QueryString["Pg"].ToString());

        SqlServer data = new SqlServer(Util.SqlConnectionString());

        try
        {
            data.ZALDANO_PAGE_DELETE(Util.SiteURL(Request.QueryString["Pg"].ToString()), Page_Name.Text);
            // Response.Redirect with its default overload ends the response by throwing
            // ThreadAbortException, which the SqlException catch does not take. A database error
            // instead leaves the user on the page with its message shown in a list.
            Response.Redirect(string.Format("{0}.aspx", "Default"));
        }
        catch (SqlException ex)
        {
            ErrorMessage.Text = "<ul class=\"TableFormErrorMessage\">";
            ErrorMessage.Text += string.Format("<li>{0}</li>", ex.Message);
            ErrorMessage.Text += "</ul>";
        }
        finally
        {
            data = null;
        }
    }

    protected void Button2_Click(object sender, EventArgs e)
    {
        // Cancel goes back to the page that was to be deleted.
        Response.Redirect(string.Format("{0}.aspx",Page_Name.Text));
    }
 }
