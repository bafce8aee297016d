// Control fields of the markup ModuleContainer.ascx.
public partial class Modules_Core_ModuleContainer
{
    protected global::System.Web.UI.WebControls.PlaceHolder PlaceHolder1;
}
