/*
 * Code-behind for the footer user control; its Page_Load handler has an empty body, so loading it
 * runs no logic here.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using LANREZO.Web.Lib;

public partial class Modules_Core_Footer : System.Web.UI.UserControl
{
    protected void Page_Load(object sender, EventArgs e)
    {

    }



}
