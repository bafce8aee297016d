// Control fields of the markup JMDHTMLEditContents.ascx.
public partial class Modules_JMDHTML_JMDHTMLEditContents
{
    protected global::System.Web.UI.WebControls.RadioButtonList rbEditorSelection;
    protected global::System.Web.UI.WebControls.MultiView MultiView1;
    protected global::System.Web.UI.WebControls.View View1;
    protected global::System.Web.UI.WebControls.View View2;
    protected global::FredCK.FCKeditorV2.FCKeditor FCKeditor1;
    protected global::System.Web.UI.WebControls.TextBox Html_Text;
    protected global::System.Web.UI.WebControls.Button Button1;
    protected global::System.Web.UI.WebControls.Button Button2;
    protected global::System.Web.UI.WebControls.Button Button4;
}
