/*
 * Builds a data-entry form at run time from the column rows stored for one object, then turns what
 * the user entered into a single SQL INSERT statement and runs it. The object id comes from the
 * first parameter of the "Pg" query string value. BuildForm fetches that object's columns and adds
 * a table to the DynamicObjects placeholder, with one row per column: a caption link and hidden
 * description, then an input control chosen by COL_TYPE. Each input's ID is built as "column
 * name_column ID", and the Get*Value readers rebuild the same ID to find it again. Page_Load
 * rebuilds the form on every request, postbacks included, so the controls already exist when the
 * Button1 click handler runs after Load and GetInsertSql looks them up.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using LANREZO.Web.Lib;

public class Modules_Forms_NewRecord : System.Web.UI.UserControl
{
    /// <summary>
    /// Receives the generated table, so every input the user fills in sits under this placeholder.
    /// </summary>
    protected PlaceHolder DynamicObjects;
    protected Button Button1;
    protected Button Button2;
    protected Literal Literal1;
    protected Label lblAJAX;
    protected Button Button3;
    protected Panel Panel1;
    /// <summary>
    /// Holds the object id for the current request; BuildForm overwrites it on each load, and
    /// GetInsertSql reads it later in the same request.
    /// </summary>
    protected HiddenField ZALDANO_OBJ_ID;

    /// <summary>
    /// Calls BuildForm unconditionally rather than only on the first visit, because dynamically
    /// created controls are gone after each request and must be recreated before the click handler
    /// can read them.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        BuildForm();
    }

    private void BuildForm()
    {
        // The page must be requested with a Pg parameter, since ToString on a missing query string
        // value throws before any parsing happens.
        string strPageParams = Util.PageParams(Request.QueryString["Pg"].ToString());
        // "0" remains the id when Pg carries no parameters; in that case no table is built at all.
        ZALDANO_OBJ_ID.Value = "0";
        // Check whether the address has parameters
        if (String.Compare(strPageParams, String.Empty) != 0)
        {
            string[] Params = strPageParams.Split(',');
            // Only the first comma-separated pair is used, and the id is the text after its first
            // '='. For example, "Obj=12,Mode=x" gives "12". A first pair without '=' throws
            // IndexOutOfRangeException.
            ZALDANO_OBJ_ID.Value = Params[0].Split('=')[1].ToString();

            SqlServer DB = new SqlServer(Util.SqlConnectionString());
            // One row per column of the object; the same query in GetInsertSql must return the
            // same rows in the same order so that names and values line up.
            DataTable dtCols = DB.ZALDANO_COL_SELECT_COLUMNS(ZALDANO_OBJ_ID.Value);

            HtmlTable tableForm = new HtmlTable();
            tableForm.Attributes.Add("class", "TableForm");
            // Makes sure the object heading and description rows are emitted once, above the first
            // field row, using values from the first column row. When there are no column rows, an
            // empty table is still added.
            bool FirstLoop = true;
            foreach (DataRow drCol in dtCols.Rows)
            {
                if (FirstLoop)
                {
                    HtmlTableRow rowCaption = new HtmlTableRow();
                    HtmlTableCell cellCaption = new HtmlTableCell("th");
                    cellCaption.InnerHtml = string.Format("<h2 class=\"TableFormH2\">{0}</h2>", drCol["OBJ_NAME"].ToString());
                    cellCaption.ColSpan = 2;
                    cellCaption.Attributes.Add("class", "TableFormTdLeft");
                    rowCaption.Cells.Add(cellCaption);
                    tableForm.Rows.Add(rowCaption);

                    HtmlTableRow rowDescription = new HtmlTableRow();
                    HtmlTableCell cellDescription = new HtmlTableCell("td");
                    cellDescription.InnerHtml = string.Format("{0}", drCol["OBJ_DESC"].ToString());
                    cellDescription.ColSpan = 2;
                    cellDescription.Attributes.Add("class", "TableFormTdLeft");
                    rowDescription.Cells.Add(cellDescription);
                    tableForm.Rows.Add(rowDescription);

                    FirstLoop = false;
                }
                HtmlTableRow rowBody = new HtmlTableRow();
                Literal cellLeft = new Literal();
                HtmlTableCell cellRight = new HtmlTableCell();

                // The left table data is column caption
                cellLeft.Text = string.Format("<h2><a href=\"javascript:expandcollapse('{0}')\">{1}</a></h2>", drCol["ZALDANO_COL_NAME"].ToString(), drCol["ZALDANO_COL_CAPTION"].ToString());
                cellLeft.Text += string.Format("<div  class=\"divhidden\" id=\"{0}\" name=\"{0}\">{1}</div>", drCol["ZALDANO_COL_NAME"].ToString(), drCol["ZALDANO_COL_DESC"].ToString());
                // Despite its name, the Literal goes into cellRight, and cellRight is the first
                // cell added to the row, so it renders on the left.
                cellRight.Controls.Add(cellLeft);
                // Added through Attributes, runat is only written out as an HTML attribute; the
                // cell is already a server control because it was created in code.
                cellRight.Attributes.Add("runat","Server");
                cellRight.Attributes.Add("class", "TableFormTdLeft");
                rowBody.Cells.Add(cellRight);

                // The right table data is column type
                HtmlTableCell cvt = new HtmlTableCell();
                if (drCol["COL_TYPE"].ToString() == "CheckBox")
                {
                    CheckBox cb = new CheckBox();
                    cb.Text = drCol["ZALDANO_COL_CAPTION"].ToString();
                    // The ID pattern for column name "Status" with ID 7 is "Status_7". The readers
                    // rebuild this string to find the control, so it must be unique within the
                    // form.
                    cb.ID = string.Format("{0}_{1}", drCol["ZALDANO_COL_NAME"].ToString(), drCol["ID"].ToString());
                    cb.Attributes.Add("name", cb.ID);
                    cb.Attributes.Add("class", "CheckBoxClass");
                    cb.Attributes.Add("runat", "Server");
                    // Only the exact string "True" from Util.CheckBoxDefault checks the box; any
                    // other result leaves it unchecked.
                    if (Util.CheckBoxDefault(drCol["COL_EXT_DATA"].ToString()) == "True")
                    {
                        cb.Checked = true;
                    }
                    else
                    {
                        cb.Checked = false;
                    }
                    
                    cvt.Controls.Add(cb);
                }
                if (drCol["COL_TYPE"].ToString() == "CheckBoxList")
                {
                    CheckBoxList cb = new CheckBoxList();
                    cb.ID = string.Format("{0}_{1}", drCol["ZALDANO_COL_NAME"].ToString(), drCol["ID"].ToString());
                    cb.Attributes.Add("name", cb.ID);
                    // Items are split on ';', trimmed, and empty pieces skipped, so "A; B;;C;"
                    // gives A, B, C. Each item's text and value are the same trimmed string.
                    string ListItems = Util.ListItems(drCol["COL_EXT_DATA"].ToString());
                    string[] items = ListItems.Split(';');
                    foreach (string item in items)
                    {
                        if (item.Trim() != string.Empty)
                        {
                            cb.Items.Add(item.Trim());
                        }
                    }

                    // Flow layout renders the options inline instead of inside a nested table.
                    cb.RepeatLayout = RepeatLayout.Flow;
                    cb.Attributes.Add("class", "CheckBoxClass");
                    cb.Attributes.Add("runat", "Server");

                    cvt.Controls.Add(cb);
                }
                if (drCol["COL_TYPE"].ToString() == "ComboBox")
                {
                    DropDownList cb = new DropDownList();
                    cb.ID = string.Format("{0}_{1}", drCol["ZALDANO_COL_NAME"].ToString(), drCol["ID"].ToString());
                    cb.Attributes.Add("name", cb.ID);
                    string ListItems = Util.ListItems(drCol["COL_EXT_DATA"].ToString());
                    string[] items = ListItems.Split(';');
                    foreach (string item in items)
                    {
                        if (item.Trim() != string.Empty)
                        {
                            cb.Items.Add(item.Trim());
                        }
                    }

                    cb.Attributes.Add("runat", "Server");
                    cb.Attributes.Add("class", "ComboBoxClass");

                    cvt.Controls.Add(cb);
                }
                if (drCol["COL_TYPE"].ToString() == "ListBox")
                {
                    ListBox cb = new ListBox();
                    cb.ID = string.Format("{0}_{1}", drCol["ZALDANO_COL_NAME"].ToString(), drCol["ID"].ToString());
                    cb.Attributes.Add("name", cb.ID);
                    string ListItems = Util.ListItems(drCol["COL_EXT_DATA"].ToString());
                    string[] items = ListItems.Split(';');
                    foreach (string item in items)
                    {
                        if (item.Trim() != string.Empty)
                        {
                            cb.Items.Add(item.Trim());
                        }
                    }

                    cb.Attributes.Add("runat", "Server");
                    cb.Attributes.Add("class", "ListBoxClass");

                    cvt.Controls.Add(cb);
                }
                if (drCol["COL_TYPE"].ToString() == "RadioButton")
                {
                    RadioButtonList cb = new RadioButtonList();
                    cb.ID = string.Format("{0}_{1}", drCol["ZALDANO_COL_NAME"].ToString(), drCol["ID"].ToString());
                    cb.Attributes.Add("name", cb.ID);
                    string ListItems = Util.ListItems(drCol["COL_EXT_DATA"].ToString());
                    string[] items = ListItems.Split(';');
                    foreach (string item in items)
                    {
                        if (item.Trim() != string.Empty)
                        {
                            cb.Items.Add(item.Trim());
                        }
                    }

                    cb.RepeatLayout = RepeatLayout.Flow;

                    cb.Attributes.Add("runat", "Server");
                    cb.Attributes.Add("class", "RadioButtonClass");

                    cvt.Controls.Add(cb);
                }
                // Lookup options come from another table. LookupSource is resolved to a table name
                // for the site in Pg, LookupField supplies the visible text, and the row's ID
                // becomes the item value.
                if (drCol["COL_TYPE"].ToString() == "Lookup")
                {
                    DropDownList cb = new DropDownList();
                    cb.ID = string.Format("{0}_{1}", drCol["ZALDANO_COL_NAME"].ToString(), drCol["ID"].ToString());
                    cb.Attributes.Add("name", cb.ID);

                    string LookupSource = Util.LookupSource(drCol["COL_EXT_DATA"].ToString());
                    string LookupField = Util.LookupField(drCol["COL_EXT_DATA"].ToString());

                    string RefTable = string.Empty;
                    DataTable dtRefTable = DB.ZALDANO_GET_TABLE_NAME(Util.SiteURL(Request.QueryString["Pg"].ToString()), LookupSource);
                    if (dtRefTable.Rows.Count > 0)
                    {
                        // If no table name is found, RefTable stays empty and is still passed to
                        // DynamicTableSelect.
                        RefTable = dtRefTable.Rows[0]["Table_Name"].ToString();
                    }
                    dtRefTable.Dispose();

                    // The column list "ID,<field>" fixes the positions used below: drItem[0] is
                    // the ID and drItem[1] is the display text. Rows with blank text are skipped.
                    DataTable dtRefTableItems = DB.DynamicTableSelect(RefTable, string.Format("ID,{0}",LookupField));

                    foreach (DataRow drItem in dtRefTableItems.Rows)
                    {
                        if (drItem[1].ToString().Trim() != string.Empty)
                        {
                            ListItem li = new ListItem();
                            li.Text = drItem[1].ToString();
                            li.Value = drItem[0].ToString();
                            cb.Items.Add(li);
                        }
                    }
                    dtRefTableItems.Dispose();

                    cb.Attributes.Add("runat", "Server");
                    cb.Attributes.Add("class", "ComboBoxClass");

                    cvt.Controls.Add(cb);
                }
                if (drCol["COL_TYPE"].ToString() == "DateTime")
                {
                    // DateTime, Money, Number and SingleLine all become plain TextBoxes that
                    // differ only by CSS class. Nothing here checks the format; the typed text is
                    // what gets inserted.
                    TextBox cb = new TextBox();
                    cb.ID = string.Format("{0}_{1}", drCol["ZALDANO_COL_NAME"].ToString(), drCol["ID"].ToString());
                    cb.Attributes.Add("name", cb.ID);
                    cb.Attributes.Add("runat", "Server");
                    cb.Attributes.Add("class", "DateTimeClass");

                    cvt.Controls.Add(cb);
                }
                if (drCol["COL_TYPE"].ToString() == "Money")
                {
                    TextBox cb = new TextBox();
                    cb.ID = string.Format("{0}_{1}", drCol["ZALDANO_COL_NAME"].ToString(), drCol["ID"].ToString());
                    cb.Attributes.Add("name",cb.ID);
                    cb.Attributes.Add("runat", "Server");
                    cb.Attributes.Add("class", "MoneyClass");
                    cvt.Controls.Add(cb);
                }
                if (drCol["COL_TYPE"].ToString() == "MultiLine")
                {
                    TextBox cb = new TextBox();
                    cb.ID = string.Format("{0}_{1}", drCol["ZALDANO_COL_NAME"].ToString(), drCol["ID"].ToString());
                    cb.Attributes.Add("name",cb.ID);
                    // A non-empty line count must parse as a 16-bit integer, or Convert throws.
                    // The height is fixed at 100 pixels regardless of the row count.
                    string Lines = Util.TextTotalLines(drCol["COL_EXT_DATA"].ToString());
                    if (Lines != string.Empty)
                    {
                        cb.Rows = Convert.ToInt16(Lines);
                    }

                    cb.Height = Unit.Pixel(100);
                    cb.Attributes.Add("runat","Server");
                    cb.Attributes.Add("class", "MultiLineClass");
                    cb.TextMode = TextBoxMode.MultiLine;

                    cvt.Controls.Add(cb);
                }
                if (drCol["COL_TYPE"].ToString() == "Number")
                {
                    TextBox cb = new TextBox();
                    cb.ID = string.Format("{0}_{1}", drCol["ZALDANO_COL_NAME"].ToString(), drCol["ID"].ToString());
                    cb.Attributes.Add("name", cb.ID);
                    cb.Attributes.Add("runat", "Server");
                    cb.Attributes.Add("class", "NumberClass");
                    cvt.Controls.Add(cb);
                }
                if (drCol["COL_TYPE"].ToString() == "SingleLine")
                {
                    TextBox cb = new TextBox();
                    cb.ID = string.Format("{0}_{1}", drCol["ZALDANO_COL_NAME"].ToString(), drCol["ID"].ToString());
                    cb.Attributes.Add("name",cb.ID);
                    cb.Attributes.Add("runat","Server");
                    cb.Attributes.Add("class", "SingleLineClass");
                    cvt.Controls.Add(cb);
                }
                // Clearing first means the value cell ends up with only the TableFormTdRight
                // class.
                cvt.Attributes.Clear();
                cvt.Attributes.Add("class", "TableFormTdRight");
                rowBody.Cells.Add(cvt);

                tableForm.Rows.Add(rowBody);
            }
            // The table is attached only after all rows are built, in a single Controls.Add.
            DynamicObjects.Controls.Add(tableForm);

            dtCols.Dispose();
            DB = null;
        }
    }

    protected void Button1_Click(object sender, EventArgs e)
    {
        // Shows the generated statement in Literal1. Save then calls GetInsertSql again, so the
        // metadata is queried twice per click.
        Literal1.Text = GetInsertSql();
        Save();
    }

    /// <summary>
    /// Opens a new SqlServer instance from the configured connection string and executes the
    /// statement built from the current posted values.
    /// </summary>
    private void Save()
    {
        string sql = string.Empty;
        sql = GetInsertSql();
        SqlServer DB = new SqlServer(Util.SqlConnectionString());
        DB.ExecuteSql(sql);
        DB = null;
    }

    /// <summary>
    /// Produces text of the form "Insert into T (a, b) values ('x', 'y')". The table name is looked
    /// up from the site in Pg and the object id. If no row is found, the name stays empty and the
    /// statement starts "Insert into  (".
    /// </summary>
    private string GetInsertSql()
    {
        StringBuilder sql = new StringBuilder();
        SqlServer DB = new SqlServer(Util.SqlConnectionString());
        DataTable dtTable;
        string TableName = string.Empty;
        // Flag is 0 before the first item and 1 after, so ", " goes only between items and never
        // in front of the first.
        int Flag = 0;
        dtTable = DB.ZALDANO_GET_TABLE_NAME(Util.SiteURL(Request.QueryString["Pg"].ToString()), ZALDANO_OBJ_ID.Value);
        if (dtTable.Rows.Count > 0)
        {
            TableName = dtTable.Rows[0]["Table_Name"].ToString();
        }

        // Formatting the left part of the Insert SQL statement
        sql.AppendFormat("Insert into {0} (", TableName);
        // Same query and order as BuildForm, so each name here matches a control created for that
        // column.
        DataTable dtCols = DB.ZALDANO_COL_SELECT_COLUMNS(ZALDANO_OBJ_ID.Value);
        foreach (DataRow drCol in dtCols.Rows)
        {
            if (Flag!=0)
            {
                sql.AppendFormat(", ");
            }
            sql.AppendFormat("{0}", drCol["ZALDANO_COL_NAME"].ToString());
            Flag = 1;
        }
        sql.AppendFormat(") values (");

        // Formatting the right part of the Insert SQL statement
        Flag = 0;
        // Second pass over the same rows, so the Nth value belongs to the Nth column name written
        // above.
        foreach (DataRow drCol in dtCols.Rows)
        {
            if (Flag != 0)
            {
                sql.AppendFormat(", ");
            }

            // Every value is written as a quoted string with single quotes doubled, so O'Brien
            // becomes 'O''Brien'. A message such as "Object Not Found!" from the readers is
            // inserted as the value.
            sql.AppendFormat("'{0}'", GetColValue(drCol["ZALDANO_COL_NAME"].ToString(), drCol["COL_TYPE"].ToString(), drCol["ID"].ToString()).Replace("'", "''"));
            Flag = 1;
        }
        sql.AppendFormat(")");

        dtCols.Dispose();
        dtTable.Dispose();

        DB = null;

        return sql.ToString();
    }

    /// <summary>
    /// Picks the reader whose cast matches the control type BuildForm created for this COL_TYPE.
    /// Lookup shares the ComboBox reader because both are DropDownLists. Any other type returns a
    /// message string instead of a value.
    /// </summary>
    private string GetColValue(string ColName, string ColType, string ColId)
    {
        if (ColType == "SingleLine" || ColType == "MultiLine" || ColType == "Number" || ColType == "Money")
        {
            return GetTextBoxValue(ColName, ColId);
        }
        else if (ColType == "CheckBox")
        {
            return GetCheckBoxValue(ColName, ColId);
        }
        else if (ColType == "CheckBoxList")
        {
            return GetCheckBoxListValue(ColName, ColId);
        }
        else if (ColType == "ComboBox" || ColType == "Lookup")
        {
            return GetComboBoxValue(ColName, ColId);
        }
        else if (ColType == "ListBox")
        {
            return GetListBoxValue(ColName, ColId);
        }
        else if (ColType == "RadioButton")
        {
            return GetRadioButtonListValue(ColName, ColId);
        }
        else if (ColType == "DateTime")
        {
            return GetDateTimeValue(ColName, ColId);
        }

        return "Column Type is not supported!";
    }

    private string GetTextBoxValue(string ColName, string ColId)
    {
        // The generated controls sit under a PlaceHolder and HtmlTable, neither of which starts a
        // new naming container, so FindControl on this user control reaches them by their plain
        // ID.
        System.Web.UI.Control cb = this.FindControl(string.Format("{0}_{1}", ColName, ColId));
        if (cb != null)
        {
            // The cast assumes the control found is a TextBox, which holds for the column types
            // GetColValue sends here.
            return ((TextBox)cb).Text;
        }
        return "Object Not Found!";
    }

    private string GetCheckBoxValue(string ColName, string ColId)
    {
        System.Web.UI.Control cb = this.FindControl(string.Format("{0}_{1}", ColName, ColId));
        if (cb != null)
        {
            // Stores the literal strings "True" or "False" rather than a bit value.
            if (((CheckBox)cb).Checked)
            {
                return "True";
            }
            return "False";
        }
        return "Object Not Found!";
    }

    private string GetCheckBoxListValue(string ColName, string ColId)
    {
        System.Web.UI.Control cb = this.FindControl(string.Format("{0}_{1}", ColName, ColId));
        if (cb != null)
        {
            string s = string.Empty;
            // Checked items are joined with ';' in list order. For example, A and C checked gives
            // "A;C", and nothing checked gives an empty string.
            foreach (ListItem li in ((CheckBoxList)cb).Items)
            {
                if (li.Selected)
                {
                    if (s != string.Empty)
                    {
                        s += ";";
                    }
                    s += li.Value;
                }
            }
            return s;
        }
        return "Object Not Found!";
    }

    private string GetComboBoxValue(string ColName, string ColId)
    {
        System.Web.UI.Control cb = this.FindControl(string.Format("{0}_{1}", ColName, ColId));
        if (cb != null)
        {
            string s = string.Empty;
            // A DropDownList holds one selection, so the result is a single value. For Lookup
            // columns, that value is the referenced row's ID rather than its text.
            foreach (ListItem li in ((DropDownList)cb).Items)
            {
                if (li.Selected)
                {
                    if (s != string.Empty)
                    {
                        s += ";";
                    }
                    s += li.Value;
                }
            }
            return s;
        }
        return "Object Not Found!";
    }

    private string GetListBoxValue(string ColName, string ColId)
    {
        System.Web.UI.Control cb = this.FindControl(string.Format("{0}_{1}", ColName, ColId));
        if (cb != null)
        {
            string s = string.Empty;
            // Uses the same ';' joining as the CheckBoxList reader. ListBox was created with its
            // default selection mode, so this normally yields at most one value.
            foreach (ListItem li in ((ListBox)cb).Items)
            {
                if (li.Selected)
                {
                    if (s != string.Empty)
                    {
                        s += ";";
                    }
                    s += li.Value;
                }
            }
            return s;
        }
        return "Object Not Found!";
    }

    private string GetRadioButtonListValue(string ColName, string ColId)
    {
        System.Web.UI.Control cb = this.FindControl(string.Format("{0}_{1}", ColName, ColId));
        if (cb != null)
        {
            string s = string.Empty;
            // A RadioButtonList allows one choice, so this returns that item's value, or an empty
            // string if none was picked.
            foreach (ListItem li in ((RadioButtonList)cb).Items)
            {
                if (li.Selected)
                {
                    if (s != string.Empty)
                    {
                        s += ";";
                    }
                    s += li.Value;
                }
            }
            return s;
        }
        return "Object Not Found!";
    }

    private string GetDateTimeValue(string ColName, string ColId)
    {
        // Returns the raw text typed into the box, with no date parsing before it is quoted into
        // the statement.
        System.Web.UI.Control cb = this.FindControl(string.Format("{0}_{1}", ColName, ColId));
        if (cb != null)
        {
            return ((TextBox)cb).Text;
        }
        return "Object Not Found!";
    }

    /// <summary>
    /// Empty body, so a command routed here has no effect.
    /// </summary>
    private void ButtonHandler(Object sender, CommandEventArgs e)
    {
        
    }

    /// <summary>
    /// Does nothing itself; the postback it causes still runs Page_Load, which rebuilds the form.
    /// </summary>
    protected void Button3_Click1(object sender, EventArgs e)
    {

    }
}
