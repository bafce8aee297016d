/*
 * Renders the site's users as an HTML table with name, display name, email and action links. The
 * user named "Admin" gets only an edit link, while every other user also gets role and delete
 * links. The table is built as one HTML string and assigned to Literal1 on each request.
 */
using System;
using System.Data;

using System.Text;
using System.Web;

using LANREZO.Web.Lib;

using System.Web.UI.WebControls;

public class Modules_Admin_Users : System.Web.UI.UserControl
{
    protected Literal Literal1;

    protected void Page_Load(object sender, System.EventArgs e)
    {
        // Runs on every request, postbacks included, so the list is rebuilt each time.
        BrowseUsers();
    }

    public void BrowseUsers()
    {
        SqlServer db = new SqlServer(Util.SqlConnectionString());
        DataTable dt;
        
        StringBuilder sb = new StringBuilder();

        // Users are selected for the site derived from the Pg query string value.
        dt = db.ZALDANO_USER_SELECT(Util.SiteURL(Request.QueryString["Pg"].ToString()));
         
        sb.AppendFormat("<a href=\"{0}\">{1}</a>", "NewUser.aspx", "Add New User <br />").AppendLine();

        sb.AppendFormat("<Table class=\"Browse\">").AppendLine();
        sb.AppendFormat("<Tr>").AppendLine();

        sb.AppendFormat("<Th>{0}", "User Name").AppendLine();
        sb.AppendFormat("</Th>").AppendLine();

        sb.AppendFormat("<Th>{0}", "Display Name").AppendLine();
        sb.AppendFormat("</Th>").AppendLine();

        sb.AppendFormat("<Th>{0}", "Email").AppendLine();
        sb.AppendFormat("</Th>").AppendLine();

        sb.AppendFormat("<Th>{0}", "Actions").AppendLine();
        sb.AppendFormat("</Th>").AppendLine();

        sb.AppendFormat("</Tr>").AppendLine();
        foreach (DataRow dr in dt.Rows)
        {
            sb.AppendFormat("<Tr>").AppendLine();
            // Stored text is HTML-encoded before it is placed in a cell.
            sb.AppendFormat("<Td>{0}</Td> ", HttpUtility.HtmlEncode(dr["USER_NAME"].ToString())).AppendLine();
            sb.AppendFormat("<Td>{0}</Td> ", HttpUtility.HtmlEncode(dr["USER_DISPLAY_NAME"].ToString())).AppendLine();
            sb.AppendFormat("<Td>{0}</Td> ", HttpUtility.HtmlEncode(dr["EMAIL"].ToString())).AppendLine();
            sb.AppendFormat("<Td>").AppendLine();
            
            // Exact, case-sensitive match on "Admin"; only that row has no roles or delete link.
            if (dr["USER_NAME"].ToString() != "Admin")
            {
                // The row's database ID is passed in the query string to the roles, edit and
                // delete pages.
                sb.AppendFormat("<a href=\"UserRoles.aspx?User_Id={0}\"><img src=\"Images/LANREZO/Roles-16.png\" alt=\"User Roles\" /></a>", dr["ID"].ToString()).AppendLine();
                sb.AppendFormat("<a href=\"NewUser.aspx?User_Id={0}\"><img src=\"Images/LANREZO/pencil-wi0062-16.png\" alt=\"Edit\" /></a>", dr["ID"].ToString()).AppendLine();
                sb.AppendFormat("<a href=\"DeleteUser.aspx?User_Id={0}\"><img src=\"Images/LANREZO/del-16.png\" alt=\"Delete\" /></a>", dr["ID"].ToString()).AppendLine();
            }
            else
            {
                sb.AppendFormat("<a href=\"NewUser.aspx?User_Id={0}\"><img src=\"Images/LANREZO/pencil-wi0062-16.png\" alt=\"Edit\" /></a>", dr["ID"].ToString()).AppendLine();
            }
            sb.AppendFormat("</Td>");
            sb.AppendFormat("</Tr>").AppendLine();

        }
        sb.AppendFormat("</Table>").AppendLine();
        
        Literal1.Text = sb.ToString();

        dt.Dispose();
        db = null;
    }

    /// <summary>
    /// Takes the value of the first name=value pair of the page parameters and compares it to
    /// "UserRoles". It changes no control or field.
    /// </summary>
    public void UserRoles()
    {
        string s = Util.PageParams(Request.QueryString["Pg"].ToString());

        if (string.Compare(s, string.Empty) != 0)
        {
            string[] qs = s.Split(',');
            string[] nvp = qs[0].Split('=');

            string command = nvp[1].ToString();

            if (command == "UserRoles")
            {
                int icount = s.Length;
            }
        }
    }
}
