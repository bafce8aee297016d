/*
 * Creates or edits a form object's name and description. On first load InitPage reads Obj_Id from
 * the Pg page parameters and fills the fields from the stored object; with no parameters the id
 * stays "0". Save writes through ZALDANO_OBJ_SAVE for the site derived from Pg and then returns to
 * BrowseForms.aspx. Button2 returns there without saving.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using LANREZO.Web.Lib;

public partial class Modules_Forms_NewForm : System.Web.UI.UserControl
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
        string strPageParams = Util.PageParams(URI);

        ZALDANO_OBJ_ID.Value = "0";

        if (string.Compare(strPageParams, string.Empty) != 0)
        {
            SqlServer obj = new SqlServer(Util.SqlConnectionString());
            string[] aParams = strPageParams.Split(new char[] { ',' });
            DataTable objTable;

            // Only the first parameter is read, so an Action part in the link has no effect here.
            ZALDANO_OBJ_ID.Value = aParams[0].Split(new char[] { '=' })[1].ToString();

            objTable = obj.ZALDANO_OBJ_SELECT(ZALDANO_OBJ_ID.Value);
            if (objTable.Rows.Count > 0)
            {
                Obj_Name.Text = objTable.Rows[0]["OBJ_NAME"].ToString();
                Obj_Desc.Text = objTable.Rows[0]["OBJ_DESC"].ToString();
            }

        }

    }
    private void Save()
    {
        SqlServer obj = new SqlServer(Util.SqlConnectionString());

        // Single quotes in the name and description are doubled, as in a SQL string literal.
        obj.ZALDANO_OBJ_SAVE(ZALDANO_OBJ_ID.Value, Util.SiteURL(Request.QueryString["Pg"].ToString()), Obj_Name.Text.Replace("'", "''"), "1", Obj_Desc.Text.Replace("'", "''"), "0", "1");
        Response.Redirect("BrowseForms.aspx");
    }

    protected void Button1_Click(object sender, EventArgs e)
    {
        Save();
    }
    protected void Button2_Click(object sender, EventArgs e)
    {
        Response.Redirect("BrowseForms.aspx");
    }
}
