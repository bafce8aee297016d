/*
 * Lets an administrator pick the roles of one user. On first load the role list is filled from the
 * site's roles, leaving out Guests and Registered. The user named by the first page parameter is
 * then loaded, and its stored ';'-separated role names check the matching items. The Admin user is
 * sent back to Users.aspx. On save the checked role names are joined and stored, unless the ID
 * belongs to an admin user. Both buttons end on Users.aspx.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;


using LANREZO.Web.Lib;

public class Modules_Admin_UserRoles : System.Web.UI.UserControl
{
    protected Literal Caption;
    protected Literal ErrorMessage;
    protected TextBox User_Name;
    protected CheckBoxList User_Roles;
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
        // Stays "0" when there are no page parameters, and no list is filled in that case.
        User_Id.Value = "0";

        string s = Util.PageParams(Request.QueryString["Pg"].ToString());

        if (string.Compare(s, string.Empty) != 0)
        {
            SqlServer db = new SqlServer(Util.SqlConnectionString());

            DataTable dtroles = db.ZALDANO_ROLE_SELECT(Util.SiteURL(Request.QueryString["Pg"].ToString()));
            User_Roles.Items.Clear();

            // The list must be filled before StringToCBL runs, because it can only check items
            // that already exist.
            CBLAddItems(User_Roles, dtroles);

            string[] qs = s.Split(',');

            User_Id.Value = qs[0].Split('=')[1].ToString();

            DataTable dt = db.ZALDANO_USER_SELECT(Util.SiteURL(Request.QueryString["Pg"].ToString()), User_Id.Value);
            if (dt.Rows.Count > 0)
            {
                if (dt.Rows[0]["USER_NAME"].ToString() != "Admin")
                {
                    User_Name.Text = dt.Rows[0]["USER_NAME"].ToString();
                    // The ROLES column is read as a ';'-separated list of role names; names not in
                    // the list are ignored.
                    StringToCBL(User_Roles, dt.Rows[0]["ROLES"].ToString());
                }
                else
                {
                    Response.Redirect("Users.aspx");
                }
            }

            dt.Dispose();
            dtroles.Dispose();
            db = null;
        }
    }


    /// <summary>
    /// Skips the write when the posted ID belongs to an admin user. The hidden User_Id is checked
    /// against the database instead of being trusted. It returns true in both cases.
    /// </summary>
    private bool Save()
    {
        
        SqlServer db = new SqlServer(Util.SqlConnectionString());
        if (!db.IsAdminUser(Util.SiteURL(Request.QueryString["Pg"].ToString()), User_Id.Value))
        {
            // Stores the checked names as a ';'-terminated string, e.g. "Editors;Authors;".
            db.ZALDANO_USER_ROLE_SAVE(User_Id.Value, CBLToString(User_Roles));
        }
        db = null;

        return true;
    }

    protected void Button1_Click(object sender, System.EventArgs e)
    {
        Save();
        // Redirects after Save in every case, because Save always reports success.
        Response.Redirect("Users.aspx");
    }

    protected void Button2_Click(object sender, System.EventArgs e)
    {
        Response.Redirect("Users.aspx");
    }

    public void CBLAddItems(CheckBoxList cbl, DataTable dt)
    {
        ListItem li;
        foreach (DataRow dr in dt.Rows)
        {
            // Case-sensitive exact match: only roles named exactly "Guests" or "Registered" are
            // left out.
            if (dr["ROLE_NAME"].ToString() != "Guests" && dr["ROLE_NAME"].ToString() != "Registered")
            {
                li = new ListItem(dr["ROLE_NAME"].ToString(), dr["ID"].ToString());
                li.Selected = false;
                cbl.Items.Add(li);
            }
        }
    }

    /// <summary>
    /// Joins the text of each checked item, each followed by ';'; no checked item gives an empty
    /// string.
    /// </summary>
    private string CBLToString(CheckBoxList cbl)
    {
        string roles = string.Empty;

        foreach (ListItem li in cbl.Items)
        {
            if (li.Selected)
            {
                roles = roles + li.Text + ";";
            }
        }

        return roles;
    }

    /// <summary>
    /// Checks enabled items whose text equals one of the ';'-separated names and clears the rest;
    /// the match is exact and case-sensitive.
    /// </summary>
    private void StringToCBL(CheckBoxList cbl, string Roles)
    {
        string[] r = Roles.Split(';');

        foreach (ListItem li in cbl.Items)
        {
            if (li.Enabled == true)
            {
                li.Selected = false;
                foreach (string rr in r)
                {
                    if (li.Text == rr)
                    {
                        li.Selected = true;
                        break;
                    }
                }
            }
        }

    }
}
