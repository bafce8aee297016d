// Control fields of the markup BrowseForms.ascx.
public partial class Modules_Forms_BrowseForms
{
    protected global::System.Web.UI.WebControls.Literal Literal1;
}
