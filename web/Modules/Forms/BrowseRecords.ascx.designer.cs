// Control fields of the markup BrowseRecords.ascx.
public partial class Modules_Forms_BrowseRecords
{
    protected global::System.Web.UI.WebControls.HiddenField ZALDANO_OBJ_ID;
}
