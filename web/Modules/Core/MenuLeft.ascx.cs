/*
 * Code-behind for the left menu user control; its Page_Load handler has an empty body, so loading
 * the control runs no logic from this code.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using System.Data.SqlClient;
using System.Data.Odbc;

using LANREZO.Web.Lib;

public partial class Modules_Core_MenuLeft : System.Web.UI.UserControl
{
	protected void Page_Load(object sender, EventArgs e)
    {

    }



}
