// Control fields of the markup NewForm.ascx.
public partial class Modules_Forms_NewForm
{
    protected global::System.Web.UI.WebControls.HiddenField ZALDANO_OBJ_ID;
    protected global::System.Web.UI.WebControls.TextBox Obj_Name;
    protected global::System.Web.UI.WebControls.TextBox Obj_Desc;
    protected global::System.Web.UI.WebControls.Button Button1;
    protected global::System.Web.UI.WebControls.Button Button2;
}
