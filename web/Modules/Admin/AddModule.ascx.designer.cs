// Control fields of the markup AddModule.ascx.
public partial class Modules_Admin_AddModule
{
    protected global::System.Web.UI.WebControls.HiddenField Page_Mod_Id;
    protected global::System.Web.UI.WebControls.TextBox Page_Name;
    protected global::System.Web.UI.WebControls.CheckBox Show_Admin;
    protected global::System.Web.UI.WebControls.DropDownList Mod_Id;
    protected global::System.Web.UI.WebControls.TextBox Mod_Title;
    protected global::System.Web.UI.WebControls.DropDownList Div_Id;
    protected global::System.Web.UI.WebControls.TextBox Mod_Sort;
    protected global::System.Web.UI.WebControls.RangeValidator Mod_Sort_Validator;
    protected global::System.Web.UI.WebControls.CheckBox Is_Published;
    protected global::System.Web.UI.WebControls.CheckBox Show_On_All_Pages;
    protected global::System.Web.UI.WebControls.CheckBoxList View_Role;
    protected global::System.Web.UI.WebControls.CheckBoxList Edit_Role;
    protected global::System.Web.UI.WebControls.CheckBoxList Move_Role;
    protected global::System.Web.UI.WebControls.CheckBoxList Delete_Role;
    protected global::System.Web.UI.WebControls.CheckBoxList Edit_Contents_Role;
    protected global::System.Web.UI.WebControls.Literal ErrMsg;
    protected global::System.Web.UI.WebControls.Button Button1;
    protected global::System.Web.UI.WebControls.Button Button2;
}
