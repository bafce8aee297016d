/*
 * Code-behind for an upload user control whose Page_Load is empty, so the control runs no code of
 * its own when loaded.
 */
using System;
using System.Web;
using System.Security;
using System.Security.Principal;
using System.Security.Cryptography;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class Modules_Core_Upload : System.Web.UI.UserControl
{
    protected void Page_Load(object sender, EventArgs e)
    {
    
    }
}
