/*
 * Attaches client-side script to the dialog's buttons at load. OK sets window.returnValue to
 * TextBox1's value and closes the window, while LinkButton1 closes it without setting a value.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;

public partial class Modules_Forms_LookupDialog : System.Web.UI.UserControl
{
    protected void Page_Load(object sender, EventArgs e)
    {
        btnOK.Attributes.Add("onclick", "window.returnValue = document.getElementById('TextBox1').value; window.close();");
        btnOK.Attributes.Add("Type", "Button");
        LinkButton1.Attributes.Add("onclick", "window.close();");

    }
    protected void btnOK_Click(object sender, EventArgs e)
    {

    }
}
