// Control fields of the markup Login.ascx.
public partial class Modules_Core_Login
{
    protected global::System.Web.UI.WebControls.TextBox User_Name;
    protected global::System.Web.UI.WebControls.TextBox Password;
    protected global::System.Web.UI.WebControls.Button Button1;
    protected global::System.Web.UI.WebControls.Label Label1;
}
