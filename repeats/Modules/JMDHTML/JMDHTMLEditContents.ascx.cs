/*
 * Edits one module's HTML. The first request loads the stored text into the editor and a text box
 * and injects client script. Save encodes the editor value, stores it and returns to the parent
 * page, while Cancel and Close only return. The module id and parent page come from the Pg query
 * value via Util.PageParams as comma-separated name=value pairs, with the module id first and the
 * parent page second.
 */
using System;
using System.Data;

using LANREZO.Web.Lib;

public partial class Modules_JMDHTML_JMDHTMLEditContents : System.Web.UI.UserControl
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // User to click on Edit Content
        if (!IsPostBack)
        {
            InitPage();

            FCKeditor1.Debug = true;
            // Built with ClientID values so the script targets the rendered element ids; the
            // onclick handler posts back, copies the editor value into Html_Text and shows both
            // values in alerts.
            string html = @"
                            <script language=""javascript"" type=""text/javascript"">
                            function dummy()
                            {
                                __doPostBack('" + FCKeditor1.ClientID + @"');
                            }
                            function btnSubmitClient_onclick()
                            {
                                __doPostBack('" + FCKeditor1.ClientID + @"','');
                                document.getElementById('" + Html_Text.ClientID + @"').value = 
                                        document.getElementById('" + FCKeditor1.ClientID + @"').value;
                                alert(document.getElementById('" + FCKeditor1.ClientID + @"').value);
                                alert(document.getElementById('" + Html_Text.ClientID + @"').value);
                            }
                            </script>
                            ";
            Literal1.Text = html;
        }
        else
        {
            // On postback, Html_Text takes any value kept in ViewState under the editor's
            // ClientID; otherwise it keeps its posted value.
            if (ViewState[FCKeditor1.ClientID] != null)
            {
                Html_Text.Text = (string)ViewState[FCKeditor1.ClientID]; 
            }
        }
    }


    #region Custom functions

    private void InitPage()
    {
        // Runs before the script above reads ClientID, so the script uses the ids set here.
        FCKeditor1.ID = "FCKeditor1";
        Html_Text.ID = "Html_Text";

        string modQueryString = Util.PageParams(Request.QueryString["Pg"].ToString());

        string moduleId = string.Empty;

        // With "a=42,b=Home" the id is "42"; an empty parameter string leaves the id empty and the
        // select still runs with it.
        if (string.Compare(modQueryString, string.Empty) != 0)
        {
            moduleId = modQueryString.Split(',')[0].Split('=')[1].ToString();
        }

        SqlServer sqlServer = new SqlServer(Util.SqlConnectionString());

        DataTable dataTable = sqlServer.ZALDANO_MOD_HTML_Select(moduleId);

        if (dataTable.Rows.Count > 0)
        {            
            // Save stores apostrophes as &#39;, so they are restored before decoding; += appends
            // to any text already in the box.
            Html_Text.Text += Server.HtmlDecode(dataTable.Rows[0]["HTML_TEXT"].ToString().Replace("&#39;", "'"));
            FCKeditor1.Value = Server.HtmlDecode(dataTable.Rows[0]["HTML_TEXT"].ToString().Replace("&#39;",
                                                                                                   "'"));
        }
        dataTable.Dispose();

        sqlServer = null;
    }

    #endregion

    /// <summary>
    /// Save copies the editor value, HTML-encodes it, writes apostrophes as &amp;#39; so the load
    /// path can reverse it, then redirects to the parent page.
    /// </summary>
    protected void Button1_Click(object sender, EventArgs e)
    {
        // User to click on Save button

        Html_Text.Text = FCKeditor1.Value;

        string modQueryString = Util.PageParams(Request.QueryString["Pg"].ToString());

        string moduleId = string.Empty;
        string parentPage = string.Empty;

        if (string.Compare(modQueryString, string.Empty) != 0)
        {
            moduleId = modQueryString.Split(',')[0].Split('=')[1].ToString();
            // Parent page is the value of the second pair, so "a=42,b=Home" gives "Home".
            parentPage = modQueryString.Split(',')[1].Split('=')[1].ToString();
        }

        SqlServer sqlServer = new SqlServer(Util.SqlConnectionString());

        // Encoding turns "<b>" into "&lt;b&gt;", which the load path decodes back.
        sqlServer.ZALDANO_MOD_HTML_SAVE(moduleId, string.Empty, Server.HtmlEncode(Html_Text.Text).Replace("'", "&#39;"));

        // An empty parent page yields a redirect to ".aspx".
        Response.Redirect(string.Format("{0}.aspx", parentPage));
    }
    /// <summary>
    /// Cancel returns to the parent page without saving.
    /// </summary>
    protected void Button4_Click(object sender, EventArgs e)
    {
        // User to click on Cancel button

        string modQueryString = Util.PageParams(Request.QueryString["Pg"].ToString());

        string moduleId = string.Empty;
        string parentPage = string.Empty;

        if (string.Compare(modQueryString, string.Empty) != 0)
        {
            moduleId = modQueryString.Split(',')[0].Split('=')[1].ToString();
            parentPage = modQueryString.Split(',')[1].Split('=')[1].ToString();
        }

        Response.Redirect(string.Format("{0}.aspx", parentPage));
    }
    /// <summary>
    /// Close behaves like Cancel: nothing is saved.
    /// </summary>
    protected void Button2_Click(object sender, EventArgs e)
    {
        // User to click on Close button

        string modQueryString = Util.PageParams(Request.QueryString["Pg"].ToString());

        string moduleId = string.Empty;
        string parentPage = string.Empty;
        
        if (string.Compare(modQueryString, string.Empty) != 0)
        {
            moduleId = modQueryString.Split(',')[0].Split('=')[1].ToString();
            parentPage = modQueryString.Split(',')[1].Split('=')[1].ToString();
        }

        Response.Redirect(string.Format("{0}.aspx", parentPage));
    }
}
