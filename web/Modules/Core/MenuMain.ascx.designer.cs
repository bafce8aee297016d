// Control fields of the markup MenuMain.ascx.
public partial class Modules_Core_MenuMain
{
    protected global::System.Web.UI.WebControls.Literal LtMainMenu;
}
