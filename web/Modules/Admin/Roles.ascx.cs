/*
 * Renders the site's roles as an HTML table with a link to add a role. Internal roles show the
 * text "Internal". Every other role gets edit and delete links keyed by its ID. The table is built
 * as one HTML string and placed in the DynamicObjects placeholder as a single Literal.
 */
using System;
using System.Data;

using System.Text;

using LANREZO.Web.Lib;

using System.Web.UI.WebControls;

public class Modules_Admin_Roles : System.Web.UI.UserControl
{
    protected PlaceHolder DynamicObjects;
    protected void Page_Load(object sender, System.EventArgs e)
    {
        // Runs on every request, postbacks included, so the table always reflects the current
        // roles.
        BrowseRoles();
    }

    private void BrowseRoles()
    {
        SqlServer db = new SqlServer(Util.SqlConnectionString());
        DataTable dt;

        StringBuilder sb = new StringBuilder();
        Literal ltl = new Literal();

        // Roles are selected for the site derived from the Pg query string value.
        dt = db.ZALDANO_ROLE_SELECT(Util.SiteURL(Request.QueryString["Pg"].ToString()));
         
        sb.AppendFormat("<a href=\"AddRole.aspx\">Add New Role</a>").AppendLine();

        sb.AppendFormat("<Table class=\"Browse\">").AppendLine();
        sb.AppendFormat("<Tr>").AppendLine();

        sb.AppendFormat("<Th>{0}", "Role").AppendLine();
        sb.AppendFormat("</Th>").AppendLine();

        sb.AppendFormat("<Th>{0}", "Actions").AppendLine();
        sb.AppendFormat("</Th>").AppendLine();

        sb.AppendFormat("</Tr>").AppendLine();
        foreach (DataRow dr in dt.Rows)
        {
            sb.AppendFormat("<Tr>").AppendLine();
            // The role name is written into the HTML as it is stored, without encoding.
            sb.AppendFormat("<Td>{0}</Td> ", dr["ROLE_NAME"].ToString()).AppendLine();
            sb.AppendFormat("<Td>").AppendLine();
            // Compared as text; only a value rendering as "1" counts as internal.
            if (dr["IS_INTERNAL"].ToString() == "1")
            {
                sb.AppendFormat("Internal").AppendLine();
            }
            else
            {
                // Only the ID is used by the format string; the role name argument does not appear
                // in the output.
                sb.AppendFormat("<a href=\"AddRole.aspx?Role_Id={0}\"><img src=\"Images/LANREZO/pencil-wi0062-16.png\" alt=\"Edit\" /></a>", dr["ID"].ToString(), dr["ROLE_NAME"].ToString()).AppendLine();

                sb.AppendFormat("<a href=\"DeleteRole.aspx?Role_Id={0}\"><img src=\"Images/LANREZO/del-16.png\" alt=\"Delete\" />", dr["ID"].ToString(), dr["ROLE_NAME"].ToString()).AppendLine();
            }
            sb.AppendFormat("</Td>");
            sb.AppendFormat("</Tr>").AppendLine();

        }
        sb.AppendFormat("</Table>").AppendLine();


        ltl.Text = sb.ToString();
        // must clear controls since we're adding data dynamically
        //  failure to do this will result in an exception trying to update the controls
        DynamicObjects.Controls.Clear();

        // The placeholder holds exactly one Literal after this call.
        DynamicObjects.Controls.Add(ltl);

        dt.Dispose();
        db = null;
    }

    private void Save()
    {
    }
}
