/*
 * Deletes a role for the current site after confirmation. InitPage reads the role id from the page
 * parameters and shows the role's name in the caption. Delete calls ZALDANO_ROLE_DELETE with that
 * id and, on a database error, shows the message on the page instead of redirecting.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI;
using System.Web.UI.WebControls;
using LANREZO.Web.Lib;

public partial class Modules_Admin_DeleteRole : System.Web.UI.UserControl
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
        Caption.Text = "Delete Role";
        // "0" is what Delete sends when no id came with the parameters.
        Role_Id.Value = "0";
        ErrMsg.Text = String.Empty;

        string Params = Util.PageParams(Request.QueryString["Pg"].ToString());

        string[] Param = Params.Split(',');

        if (String.Compare(Params, String.Empty) != 0)
        {
            SqlServer data = new SqlServer(Util.SqlConnectionString());

            Role_Id.Value = Param[0].Split('=')[1].ToString();
            
            DataTable dt = data.ZALDANO_ROLE_SELECT(Util.SiteURL(Request.QueryString["Pg"].ToString()), Role_Id.Value);

            if (dt.Rows.Count > 0)
            {
                Role_Name.Text = dt.Rows[0]["ROLE_NAME"].ToString();
                Caption.Text = string.Format("Delete Role:{0}", Role_Name.Text);

            }

            dt.Dispose();
            data = null;
        }
   }

    /// <summary>
    /// Returns false only when the delete call throws SqlException, whose message goes to ErrMsg;
    /// other exceptions pass up to the caller. Role_Id is read from the hidden field set in
    /// InitPage, so it survives the postback.
    /// </summary>
    private bool Delete()
    {
        bool RetVal = true;

        //Get Connection String
        SqlServer data = new SqlServer(Util.SqlConnectionString());

        try
        {
            data.ZALDANO_ROLE_DELETE(Util.SiteURL(Request.QueryString["Pg"].ToString()), Role_Id.Value);
        }

        catch (SqlException ex)
        {
            ErrMsg.Text = string.Format("{0}", ex.Message);
            RetVal = false;
        }

        finally
        {
            data = null;
        }



        return RetVal;
    }

    /// <summary>
    /// Redirects to Roles.aspx only when Delete reports success.
    /// </summary>
    protected void Button1_Click(object sender, EventArgs e)
    {
        if (Delete())
        {
            Response.Redirect("Roles.aspx");
        }
    }

    protected void Button2_Click(object sender, EventArgs e)
    {
        Response.Redirect("Roles.aspx");
    }
}
