// Control fields of the markup JMDHTMLMenuLeft.ascx.
public partial class Modules_JMDHTML_JMDHTMLMenuLeft
{
    protected global::System.Web.UI.WebControls.Literal Literal1;
}
