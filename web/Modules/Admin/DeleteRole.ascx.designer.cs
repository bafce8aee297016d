// Control fields of the markup DeleteRole.ascx.
public partial class Modules_Admin_DeleteRole
{
    protected global::System.Web.UI.WebControls.Literal Caption;
    protected global::System.Web.UI.WebControls.HiddenField Role_Id;
    protected global::System.Web.UI.WebControls.TextBox Role_Name;
    protected global::System.Web.UI.WebControls.Literal ErrMsg;
    protected global::System.Web.UI.WebControls.Button Button1;
    protected global::System.Web.UI.WebControls.Button Button2;
}
