/*
 * Edits the stored HTML of one content block, using either the rich editor FCKeditor1 or the plain
 * box Html_Text, switched by rbEditorSelection and MultiView1. On first load, InitPage fills both
 * editors from the database and GetCookies restores the last chosen editor from the HTMLEditor
 * cookie. Each handler parses the Pg query value for a content key and a page name. Button1 saves
 * the encoded text of the active editor and returns to that page. Button2 and Button4 return to it
 * without saving.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using LANREZO.Web.Lib;

public partial class Modules_JMDHTML_JMDHTMLEditContents : System.Web.UI.UserControl
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if(!IsPostBack)
        {
            // InitPage runs before GetCookies, so both editors already hold the content whichever
            // view GetCookies shows.
            InitPage();
            GetCookies();
        }
    }

    private void InitPage()
    {
        FCKeditor1.ID = "FCKeditor1";
        FCKeditor1.UseBROnCarriageReturn = true;
        FCKeditor1.FormatSource = false;
        Html_Text.ID = "Html_Text";

        string modQueryString = Util.PageParams(Request.QueryString["Pg"].ToString());
        string s_Content_Id = string.Empty;

        // Parameters are comma-separated name=value pairs. For "a=7,b=About", the content key is
        // 7. An empty value leaves the key empty, and the lookup runs with it.
        if (string.Compare(modQueryString, string.Empty) != 0)
        {
            string[] Params = modQueryString.Split(',');
            s_Content_Id = (Params[0].Split('='))[1].ToString();
        }

        SqlServer Db = new SqlServer(Util.SqlConnectionString());

        DataTable dt = Db.ZALDANO_MOD_HTML_Select(s_Content_Id);

        if (dt.Rows.Count > 0)
        {
            // Stored text keeps apostrophes as &#39; (see the save in Button1_Click). These are
            // turned back before decoding. The += appends to any text the box already holds.
            Html_Text.Text += Server.HtmlDecode(dt.Rows[0]["HTML_TEXT"].ToString().Replace("&#39;", "'"));
            FCKeditor1.Value = Server.HtmlDecode(dt.Rows[0]["HTML_TEXT"].ToString().Replace("&#39;", "'"));
        }

        dt.Dispose();
        Db = null;
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        // Index 0 is the rich editor. Whichever editor is active is copied into the other, so
        // Html_Text always holds the text to save.
        if (rbEditorSelection.SelectedIndex == 0)
        {
            Html_Text.Text = FCKeditor1.Value;
        }
        else
        {
            FCKeditor1.Value = Html_Text.Text;
        }

        string modQueryString = Util.PageParams(Request.QueryString["Pg"].ToString());

        string s_Content_Id = string.Empty;
        string s_Page_Name = string.Empty;

        if (string.Compare(modQueryString, string.Empty) != 0)
        {
            string[] Params = modQueryString.Split(',');
            s_Content_Id = (Params[0].Split('='))[1].ToString();
            // The second pair's value is the page name, so the query value needs at least two
            // pairs here or the index throws.
            s_Page_Name = (Params[1].Split('='))[1].ToString();
        }

        SqlServer Db = new SqlServer(Util.SqlConnectionString());
        // Encoding plus the &#39; swap is the reverse of the decoding in InitPage and in the
        // display control. The second argument is always empty here.
        Db.ZALDANO_MOD_HTML_SAVE(s_Content_Id, string.Empty, Server.HtmlEncode(Html_Text.Text).Replace("'", "&#39;"));

        // With no parameters, the page name is empty and the target becomes ".aspx".
        Response.Redirect(string.Format("{0}.aspx", s_Page_Name));
    }
    /// <summary>
    /// Leaves without saving. The editors' contents are dropped.
    /// </summary>
    protected void Button4_Click(object sender, EventArgs e)
    {
        string modQueryString = Util.PageParams(Request.QueryString["Pg"].ToString());

        string s_Content_Id = string.Empty;
        string s_Page_Name = string.Empty;

        if (string.Compare(modQueryString, string.Empty) != 0)
        {
            string[] Params = modQueryString.Split(',');
            s_Content_Id = (Params[0].Split('='))[1].ToString();
            s_Page_Name = (Params[1].Split('='))[1].ToString();
        }

        Response.Redirect(string.Format("{0}.aspx", s_Page_Name));
    }
    protected void Button2_Click(object sender, EventArgs e)
    {
        string modQueryString = Util.PageParams(Request.QueryString["Pg"].ToString());

        string s_Content_Id = string.Empty;
        string s_Page_Name = string.Empty;

        if (string.Compare(modQueryString, string.Empty) != 0)
        {
            string[] Params = modQueryString.Split(',');
            s_Content_Id = (Params[0].Split('='))[1].ToString();
            s_Page_Name = (Params[1].Split('='))[1].ToString();
        }

        Response.Redirect(string.Format("{0}.aspx", s_Page_Name));
    }
    /// <summary>
    /// Copies the content from the editor being left into the one being shown, so unsaved edits
    /// carry over. The choice is then stored in the cookie.
    /// </summary>
    protected void RadioButtonList1_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (rbEditorSelection.SelectedIndex == 0)
        {
            MultiView1.SetActiveView(View1);
            FCKeditor1.Value = Html_Text.Text;
        }
        else
            if (rbEditorSelection.SelectedIndex == 1)
            {
                Html_Text.Text = FCKeditor1.Value;
                MultiView1.SetActiveView(View2);
            }
        SetCookies();
    }
    /// <summary>
    /// Writes HTMLEditor with an Expires of DateTime.MaxValue so the choice persists. "HTML" marks
    /// the rich editor and "TEXT" the plain box.
    /// </summary>
    void SetCookies()
    {
        HttpCookie c = Request.Cookies["HTMLEditor"];
        if (rbEditorSelection.SelectedIndex == 0)
        {
            if (c == null)
            {
                c = new HttpCookie("HTMLEditor", "HTML");
                c.Expires = DateTime.MaxValue;
                Response.AppendCookie(c);
            }
            else
            {
                c.Value = "HTML";
                c.Expires = DateTime.MaxValue;
                Response.AppendCookie(c);
            }
        }
        else
        {
            if (c == null)
            {
                c = new HttpCookie("HTMLEditor");
                c.Expires = DateTime.MaxValue;
                Response.AppendCookie(c);
            }
            else
            {
                c.Value = "TEXT";
                c.Expires = DateTime.MaxValue;
                Response.AppendCookie(c);
            }
        }
    }

    void GetCookies()
    {
        HttpCookie c = Request.Cookies["HTMLEditor"];
        // With no cookie yet, the current rbEditorSelection index is recorded, and the view is
        // left as the markup sets it.
        if (c == null)
            SetCookies();
        else
        {
            // Any value other than "HTML", including an empty one, selects the plain box.
            if (c.Value == "HTML")
            {
                rbEditorSelection.SelectedIndex = 0;
                MultiView1.SetActiveView(View1);
            }
            else
            {
                rbEditorSelection.SelectedIndex = 1;
                MultiView1.SetActiveView(View2);
            }
        }
    }
}
