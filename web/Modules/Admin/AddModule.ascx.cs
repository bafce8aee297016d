/*
 * Builds and saves the form that places a module on a page and sets which roles may view, edit,
 * move, delete or edit the contents of it. On first load InitControls fills the module list, the
 * division list and five role check box lists through the SqlServer helper. When the page
 * parameters carry a second item, it then reloads a saved placement into those same controls. Save
 * writes every control back in one ZALDANO_PAGE_MOD_SAVE call, with roles packed as semicolon
 * lists by CBLToString and flags as "1" or "0". StringToCBL reverses CBLToString but can only mark
 * items that CBLAddItems has already added.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using LANREZO.Web.Lib;

public partial class Modules_Admin_AddModule : System.Web.UI.UserControl
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Controls are filled only on the first request. On postback, view state keeps the user's
        // choices, and refilling here would wipe them before the click handlers read them.
        if (!IsPostBack)
        {
            InitControls();
        }
    }

    private void InitControls()
    {
        //1. Load modules
        InitModulesList();

        SqlServer data = new SqlServer(Util.SqlConnectionString());

        // "0" marks a new placement. It stays so unless an existing row is loaded below, and Save
        // passes it as the placement id.
        Page_Mod_Id.Value = "0";

        Mod_Sort.Text = "0";
        //2. Get Page_name
        string Params = Util.PageParams(Request.QueryString["Pg"].ToString());

        // Params is expected to hold comma-separated name=value pairs, e.g. "a=Home,b=7" gives
        // Param[0] = "a=Home" and Param[1] = "b=7". Splitting an empty string yields one empty
        // item, so Param.Length is 1 and the edit branch below is skipped.
        string[] Param = Params.Split(',');

        if (String.Compare(Params, String.Empty) != 0)
        {
            // Takes the text after the first '=' of the first pair, so that pair needs an '=' in
            // it.
            Page_Name.Text = Param[0].Split('=')[1].ToString();
        }
        //3. Load Div_id
        string URL = Util.SiteURL(Request.QueryString["Pg"].ToString());

        DataTable dtDiv = data.ZALDANO_DIV_SELECT(URL);

        Div_Id.Items.Clear();

        // Each division row becomes an item showing DIV_NAME with ID as its value; the edit branch
        // below selects by that ID.
        foreach (DataRow dr1 in dtDiv.Rows)
        {
            ListItem li = new ListItem(dr1["DIV_NAME"].ToString(), dr1["ID"].ToString());
            
            Div_Id.Items.Add(li);
       }

        //4. Load Role CBLs
        Edit_Role.Items.Clear();
        View_Role.Items.Clear();
        Move_Role.Items.Clear();
        Delete_Role.Items.Clear();
        Edit_Contents_Role.Items.Clear();

        // The same role table feeds all five lists. The number passed to CBLAddItems changes only
        // which defaults apply, with 2 meaning the view list.
        DataTable dtRole = data.ZALDANO_ROLE_SELECT(URL);

        CBLAddItems(Edit_Role, dtRole, 1);
        CBLAddItems(View_Role, dtRole, 2);
        CBLAddItems(Move_Role, dtRole, 3);
        CBLAddItems(Delete_Role, dtRole, 4);
        CBLAddItems(Edit_Contents_Role, dtRole,5);


        // A second parameter means an existing placement is being edited. Its value after '=' is
        // the key passed to ZALDANO_PAGE_MOD_SELECT_Sp.
        if (Param.Length > 1) //when editing the module
        {
            DataTable dtPageMod=data.ZALDANO_PAGE_MOD_SELECT_Sp(Param[1].Split('=')[1].ToString());

            if (dtPageMod.Rows.Count > 0)
            {
                Page_Mod_Id.Value = dtPageMod.Rows[0]["PAGE_MOD_ID"].ToString();
                // Setting SelectedValue to a value not in the list throws, so the saved MOD_ID and
                // DIV_ID must be among the items loaded above. The module list itself depends on
                // the Show_Admin box at load time.
                Mod_Id.SelectedValue = dtPageMod.Rows[0]["MOD_ID"].ToString();
                Mod_Title.Text = dtPageMod.Rows[0]["MOD_TITLE"].ToString();
                Mod_Sort.Text = dtPageMod.Rows[0]["MOD_SORT"].ToString();
                Div_Id.SelectedValue = dtPageMod.Rows[0]["DIV_ID"].ToString();

                // Flags are stored as "1"; any other value leaves the box unchecked.
                Is_Published.Checked = false;
                if (dtPageMod.Rows[0]["IS_MOD_PUBLISHED"].ToString() == "1")
                {
                    Is_Published.Checked = true;
                }
                Show_On_All_Pages.Checked = false;
                if (dtPageMod.Rows[0]["Show_On_All_Pages"].ToString() == "1")
                {
                    Show_On_All_Pages.Checked = true;
                }

                // Runs after CBLAddItems, so disabled items keep their forced selection while the
                // others take the saved role names.
                StringToCBL(Edit_Role, dtPageMod.Rows[0]["MOD_EDIT_ROLE"].ToString());
                StringToCBL(View_Role, dtPageMod.Rows[0]["MOD_VIEW_ROLE"].ToString());
                StringToCBL(Move_Role, dtPageMod.Rows[0]["MOD_MOVE_ROLE"].ToString());
                StringToCBL(Delete_Role, dtPageMod.Rows[0]["MOD_DELETE_ROLE"].ToString());
                StringToCBL(Edit_Contents_Role, dtPageMod.Rows[0]["MOD_EDIT_CONTENTS_ROLE"].ToString());
            }

            dtPageMod.Dispose();
        }

        data = null;

        dtRole.Dispose();
     }

    /// <summary>
    /// Refills Mod_Id from ZALDANO_MOD_SELECT for the site URL, passing "1" when Show_Admin is
    /// checked and "0" otherwise. It runs on first load and on each change of that box, so any
    /// earlier module selection is lost.
    /// </summary>
    private void InitModulesList()
    {
        //1. Load modules

        Mod_Id.Items.Clear();

        SqlServer data = new SqlServer(Util.SqlConnectionString());

        DataTable dtModules;

        string URL = Util.SiteURL(Request.QueryString["Pg"].ToString());

        //2. Modules to be loaded depends on the Current Page 

        int IsAdmin;
        if (Show_Admin.Checked)
        {
            IsAdmin = 1;
        }
        else
        {
            IsAdmin = 0;
        }

        dtModules = data.ZALDANO_MOD_SELECT(URL,IsAdmin.ToString());

        foreach (DataRow dr1 in dtModules.Rows)
        {
            ListItem li = new ListItem(dr1["MOD_FRIENDLY_NAME"].ToString(), dr1["ID"].ToString());
            
            Mod_Id.Items.Add(li);

        }

        data = null;
        dtModules.Dispose();
    }

    /// <summary>
    /// Stops with a message when the sort validator fails, and saves an empty sort box as "0". The
    /// site URL is read from the Pg query string again for the save. Returns true once the save
    /// call returns; exceptions from that call are not caught here.
    /// </summary>
    private bool Save()
    {
        Mod_Sort_Validator.Validate();
        if (!Mod_Sort_Validator.IsValid)
        {
            ErrMsg.Text = "Display order must be a numeric value.";
            return false;
        }

        if (Mod_Sort.Text.Trim() == string.Empty) Mod_Sort.Text = "0";

        SqlServer data = new SqlServer(Util.SqlConnectionString());

        string URL = Util.SiteURL(Request.QueryString["Pg"].ToString());

        data.ZALDANO_PAGE_MOD_SAVE(Page_Mod_Id.Value,URL, Page_Name.Text, Mod_Id.SelectedItem.Value, Mod_Title.Text, Div_Id.SelectedItem.Value,
               BoolToString(Is_Published.Checked), BoolToString(Show_On_All_Pages.Checked), CBLToString(View_Role),
               CBLToString(Edit_Role), CBLToString(Delete_Role), CBLToString(Move_Role), CBLToString(Edit_Contents_Role), Mod_Sort.Text);

        data = null;
        return true;
   }

    /// <summary>
    /// Gives the "1"/"0" form that InitControls compares against when reloading flags.
    /// </summary>
    private string BoolToString(bool Checked)
    {
        if (Checked) 
            return "1";
        else
            return "0";
   }

    /// <summary>
    /// Joins the text of each checked item (role names, not the ID values), each followed by ';'.
    /// For example, Admin and Editors checked gives "Admin;Editors;", and nothing checked gives an
    /// empty string.
    /// </summary>
    private string CBLToString(System.Web.UI.WebControls.CheckBoxList cbl)
    {
        string strRoles = String.Empty;

        foreach (System.Web.UI.WebControls.ListItem li in cbl.Items)
        {
            if (li.Selected) strRoles = strRoles + li.Text + ';' ;
        }

        return strRoles;
    }

    /// <summary>
    /// Matching is by exact, case-sensitive item text, and the empty piece after the trailing ';'
    /// matches no role. Disabled items are skipped, so their preset selection stays.
    /// </summary>
    private void StringToCBL(System.Web.UI.WebControls.CheckBoxList cbl, string Roles)
    {
        string[] aRoles = Roles.Split(';');
        
        foreach (ListItem li in cbl.Items)
        {
            if (li.Enabled)
            {
                li.Selected = false;
                foreach (string role in aRoles)
                {
                    if (li.Text == role) 
                    {
                        li.Selected = true;
                        break;
                    }
                }
             }
        }
    }
 
    /// <summary>
    /// Adds one item per role row, with ROLE_NAME as text and ID as value. Admin, in any letter
    /// case, is checked and disabled so it cannot be cleared. In the view list (RoleType 2), Guests
    /// and Registered start checked but can be cleared; every other role starts unchecked.
    /// </summary>
    public void CBLAddItems(CheckBoxList cbl, DataTable dt, int RoleType)
    {
        //if adding view roles, RoleType==2
        // 1=Edit
        // 2=View
        // 3=Move
        // 4=Delete
        // 5=Edit Contents

        ListItem li;
        foreach (DataRow dr in dt.Rows)
        {
            li = new ListItem(dr["ROLE_NAME"].ToString(), dr["ID"].ToString());


            if (string.Compare(dr["ROLE_NAME"].ToString(),"Admin",true)==0)
            {
                li.Selected = true;
                li.Enabled = false;
            }
            else if ((string.Compare(dr["ROLE_NAME"].ToString(), "Guests", true) == 0 || string.Compare(dr["ROLE_NAME"].ToString(), "Registered", true) == 0)  &&
                      RoleType == 2)
            {
                li.Selected = true;
                li.Enabled = true;
            }
            else
            {
                li.Selected = false;
            }
            cbl.Items.Add(li);
        }
    }

    protected void Show_Admin_CheckedChanged(object sender, EventArgs e)
    {
        InitModulesList();
    }

    /// <summary>
    /// Redirects back to the page named in Page_Name only when Save succeeds, so a validation
    /// message stays visible otherwise.
    /// </summary>
    protected void Button1_Click(object sender, EventArgs e)
    {
        if (Save())
        {
            Response.Redirect(String.Format("{0}.aspx", Page_Name.Text));
        }
    }

    /// <summary>
    /// Leaves without saving.
    /// </summary>
    protected void Button2_Click(object sender, EventArgs e)
    {
        Response.Redirect(String.Format("{0}.aspx", Page_Name.Text));
    }
 }
