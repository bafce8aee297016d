// Control fields of the markup BreadCrumbs.ascx.
public partial class Modules_Core_BreadCrumbs
{
    protected global::System.Web.UI.WebControls.Literal Literal1;
}
