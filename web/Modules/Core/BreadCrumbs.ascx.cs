/*
 * Builds a breadcrumb trail for the page named in the Pg query string. Each row from
 * ZALDANO_MOD_BreadCrumbs becomes a link to Page_Name.aspx with Page_Caption as its text, written
 * into Literal1 in row order.
 */
using System;
using System.Data;
using System.Data.Odbc;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;


using LANREZO.Web.Lib;

public partial class Modules_Core_BreadCrumbs : System.Web.UI.UserControl
{
    protected void Page_Load(object sender, EventArgs e)
    {
        ShowBreadCrumbs();
    }

    private void ShowBreadCrumbs()
    {
        LANREZO.Web.Lib.SqlServer objSqlServer = new SqlServer(Util.SqlConnectionString());
        DataTable dt;
        Literal1.Text = "";

        //PageName
        string _format = "<a href=\"{0}.aspx\">{1}</a>";
        
        dt = objSqlServer.ZALDANO_MOD_BreadCrumbs(Util.SiteURL(Request.QueryString["Pg"].ToString()), Util.PageName(Request.QueryString["Pg"].ToString()));

        //Populate Literal
        foreach (DataRow dr in dt.Rows)
        {
            // A separator goes only between links, which is why Literal1 is cleared first; rows A,
            // B, C give "A > B > C".
            if (Literal1.Text != string.Empty)
            {
                Literal1.Text += "&nbsp;>&nbsp;";
            }
            
            Literal1.Text += string.Format(_format, HttpUtility.HtmlEncode(dr["Page_Name"].ToString()), HttpUtility.HtmlEncode(dr["Page_Caption"].ToString()));
        }
    }
}
