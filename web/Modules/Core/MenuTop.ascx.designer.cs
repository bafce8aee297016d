// Control fields of the markup MenuTop.ascx.
public partial class Modules_Core_MenuTop
{
    protected global::System.Web.UI.WebControls.Literal Literal1;
}
