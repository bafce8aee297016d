/*
 * Adds or renames a role for the current site. On first load InitPage reads a role id from the
 * page parameters and, when one is present, loads that role's name into the form. Otherwise
 * Role_Id stays "0" for a new role. Save rejects a blank name and passes the id, site URL and name
 * to ZALDANO_ROLE_SAVE, after which the user returns to Roles.aspx.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using LANREZO.Web.Lib;

public partial class Modules_Admin_AddRole : System.Web.UI.UserControl
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            InitPage();
        }
    }

    private void InitPage()
    {
        Caption.Text = "Add Role";
        // "0" is what ZALDANO_ROLE_SAVE receives when no role id comes in the parameters.
        Role_Id.Value = "0";
        ErrMsg.Text = String.Empty;

        string Params = Util.PageParams(Request.QueryString["Pg"].ToString());

        string[] Param = Params.Split(',');

        if (String.Compare(Params, String.Empty) != 0)
        {
            SqlServer data = new SqlServer(Util.SqlConnectionString());

            // The first pair's value after '=' becomes the role id, used both for the lookup and,
            // through the hidden field, for the later save.
            Role_Id.Value = Param[0].Split('=')[1].ToString();
            
            DataTable dt = data.ZALDANO_ROLE_SELECT(Util.SiteURL(Request.QueryString["Pg"].ToString()), Role_Id.Value);

            if (dt.Rows.Count > 0)
            {
                Role_Name.Text = dt.Rows[0]["ROLE_NAME"].ToString();
                Caption.Text = string.Format("Edit Role:{0}", Role_Name.Text);

            }
            dt.Dispose();
            data = null;
        }
   }

    private bool Save()
    {
        if (Role_Name.Text.Trim() == String.Empty)
        {
            ErrMsg.Text = "Role Name is required.";
            return false;
        }

        //GEt Connection String
        SqlServer data = new SqlServer(Util.SqlConnectionString());

        data.ZALDANO_ROLE_SAVE(Role_Id.Value, Util.SiteURL(Request.QueryString["Pg"].ToString()), Role_Name.Text);

        data = null;

        return true;

    }

    /// <summary>
    /// Redirects only after a successful save, so the error message stays visible otherwise.
    /// </summary>
    protected void Button1_Click(object sender, EventArgs e)
    {
        if (Save())
        {
            Response.Redirect("Roles.aspx");
        }
    }

    protected void Button2_Click(object sender, EventArgs e)
    {
        Response.Redirect("Roles.aspx");
    }
}
