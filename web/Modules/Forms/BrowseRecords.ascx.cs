/*
 * Parses the form object id from the Pg page parameters into ZALDANO_OBJ_ID, defaulting to "0"
 * when there are none. The load handler itself does nothing.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using LANREZO.Web.Lib;

public partial class Modules_Forms_BrowseRecords : System.Web.UI.UserControl
{
    protected void Page_Load(object sender, EventArgs e)
    {

    }
    private void BrowseTable()
    {
        string strPageParams = Util.PageParams(Request.QueryString["Pg"].ToString());

        ZALDANO_OBJ_ID.Value = "0";

        if (string.Compare(strPageParams, string.Empty) != 0)
        {
            string[] aParams = strPageParams.Split(new char[] { ',' });
            ZALDANO_OBJ_ID.Value = aParams[0].Split(new char[] { '=' })[1].ToString();
        }
    }
}
