/*
 * Renders an HTML table of one form object's columns into Literal1 on each load. Page_Load passes
 * the Pg query value to BrowseCols, which reads Obj_Id and the object name from the page
 * parameters and fetches that object's columns. It then writes a heading, an add link and one row
 * per column. Every cell links to NewCol.aspx with the object id, name and column id, so the
 * editor can return here afterwards.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using LANREZO.Web.Lib;
using System.Text;

public partial class Modules_Forms_BrowseCols : System.Web.UI.UserControl
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Pg must be present in the query string, or ToString on the missing value throws.
        BrowseCols(Request.QueryString["Pg"].ToString());
    }
    public void BrowseCols(string URI)
    {
        string strPageParams = Util.PageParams(URI);
        // Stays "0" when there are no page parameters, and then nothing is rendered.
        ZALDANO_OBJ_ID.Value = "0";

        if (string.Compare(strPageParams, string.Empty) != 0)
        {
            string[] aParams = strPageParams.Split(new char[] { ',' });
            // Takes the text after the first '=' of the first parameter, e.g. "Obj_Id=5" gives
            // "5", so that parameter must contain an '='.
            ZALDANO_OBJ_ID.Value = aParams[0].Split(new char[] { '=' })[1].ToString();


            SqlServer obj = new SqlServer(Util.SqlConnectionString());

            StringBuilder sb = new StringBuilder();

            DataTable objTable = obj.ZALDANO_COL_SELECT_COLUMNS(ZALDANO_OBJ_ID.Value);

            string strObjId = HttpUtility.HtmlEncode(ZALDANO_OBJ_ID.Value);
            // the name is the last parameter, commas and all
            string strObjName = HttpUtility.HtmlEncode(strPageParams.Substring(strPageParams.IndexOf('=', aParams[0].Length + 1) + 1));

            sb.AppendFormat("<h1>Form - {0}</h1>", strObjName);

            // Column id "0" makes NewCol start a new column instead of loading one.
            sb.AppendFormat("<a href=\"NewCol.aspx?Obj_Id={0},Obj_Name={1},Col_Id={2} \">{3}</a>", strObjId, strObjName, "0", "Add New Columns").AppendLine();

            sb.AppendFormat("<Table class=\"Browse\">").AppendLine();

            sb.AppendFormat("<Tr>").AppendLine();
            sb.AppendFormat("<Th>{0}</Th>", "Name").AppendLine();
            sb.AppendFormat("<Th>{0}</Th>", "Caption").AppendLine();
            sb.AppendFormat("<Th>{0}</Th>", "Description").AppendLine();
            sb.AppendFormat("<Th>{0}</Th>", "Type").AppendLine();
            sb.AppendFormat("</Tr>").AppendLine();

            foreach (DataRow objRow in objTable.Rows)
            {
                sb.AppendFormat("<Tr>").AppendLine();
                string strColId = HttpUtility.HtmlEncode(objRow["ID"].ToString());
                sb.AppendFormat("<Td><a href=\"NewCol.aspx?Obj_Id={0},Obj_Name={1},Col_Id={2} \">{3}</a></td>", strObjId, strObjName, strColId, HttpUtility.HtmlEncode(objRow["ZALDANO_COL_NAME"].ToString())).AppendLine();
                sb.AppendFormat("<Td><a href=\"NewCol.aspx?Obj_Id={0},Obj_Name={1},Col_Id={2} \">{3}</a></td>", strObjId, strObjName, strColId, HttpUtility.HtmlEncode(objRow["ZALDANO_COL_CAPTION"].ToString())).AppendLine();

                // A description over 100 characters shows its first 100 plus "...". The cut is
                // made before encoding, so entities such as &amp; are never split.
                if (objRow["ZALDANO_COL_DESC"].ToString().Length > 100)
                {
                    sb.AppendFormat("<Td><a href=\"NewCol.aspx?Obj_Id={0},Obj_Name={1},Col_Id={2} \">{3}</a></td>", strObjId, strObjName, strColId, HttpUtility.HtmlEncode(objRow["ZALDANO_COL_DESC"].ToString().Substring(0, 100)) + "...").AppendLine();
                }
                else
                {
                    sb.AppendFormat("<Td><a href=\"NewCol.aspx?Obj_Id={0},Obj_Name={1},Col_Id={2} \">{3}</a></td>", strObjId, strObjName, strColId, HttpUtility.HtmlEncode(objRow["ZALDANO_COL_DESC"].ToString())).AppendLine();
                }

                sb.AppendFormat("<Td><a href=\"NewCol.aspx?Obj_Id={0},Obj_Name={1},Col_Id={2} \">{3}</a></td>", strObjId, strObjName, strColId, HttpUtility.HtmlEncode(objRow["COL_TYPE"].ToString())).AppendLine();
                sb.AppendFormat("</Tr>").AppendLine();
            }

            sb.AppendFormat("</Table>").AppendLine();

            Literal1.Text = sb.ToString();

            objTable.Dispose();
            obj = null;
        }
    }
}
