// Control fields of the markup DeletePage.ascx.
public partial class Modules_Admin_DeletePage
{
    protected global::System.Web.UI.WebControls.Literal Caption;
    protected global::System.Web.UI.WebControls.Label Page_Name;
    protected global::System.Web.UI.WebControls.Literal ErrorMessage;
    protected global::System.Web.UI.WebControls.Button Button1;
    protected global::System.Web.UI.WebControls.Button Button2;
}
