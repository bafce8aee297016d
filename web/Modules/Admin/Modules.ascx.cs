/*
 * Empty user control whose Page_Load does nothing.
 */
using System;
public class Modules_Admin_Modules : System.Web.UI.UserControl {
    protected void Page_Load(object sender, System.EventArgs e) {
    }
}
