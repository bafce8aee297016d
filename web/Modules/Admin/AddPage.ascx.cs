/*
 * Creates or edits a site page record. On first load it reads the page parameters and checks the
 * user's add or edit right on the named page. It then fills six role check box lists from the
 * site's roles and, when editing, copies the stored page into the form. On postback SavePage
 * checks the right again, validates the form, cleans the page name, saves the record and redirects
 * to the saved page; database errors are written to ErrorMessage. The Page_Id hidden field carries
 * state between the two requests: "0" means a new page, and any other value is the ID of the page
 * being edited.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using LANREZO.Web.Lib;

public class Modules_Admin_AddPage : System.Web.UI.UserControl
{
    protected Button Button3;
    protected Button Button4;
    protected Literal Caption;
    protected Literal ErrorMessage;
    protected TextBox Parent_Page_Name;
    protected CheckBox Is_Root;
    protected RangeValidator Page_Sort_Validator;
    protected TextBox Page_Name;
    protected TextBox Page_Caption;
    protected TextBox Page_Sort;
    protected TextBox Meta_Title;
    protected TextBox Meta_Desc;
    protected TextBox Meta_Keywords;
    protected CheckBox Is_Published;
    protected CheckBox Is_Menu_Item;
    protected CheckBox Load_Shared_Modules;
    protected CheckBox Is_ViewState_Enabled;
    protected CheckBoxList View_Roles;
    protected CheckBoxList Add_Roles;
    protected CheckBoxList Edit_Roles;
    protected CheckBoxList Delete_Roles;
    protected CheckBoxList Move_Roles;
    protected CheckBoxList Add_Module_Roles;
    protected Button Button1;
    protected Button Button2;
    /// <summary>
    /// Holds "0" for a new page or the database ID of the edited page; SavePage uses it both to
    /// choose the right it checks and as the key it saves under.
    /// </summary>
    protected HiddenField Page_Id;

    protected void Page_Load(object sender, System.EventArgs e)
    {
        if (!IsPostBack)
        {
            // Runs only on the first request, so values the user typed are not overwritten when
            // the form posts back.
            InitPage(Request.QueryString["Pg"].ToString());
        }
    }

    protected void Button1_Click(object sender, System.EventArgs e)
    {
        // Passes the same Pg value that InitPage used, so the save is checked against the page the
        // form was opened for.
        SavePage(Request.QueryString["Pg"].ToString());
    }

    protected void Button2_Click(object sender, System.EventArgs e)
    {
        // Cancel: goes back to the parent page, or to Default.aspx when no parent name is set.
        if (Parent_Page_Name.Text.Trim() != string.Empty)
        {
            Response.Redirect(string.Format("{0}.aspx", Parent_Page_Name.Text));
        }
        else
        {
            Response.Redirect(string.Format("{0}.aspx", "Default"));
        }
    }

    /// <summary>
    /// Reads only values from the parameter list, by position: the first value names a page and the
    /// optional second value marks edit mode when it equals "True".
    /// </summary>
    public void InitPage(string URI)
    {
        // Split below as comma-separated name=value pairs; e.g. "a=About,b=True" gives first value
        // "About" and edit flag "True".
        string s = Util.PageParams(URI);
        string isEdit = string.Empty;

        // Defaults to new-page mode; it changes only when a stored page row is found in edit mode.
        Page_Id.Value = "0";

        // With no parameters the form stays blank, the role lists stay empty and no right is
        // checked here.
        if (string.Compare(s, string.Empty) != 0)
        {
            SqlServer db = new SqlServer(Util.SqlConnectionString());

            string[] qs = s.Split(',');
            // In add mode this is the parent of the new page; in edit mode it is the edited page's
            // own name until the stored parent replaces it below.
            Parent_Page_Name.Text = qs[0].Split('=')[1].ToString();
            if (qs.Length > 1)
            {
                isEdit = qs[1].Split('=')[1].ToString();
            }

            // security
            ZALDANOSecurity jmds = new ZALDANOSecurity();

            // Fills the PageAdd and PageEdit flags for the page named by the first parameter
            // value; one of them is then required, depending on the mode.
            jmds.CheckPageAuth(Util.SqlConnectionString(), Util.SiteURL(Request.QueryString["Pg"].ToString()), Util.PageName(Parent_Page_Name.Text));
            

            if (isEdit == "True")
            {
                if (!jmds.PageEdit)
                {
                    // Stops the request before any role or page data is loaded.
                    throw new HttpException(415, "Page Edit Not Allowed!", 3);
                }
                // enable sort
                Page_Sort.Enabled = true;
                Page_Sort.BackColor = System.Drawing.Color.White;
            }
            else
            {
                if (!jmds.PageAdd) 
                {
                    throw new HttpException(414, "Page Add Not Allowed", 3);
                }

                // disable sort
                Page_Sort.Enabled = false;
                // New pages always start with sort order 0, and the user cannot change it.
                Page_Sort.Text = "0";
                Page_Sort.BackColor = System.Drawing.Color.DarkGray;
            }

            string SiteURL = Util.SiteURL(Request.QueryString["Pg"].ToString());


            // Loaded once and reused for all six lists; the last argument of CBLAddItems only
            // matters when it is 2, which marks the view list.
            DataTable dt = db.ZALDANO_ROLE_SELECT(SiteURL);
            View_Roles.Items.Clear();
            Edit_Roles.Items.Clear();
            Add_Roles.Items.Clear();
            Move_Roles.Items.Clear();
            Delete_Roles.Items.Clear();
            Add_Module_Roles.Items.Clear();

            CBLAddItems(Add_Roles, dt, 1);
            CBLAddItems(View_Roles, dt, 2);
            CBLAddItems(Edit_Roles, dt, 3);
            CBLAddItems(Move_Roles, dt, 4);
            CBLAddItems(Delete_Roles, dt, 5);
            CBLAddItems(Add_Module_Roles, dt, 6);

            Caption.Text = "New Page";
            if (isEdit == "True")
            {
                // Looks the page up by the first parameter value, the same name used in the right
                // check above.
                dt = db.ZALDANO_PAGE_SELECT(Util.SiteURL(Request.QueryString["Pg"].ToString()), qs[0].Split('=')[1].ToString());
                if (dt.Rows.Count > 0)
                {
                    // Only the first matching row is copied into the form because of the break
                    // below.
                    foreach (DataRow dr in dt.Rows)
                    {
                        Page_Id.Value = dr["ID"].ToString();
                        Page_Name.Text = qs[0].Split('=')[1].ToString();
                        Parent_Page_Name.Text = dr["PARENT_PAGE_NAME"].ToString();
                        Page_Caption.Text = dr["PAGE_CAPTION"].ToString();
                        Page_Sort.Text = dr["PAGE_SORT"].ToString();
                        Meta_Title.Text = dr["META_TITLE"].ToString();
                        Meta_Desc.Text = dr["META_DESC"].ToString();
                        Meta_Keywords.Text = dr["META_KEYWORDS"].ToString();
                        // Flag columns are compared as text, so only a value rendering as "1"
                        // checks the box; any other value clears it.
                        if (dr["IS_PUBLISHED"].ToString() == "1")
                            Is_Published.Checked = true;
                        else
                            Is_Published.Checked=false;
                        if (dr["LOAD_SHARED_MODULES"].ToString() == "1")
                            Load_Shared_Modules.Checked = true;
                        else
                            Load_Shared_Modules.Checked=false;
                        if (dr["IS_ROOT"].ToString() == "1")
                            Is_Root.Checked = true;
                        else
                            Is_Root.Checked=false;
                        if (dr["IS_MENU_ITEM"].ToString() == "1")
                            Is_Menu_Item.Checked = true;
                        else
                            Is_Menu_Item.Checked = false;
                        if (dr["IS_VIEWSTATE_ENABLED"].ToString() == "1")
                            Is_ViewState_Enabled.Checked = true;
                        else
                            Is_ViewState_Enabled.Checked = false;

                        // Must run after CBLAddItems, because it replaces the default selections
                        // with the stored role names.
                        StringToCBL(View_Roles, dr["VIEW_ROLES"].ToString());
                        StringToCBL(Add_Roles, dr["ADD_ROLES"].ToString());
                        StringToCBL(Edit_Roles, dr["EDIT_ROLES"].ToString());
                        StringToCBL(Delete_Roles, dr["DELETE_ROLES"].ToString());
                        StringToCBL(Move_Roles, dr["MOVE_ROLES"].ToString());
                        StringToCBL(Add_Module_Roles, dr["ADD_MODULE_ROLES"].ToString());

                        break;
                    }
                }
                // The caption is a Literal that renders raw HTML, so the stored caption is encoded
                // first.
                Caption.Text = string.Format("Edit Page: {0}", HttpUtility.HtmlEncode(Page_Caption.Text));
            }

            dt.Dispose();
            db = null;

        }
    }

    /// <summary>
    /// Adds one item per role row, with the role name as text and the ID as value. Admin is always
    /// checked and locked. Guests and Registered start checked only in the view list (RoleType 2).
    /// Every other role starts unchecked.
    /// </summary>
    public void CBLAddItems(CheckBoxList cbl, DataTable dt, int RoleType)
    {
        ListItem li;
        foreach (DataRow dr in dt.Rows)
        {
            li = new ListItem(dr["ROLE_NAME"].ToString(), dr["ID"].ToString());

            // The comparison ignores case, so "admin" and "ADMIN" are also locked.
            if (String.Compare(dr["ROLE_NAME"].ToString(), "Admin", true) == 0)
            {
                li.Selected = true;
                li.Enabled = false;
            }
            else if ((String.Compare(dr["ROLE_NAME"].ToString(), "Guests", true) == 0) ||
                (String.Compare(dr["ROLE_NAME"].ToString(), "Registered", true) == 0))
            {
                if (RoleType == 2) // are VIEW ROLES
                {
                    li.Selected = true;
                    li.Enabled = true;
                }
                else
                {
                    li.Selected = false;
                }
            }
            else
            {
                li.Selected = false;
            }

            cbl.Items.Add(li);
        }
    }

    /// <summary>
    /// Checks the right again for the page being saved, validates, then saves. A failed right check
    /// throws. A failed validation or a SQL error leaves the form on screen with messages in
    /// ErrorMessage.
    /// </summary>
    public void SavePage(string URI)
    {
        // security: the rights that InitPage asks for, on the page that is saved
        ZALDANOSecurity jmds = new ZALDANOSecurity();
        if (Page_Id.Value == "0")
        {
            // New page: the user needs the add right on the parent page named in the form.
            jmds.CheckPageAuth(Util.SqlConnectionString(), Util.SiteURL(URI), Util.PageName(Parent_Page_Name.Text));
            if (!jmds.PageAdd)
            {
                throw new HttpException(414, "Page Add Not Allowed", 3);
            }
        }
        else
        {
            // Takes the value of the first parameter pair; e.g. "a=About" splits into
            // ["a","About"] and the last element "About" is used.
            string[] nvp = Util.PageParams(URI).Split(',')[0].Split('=');
            jmds.CheckPageAuth(Util.SqlConnectionString(), Util.SiteURL(URI), Util.PageName(nvp[nvp.Length - 1]));
            DataTable edited = new SqlServer(Util.SqlConnectionString()).ZALDANO_PAGE_SELECT(Util.SiteURL(URI), nvp[nvp.Length - 1]);
            // Besides the edit right, the page named in the URL must exist and have the same ID as
            // the posted Page_Id, so the hidden field can only point at the page that was
            // authorised.
            if (!jmds.PageEdit || edited.Rows.Count == 0 || edited.Rows[0]["ID"].ToString() != Page_Id.Value)
            {
                throw new HttpException(415, "Page Edit Not Allowed!", 3);
            }
        }

        if (Validate())
        {
            SqlServer db = new SqlServer(Util.SqlConnectionString());

            string is_published = "0";
            string is_root = "0";
            string is_menu = "0";
            // Shared modules default to on and are turned off only when the box is cleared; the
            // other flags default to off.
            string load_modules = "1";
            string is_viewstate = "0";

            if (Is_Published.Checked)
                is_published = "1";

            if (Is_Root.Checked)
                is_root = "1";

            if (Is_Menu_Item.Checked)
                is_menu = "1";

            if (Is_Menu_Item.Checked)
                is_menu = "1";

            if (!Load_Shared_Modules.Checked)
                load_modules = "0";

            if (Is_ViewState_Enabled.Checked)
                is_viewstate = "1";

            // remove illegal characters
            Page_Name.Text = Page_Name.Text.Replace("<","-");
            // Replaces characters that cannot appear in a page name with "-"; e.g. "My Page/Old"
            // becomes "My-Page-Old".
            Page_Name.Text = Page_Name.Text.Replace(" ", "-");
            Page_Name.Text = Page_Name.Text.Replace(">", "-");
            Page_Name.Text = Page_Name.Text.Replace("/", "-");
            Page_Name.Text = Page_Name.Text.Replace(@"\", "-");
            Page_Name.Text = Page_Name.Text.Replace("<", "-");
            Page_Name.Text = Page_Name.Text.Replace(",", "-");
            Page_Name.Text = Page_Name.Text.Replace("&", "-");
            Page_Name.Text = Page_Name.Text.Replace("|", "-");
            Page_Name.Text = Page_Name.Text.Replace(";", "-");
            Page_Name.Text = Page_Name.Text.Replace(":", "-");
            Page_Name.Text = Page_Name.Text.Replace("~", "-");

            try
            {
                // Page_Id "0" is passed unchanged for a new page; the roles are passed as
                // ';'-terminated name lists built by CBLToString.
                db.ZALDANO_PAGE_SAVE(Page_Id.Value,
                    Util.SiteURL(URI),
                    Page_Name.Text,
                    Page_Caption.Text,
                    Meta_Title.Text,
                    Meta_Desc.Text,
                    Meta_Keywords.Text,
                    Parent_Page_Name.Text,
                    is_published,
                    is_root,
                    is_menu,
                    CBLToString(View_Roles),
                    CBLToString(Add_Roles),
                    CBLToString(Edit_Roles),
                    CBLToString(Delete_Roles),
                    CBLToString(Move_Roles),
                    CBLToString(Add_Module_Roles),
                    "0",
                    load_modules,
                    Page_Sort.Text,
                    is_viewstate
                    );
                // Uses the cleaned name, so the redirect goes to the page as it was saved.
                Response.Redirect(string.Format("{0}.aspx",Page_Name.Text));
            }
            catch (System.Data.SqlClient.SqlException err)
            {
                ErrorMessage.Text = "<ul class=\"TableFormErrorMessage\">";
                // 2601 is SQL Server's duplicate key error for a unique index; it is shown as a
                // friendly duplicate-name message, and any other error shows its own text.
                if (err.Number == 2601)
                {
                    ErrorMessage.Text += string.Format("<li>Page with the given name already exists. Page name must be unique.</li>");
                }
                else
                {
                    ErrorMessage.Text += string.Format("<li>{0}</li>", err.Message);
                }
                ErrorMessage.Text += "</ul>";

            }
            finally
            {
                db=null;
            }
        }
    }


    /// <summary>
    /// Joins the text of each selected item, each followed by ';'; e.g. Admin and Editors checked
    /// gives "Admin;Editors;", and nothing checked gives an empty string.
    /// </summary>
    private string CBLToString(CheckBoxList cbl)
    {
        string roles=string.Empty;

        foreach (ListItem li in cbl.Items)
        {
            if (li.Selected)
            {
                roles = roles + li.Text + ";";
            }
        }

        return roles;
    }

    /// <summary>
    /// Checks each enabled item whose text equals one of the ';'-separated names and clears the
    /// rest. Matching is exact and case-sensitive. The trailing empty entry that "A;B;" produces
    /// matches no named role.
    /// </summary>
    private void StringToCBL(CheckBoxList cbl, string Roles)
    {
        string[] r = Roles.Split(';');

        foreach (ListItem li in cbl.Items)
        {
            // Disabled items, such as the locked Admin role, keep the selection that CBLAddItems
            // gave them.
            if (li.Enabled == true)
            {
                li.Selected = false;
                foreach (string rr in r)
                {
                    if (li.Text == rr)
                    {
                        li.Selected = true;
                        break;
                    }
                }
            }
        }

    }

    /// <summary>
    /// Runs every check rather than stopping at the first failure, so all messages are shown
    /// together.
    /// </summary>
    private bool Validate()
    {
        bool Ret=true;
        string errs=string.Empty;

        if (Page_Name.Text.Trim() == string.Empty)
        {
            errs = "<li>Page Name is required.</li>";
            Ret = false;
        }

        if (Page_Caption.Text.Trim() == string.Empty)
        {
            errs += "<li>Page Caption is required.</li>";
            Ret = false;
        }

        // Triggered explicitly so the range check is evaluated before the value is used.
        Page_Sort_Validator.Validate();
        if (!Page_Sort_Validator.IsValid)
        {
            errs += "<li>Page Order must be a numeric value.</li>";
            Ret = false;
        }

        if (Meta_Title.Text.Trim() == string.Empty)
        {
            errs += "<li>Meta Title is required.</li>";
            Ret = false;
        }

        if (Meta_Desc.Text.Trim() == string.Empty)
        {
            errs += "<li>Meta Description is required.</li>";
            Ret = false;
        }

        if (Meta_Keywords.Text.Trim() == string.Empty)
        {
            errs += "<li>Meta Keywords is required.</li>";
            Ret = false;
        }

        // ErrorMessage is written only on failure, so messages from an earlier postback stay
        // unless this pass fails.
        if (Ret == false)
        {
            ErrorMessage.Text = "<ul class=\"TableFormErrorMessage\">";
            ErrorMessage.Text += errs;
            ErrorMessage.Text += "</ul>";  
        }

        return Ret;
    }
}
