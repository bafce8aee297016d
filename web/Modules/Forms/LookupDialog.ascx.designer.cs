// Control fields of the markup LookupDialog.ascx.
public partial class Modules_Forms_LookupDialog
{
    protected global::System.Web.UI.WebControls.Button btnOK;
    protected global::System.Web.UI.WebControls.LinkButton LinkButton1;
}
