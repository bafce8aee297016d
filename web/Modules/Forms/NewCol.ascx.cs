/*
 * Edits one column of a form object: its name, caption, description, type and type-specific
 * options, kept as one extended-data string. On first load InitPage reads Obj_Id, the object name
 * and Col_Id from the Pg parameters and loads the column when Col_Id is not "0". It then fills the
 * type list, shows the matching panel and fills that panel from the stored string. Save rebuilds
 * the string with OptionsToDb, and both buttons return to BrowseCols.aspx for the same object.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using LANREZO.Web.Lib;

public partial class Modules_Forms_NewCol : System.Web.UI.UserControl
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs only on first load, so postbacks keep the user's edits instead of reloading them
        // from the database.
        if (!IsPostBack)
        {
            InitPage();
        }

    }

    private void InitPage()
    {
        ZALDANO_OBJ_ID.Value = "0";
        ZALDANO_COL_ID.Value = "0";

        string strParams = Util.PageParams(Request.QueryString["Pg"].ToString());

        // There is no empty check here: the join below needs at least two parameters, because its
        // count is aParams.Length - 2.
        string[] aParams = strParams.Split(new char[] { ',' });
        string strZALDANO_COL_TYPE_ID = string.Empty;
        string strCOL_EXT_DATA = string.Empty;

        ZALDANO_OBJ_ID.Value = aParams[0].Split(new char[] { '=' })[1].ToString();

        // the name runs up to the last parameter, commas and all
        string strObjName = string.Join(",", aParams, 1, aParams.Length - 2);
        // For "Obj_Id=5,Obj_Name=A,B,Col_Id=7" there are four parameters. The join takes two from
        // index 1, giving "Obj_Name=A,B", and the label shows "A,B", HTML-encoded.
        lblZALDANO_OBJ_NAME.Text = HttpUtility.HtmlEncode(strObjName.Substring(strObjName.IndexOf('=') + 1));

        ZALDANO_COL_ID.Value = aParams[aParams.Length - 1].Split(new char[] { '=' })[1].ToString();

        SqlServer objSQL = new SqlServer(Util.SqlConnectionString());
        // A new column skips the load, which leaves the type id and extended data empty.
        if (ZALDANO_COL_ID.Value != "0")
        {
            DataTable objTableCol = objSQL.ZALDANO_COL_SELECT_COL(ZALDANO_COL_ID.Value);
            if (objTableCol.Rows.Count > 0)
            {
                ZALDANO_COL_NAME.Text = objTableCol.Rows[0]["ZALDANO_COL_NAME"].ToString();
                ZALDANO_COL_CAPTION.Text = objTableCol.Rows[0]["ZALDANO_COL_CAPTION"].ToString();
                ZALDANO_COL_DESC.Text = objTableCol.Rows[0]["ZALDANO_COL_DESC"].ToString();
                strZALDANO_COL_TYPE_ID = objTableCol.Rows[0]["ZALDANO_COL_TYPE_ID"].ToString();
                strCOL_EXT_DATA = objTableCol.Rows[0]["COL_EXT_DATA"].ToString();
            }
            objTableCol.Dispose();
        }
        DataTable objTableType = objSQL.ZALDANO_COL_TYPE_SELECT(Util.SiteURL(Request.QueryString["Pg"].ToString()));
        ZALDANO_COL_TYPE_ID.Items.Clear();
        if (objTableType.Rows.Count > 0)
        {
            foreach (DataRow objRow in objTableType.Rows)
            {
                ListItem objItem = new ListItem(objRow["COL_TYPE"].ToString(), objRow["ID"].ToString());
                // Preselects the stored type by comparing ids as strings. For a new column the id
                // is empty, so no item is marked.
                if (objRow["ID"].ToString() == strZALDANO_COL_TYPE_ID)
                {
                    objItem.Selected = true;
                }
                ZALDANO_COL_TYPE_ID.Items.Add(objItem);
            }
        }

        // "Blank" matches no branch in ShowPanel, so with nothing selected every option panel
        // stays hidden.
        if (ZALDANO_COL_TYPE_ID.SelectedItem != null)
        {
            ShowPanel(ZALDANO_COL_TYPE_ID.SelectedItem.Text);
        }
        else
        {
            ShowPanel("Blank");
        }
        // Must follow ShowPanel: for Lookup, InitLookup has to fill LookupTable before DbToOptions
        // selects a value in it.
        DbToOptions(strCOL_EXT_DATA);

        objTableType.Dispose();
        objSQL = null;
    }

    private void Save()
    {
        SqlServer objSQL = new SqlServer(Util.SqlConnectionString());
        // Single quotes in the text fields are doubled, as in a SQL string literal.
        // ZALDANO_COL_TYPE_ID.Text is the list's selected value, which is the type id, not the
        // type name.
        objSQL.ZALDANO_COL_SAVE(ZALDANO_COL_ID.Value, ZALDANO_OBJ_ID.Value, ZALDANO_COL_NAME.Text.Replace("'", "''"), ZALDANO_COL_CAPTION.Text.Replace("'", "''"), ZALDANO_COL_DESC.Text.Replace("'", "''"), ZALDANO_COL_TYPE_ID.Text, OptionsToDb());
    }

    protected void Button1_Click(object sender, EventArgs e)
    {
        Save();
        // Decodes the label that InitPage HTML-encoded, so the raw name goes back into the link;
        // e.g. "A&amp;B" becomes "A&B".
        Response.Redirect(string.Format("BrowseCols.aspx?Obj_Id={0},Obj_Name={1}", ZALDANO_OBJ_ID.Value, HttpUtility.HtmlDecode(lblZALDANO_OBJ_NAME.Text)));
    }
    protected void Button2_Click(object sender, EventArgs e)
    {
        Response.Redirect(string.Format("BrowseCols.aspx?Obj_Id={0},Obj_Name={1}", ZALDANO_OBJ_ID.Value, HttpUtility.HtmlDecode(lblZALDANO_OBJ_NAME.Text)));
    }

    /// <summary>
    /// Hides all five panels, then shows at most one. The four list-like types share PnlList, and
    /// an unknown name such as "Blank" leaves every panel hidden.
    /// </summary>
    private void ShowPanel(string ColType)
    {
        PnlSingleLine.Visible = false;
        PnlMultiLine.Visible = false;
        PnlCheckBox.Visible = false;
        PnlList.Visible = false;
        PnlLookup.Visible = false;

        if (ColType == "SingleLine")
        {
            PnlSingleLine.Visible = true;
        }
        else if (ColType == "MultiLine")
        {
            PnlMultiLine.Visible = true;
        }
        else if (ColType == "CheckBox")
        {
            PnlCheckBox.Visible = true;
        }
        else if (ColType == "CheckBoxList" || ColType == "ListBox" || ColType == "ComboBox" || ColType == "RadioButton")
        {
            PnlList.Visible = true;
        }
        else if (ColType == "Lookup")
        {
            PnlLookup.Visible = true;
            // This reload happens on every switch to Lookup, so LookupTable resets to its first
            // item.
            InitLookup();
        }
    }

    /// <summary>
    /// Fills LookupTable with the site's form objects, using names as text and ids as values, then
    /// selects the first and loads its columns into LookupField. If there are no objects,
    /// LookupField is left unchanged.
    /// </summary>
    public void InitLookup()
    {
        SqlServer objSQL = new SqlServer(Util.SqlConnectionString());

        DataTable objTableCols = objSQL.ZALDANO_OBJ_SELECT_TABLES(Util.SiteURL(Request.QueryString["Pg"].ToString()));

        LookupTable.Items.Clear();
        foreach (DataRow objRow in objTableCols.Rows)
        {
            ListItem objItem = new ListItem();
            objItem.Text = objRow["OBJ_NAME"].ToString();
            objItem.Value = objRow["ID"].ToString();
            LookupTable.Items.Add(objItem);
        }
        if (LookupTable.Items.Count > 0)
        {
            LookupTable.SelectedIndex = 0;
            InitLookupFields(LookupTable.SelectedValue);
        }
        objTableCols.Dispose();
        objSQL = null;
    }

    /// <summary>
    /// Uses the caption as text and the column name as value, so the stored lookup field is a
    /// column name.
    /// </summary>
    public void InitLookupFields(string Obj_Id)
    {
        SqlServer objSQL = new SqlServer(Util.SqlConnectionString());

        DataTable objTableCols = objSQL.ZALDANO_COL_SELECT_COLUMNS(Obj_Id);

        LookupField.Items.Clear();
        foreach (DataRow objRow in objTableCols.Rows)
        {
            ListItem objItem = new ListItem();
            objItem.Text = objRow["ZALDANO_COL_CAPTION"].ToString();
            objItem.Value = objRow["ZALDANO_COL_NAME"].ToString();
            LookupField.Items.Add(objItem);
        }
        objTableCols.Dispose();
        objSQL = null;

    }
    /// <summary>
    /// Builds the extended-data string from the controls of the type's panel, using the same type
    /// names and grouping as ShowPanel. Any other type gets a fixed placeholder text. A type must
    /// be selected, because SelectedItem is read without a null check.
    /// </summary>
    private string OptionsToDb()
    {
        if (ZALDANO_COL_TYPE_ID.SelectedItem.Text == "SingleLine")
        {
            return Util.SingleLineOptionsToDb(SLRequired.Checked, SLMaxLength.Text);
        }
        else if (ZALDANO_COL_TYPE_ID.SelectedItem.Text == "MultiLine")
        {
            return Util.MultiLineOptionsToDb(MLRequired.Checked, MLTotalLines.Text);
        }
        else if (ZALDANO_COL_TYPE_ID.SelectedItem.Text == "CheckBox")
        {
            return Util.CheckBoxOptionsToDb(chkDefault.SelectedValue);
        }
        else if (ZALDANO_COL_TYPE_ID.SelectedItem.Text == "CheckBoxList" || ZALDANO_COL_TYPE_ID.SelectedItem.Text == "ListBox" || ZALDANO_COL_TYPE_ID.SelectedItem.Text == "ComboBox" || ZALDANO_COL_TYPE_ID.SelectedItem.Text == "RadioButton")
        {
            return Util.ListOptionsToDb(ListRequired.Checked, ListOptions.Text, ListDefault.Text);
        }
        else if (ZALDANO_COL_TYPE_ID.SelectedItem.Text == "Lookup")
        {
            return Util.LookupOptionsToDb(LookupRequired.Checked, LookupTable.SelectedValue, LookupField.SelectedValue);
        }


        return "Extended Options not defined yet.";
    }

    /// <summary>
    /// Reverses OptionsToDb by spreading the stored string over the selected type's panel controls.
    /// Does nothing when no type is selected.
    /// </summary>
    private void DbToOptions(string Options)
    {
        if (ZALDANO_COL_TYPE_ID.SelectedItem != null)
        {
            if (ZALDANO_COL_TYPE_ID.SelectedItem.Text == "SingleLine")
            {
                SLRequired.Checked = Util.IsRequired(Options);

                SLMaxLength.Text = Util.TextMaxLength(Options);
            }
            else if (ZALDANO_COL_TYPE_ID.SelectedItem.Text == "MultiLine")
            {
                MLRequired.Checked = Util.IsRequired(Options);

                MLTotalLines.Text = Util.TextTotalLines(Options);
            }
            else if (ZALDANO_COL_TYPE_ID.SelectedItem.Text == "CheckBox")
            {
                chkDefault.SelectedValue = Util.CheckBoxDefault(Options);
            }
            else if (ZALDANO_COL_TYPE_ID.SelectedItem.Text == "CheckBoxList" || ZALDANO_COL_TYPE_ID.SelectedItem.Text == "ListBox" || ZALDANO_COL_TYPE_ID.SelectedItem.Text == "ComboBox" || ZALDANO_COL_TYPE_ID.SelectedItem.Text == "RadioButton")
            {
                ListRequired.Checked = Util.IsRequired(Options);

                ListOptions.Text = Util.ListItems(Options);

                ListDefault.Text = Util.ListDefault(Options);
            }
            else if (ZALDANO_COL_TYPE_ID.SelectedItem.Text == "Lookup")
            {
                LookupRequired.Checked = Util.IsRequired(Options);

                // The table is selected first and its columns reloaded, because LookupField's
                // items depend on the table; only then can the stored field be selected.
                LookupTable.SelectedValue = Util.LookupSource(Options);
                InitLookupFields(LookupTable.SelectedValue);

                LookupField.SelectedValue = Util.LookupField(Options);

            }
        }

    }

    protected void ZALDANO_COL_TYPE_ID_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Only the visible panel changes; stored options are not reloaded for the new type.
        ShowPanel(ZALDANO_COL_TYPE_ID.SelectedItem.Text);
    }

    protected void LookupTable_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Keeps LookupField's items in step with the chosen table.
        InitLookupFields(LookupTable.SelectedItem.Value);
    }
}
