// Control fields of the markup NewCol.ascx.
public partial class Modules_Forms_NewCol
{
    protected global::System.Web.UI.WebControls.HiddenField ZALDANO_OBJ_ID;
    protected global::System.Web.UI.WebControls.HiddenField ZALDANO_COL_ID;
    protected global::System.Web.UI.WebControls.Label lblZALDANO_OBJ_NAME;
    protected global::System.Web.UI.WebControls.TextBox ZALDANO_COL_NAME;
    protected global::System.Web.UI.WebControls.TextBox ZALDANO_COL_CAPTION;
    protected global::System.Web.UI.WebControls.TextBox ZALDANO_COL_DESC;
    protected global::System.Web.UI.WebControls.DropDownList ZALDANO_COL_TYPE_ID;
    protected global::System.Web.UI.WebControls.Panel PnlSingleLine;
    protected global::System.Web.UI.WebControls.CheckBox SLRequired;
    protected global::System.Web.UI.WebControls.TextBox SLMaxLength;
    protected global::System.Web.UI.WebControls.Panel PnlMultiLine;
    protected global::System.Web.UI.WebControls.CheckBox MLRequired;
    protected global::System.Web.UI.WebControls.TextBox MLTotalLines;
    protected global::System.Web.UI.WebControls.Panel PnlCheckBox;
    protected global::System.Web.UI.WebControls.RadioButtonList chkDefault;
    protected global::System.Web.UI.WebControls.Panel PnlList;
    protected global::System.Web.UI.WebControls.CheckBox ListRequired;
    protected global::System.Web.UI.WebControls.TextBox ListOptions;
    protected global::System.Web.UI.WebControls.TextBox ListDefault;
    protected global::System.Web.UI.WebControls.Panel PnlLookup;
    protected global::System.Web.UI.WebControls.CheckBox LookupRequired;
    protected global::System.Web.UI.WebControls.DropDownList LookupTable;
    protected global::System.Web.UI.WebControls.DropDownList LookupField;
    protected global::System.Web.UI.WebControls.Button Button1;
    protected global::System.Web.UI.WebControls.Button Button2;
}
