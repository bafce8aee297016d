/*
 * Confirms and deletes one user. On first load the user ID comes from the first page parameter
 * value, and the user's name is shown. The Admin user is sent back to Users.aspx at load time. At
 * delete time the ID is checked again with IsAdminUser before deleting. A successful delete or a
 * cancel returns to Users.aspx. A SQL error stays on the page with its message.
 */
using System;
using System.Data;


using LANREZO.Web.Lib;

using System.Web.UI.WebControls;

public class Modules_Admin_DeleteUser : System.Web.UI.UserControl
{
    protected Literal Caption;
    protected TextBox User_Name;
    protected Literal ErrMsg;
    protected Button Button1;
    protected Button Button2;
    protected HiddenField User_Id;

    protected void Page_Load(object sender, System.EventArgs e)
    {
        if (!IsPostBack)
        {
            InitPage();
        }
    }

    private void InitPage()
    {
        Caption.Text = "Delete User";
        // "0" stays when there are no parameters, so the posted ID is then "0".
        User_Id.Value = "0";
        ErrMsg.Text = string.Empty;
        
        string s = Util.PageParams(Request.QueryString["Pg"].ToString());

        if (string.Compare(s, string.Empty) != 0)
        {
            string[] qs = s.Split(',');

            SqlServer db = new SqlServer(Util.SqlConnectionString());

            // The value of the first name=value pair is taken as the user ID; it is kept in a
            // hidden field for the postback.
            User_Id.Value = qs[0].Split('=')[1].ToString();

            DataTable dt = db.ZALDANO_USER_SELECT(Util.SiteURL(Request.QueryString["Pg"].ToString()), User_Id.Value);
            if (dt.Rows.Count > 0)
            {
                // Exact, case-sensitive match on the name "Admin".
                if (dt.Rows[0]["USER_NAME"].ToString() != "Admin")
                {
                    User_Name.Text = dt.Rows[0]["USER_NAME"].ToString();
                    Caption.Text = string.Format("Delete User:{0}", User_Name.Text);
                }
                else
                {
                    Response.Redirect("Users.aspx");
                }
            }
            dt.Dispose();
            db = null;
        }
    }


    /// <summary>
    /// Returns false only when the database raises a SqlException, whose message is then shown in
    /// ErrMsg.
    /// </summary>
    private bool Delete()
    {
        bool Ret = true;
        SqlServer db = new SqlServer(Util.SqlConnectionString());
        try
        {
            // The ID comes back from a hidden field, so the admin check is repeated against the
            // database before anything is deleted.
            if (db.IsAdminUser(Util.SiteURL(Request.QueryString["Pg"].ToString()), User_Id.Value))
            {
                Response.Redirect("Users.aspx");
            }
            else
            {
                db.ZALDANO_USER_DELETE(Util.SiteURL(Request.QueryString["Pg"].ToString()), User_Id.Value);
            }
        }
        catch (System.Data.SqlClient.SqlException err)
        {
            ErrMsg.Text = string.Format("{0}", err.Message);
            Ret = false;
        }
        finally
        {
            db = null;
        }

        return Ret;

    }

    protected void Button1_Click(object sender, System.EventArgs e)
    {
        // Redirects only on success, so an error message stays visible.
        if (Delete())
        {
            Response.Redirect("Users.aspx");
        }
    }

    protected void Button2_Click(object sender, System.EventArgs e)
    {
        Response.Redirect("Users.aspx");
    }
}
