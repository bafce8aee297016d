/*
 * Declares a text box, label and button; Page_Load does nothing.
 */
using System;
using System.Web.UI.WebControls;

public class Modules_Admin_Admin : System.Web.UI.UserControl {
    protected TextBox TextBox1;
    protected Label Label1;
    protected Button Button1;

    protected void Page_Load(object sender, System.EventArgs e) {
    }
}
