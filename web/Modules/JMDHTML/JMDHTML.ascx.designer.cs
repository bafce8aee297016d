// Control fields of the markup JMDHTML.ascx.
public partial class Modules_JMDHTML
{
    protected global::System.Web.UI.WebControls.Literal Literal1;
}
