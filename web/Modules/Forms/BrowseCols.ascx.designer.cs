// Control fields of the markup BrowseCols.ascx.
public partial class Modules_Forms_BrowseCols
{
    protected global::System.Web.UI.WebControls.HiddenField ZALDANO_OBJ_ID;
    protected global::System.Web.UI.WebControls.Literal Literal1;
}
