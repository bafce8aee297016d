/*
 * Renders the current site's form objects as an HTML table in Literal1 on each load. BrowseTables
 * fetches the objects for the value Util.SiteURL derives from the Pg query value and writes one
 * row per object. In each row the name and description link to BrowseCols.aspx, followed by Edit
 * and Delete links to NewForm.aspx and a Data link to NewRecord.aspx.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using LANREZO.Web.Lib;
using System.Text;

public partial class Modules_Forms_BrowseForms : System.Web.UI.UserControl
{
    protected void Page_Load(object sender, EventArgs e)
    {
        BrowseTables();
    }
    public void BrowseTables()
    {
        SqlServer obj = new SqlServer(Util.SqlConnectionString());

        // Pg must be present in the query string, or ToString throws.
        DataTable objTable = obj.ZALDANO_OBJ_SELECT_TABLES(Util.SiteURL(Request.QueryString["Pg"].ToString()));

        StringBuilder sb = new StringBuilder();

        sb.AppendFormat("<a href=\"{0}\">{1}</a>", "NewForm.aspx", "Add New Form <br />").AppendLine();

        sb.AppendFormat("<Table class=\"Browse\">").AppendLine();

        sb.AppendFormat("<Tr>").AppendLine();

        sb.AppendFormat("<Th>{0}", "Form Name").AppendLine();
        sb.AppendFormat("</Th>").AppendLine();

        sb.AppendFormat("<Th>{0}", "Description").AppendLine();
        sb.AppendFormat("</Th>").AppendLine();

        // Spans the Edit, Delete and Data cells written for each row.
        sb.AppendFormat("<Th colspan=\"3\">{0}", "Actions").AppendLine();
        sb.AppendFormat("</Th>").AppendLine();

        sb.AppendFormat("</Tr>").AppendLine();

        foreach (DataRow objRow in objTable.Rows)
        {
            sb.AppendFormat("<Tr>").AppendLine();

            // The id and name are HTML-encoded once and reused in both the link query and the link
            // text.
            string strId = HttpUtility.HtmlEncode(objRow["ID"].ToString());
            string strName = HttpUtility.HtmlEncode(objRow["OBJ_NAME"].ToString());

            sb.AppendFormat("<Td><a href=\"BrowseCols.aspx?Obj_Id={0},Obj_Name={1}\" >{2}</a> ", strId, strName, strName).AppendLine();
            // A description over 100 characters shows its first 100 plus "...". The cut is made
            // before encoding.
            if (objRow["OBJ_DESC"].ToString().Length > 100)
            {
                sb.AppendFormat("<Td><a href=\"BrowseCols.aspx?Obj_Id={0},Obj_Name={1}\" >{2}</a> ", strId, strName, HttpUtility.HtmlEncode(objRow["OBJ_DESC"].ToString().Substring(0, 100)) + "...").AppendLine();
            }
            else
            {
                sb.AppendFormat("<Td><a href=\"BrowseCols.aspx?Obj_Id={0},Obj_Name={1}\" >{2}</a> ", strId, strName, HttpUtility.HtmlEncode(objRow["OBJ_DESC"].ToString())).AppendLine();
            }

            // Edit and Delete share a target and differ only in the Action value, e.g.
            // "Obj_Id=5,Action=Delete|Name". NewForm's InitPage reads only the first parameter.
            sb.AppendFormat("<Td><a href=\"NewForm.aspx?Obj_Id={0},Action={1}|{2}\" >{3}</a> ", strId, "Edit", strName, "Edit").AppendLine();
            sb.AppendFormat("<Td><a href=\"NewForm.aspx?Obj_Id={0},Action={1}|{2}\" >{3}</a> ", strId, "Delete", strName, "Delete").AppendLine();
            sb.AppendFormat("<Td><a href=\"NewRecord.aspx?Obj_Id={0}\">{1}</a> ", strId, "Data").AppendLine();

            sb.AppendFormat("</Tr>").AppendLine();
        }

        sb.AppendFormat("</Table>").AppendLine();

        Literal1.Text = sb.ToString();

        objTable.Dispose();
        obj = null;
    }
}
