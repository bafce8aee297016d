/*
 * Shows a confirmation form for one page module and, when confirmed, sends its id and a mode flag
 * to ZALDANO_PAGE_MOD_DELETE, then returns to the module's page. On first load, InitPage reads the
 * Pg query value into the title, the page name and an id;flag string kept in a hidden field, so
 * the click handlers can use them on postback.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using LANREZO.Web.Lib;




public class Modules_Admin_DeletePageModule : System.Web.UI.UserControl
{
    protected Literal Caption;
    protected Literal ErrorMessage;
    protected Label LeftCaption;
    protected Label Page_Name;
    protected TextBox Mod_Title;
    protected Button Button1;
    protected Button Button2;
    protected HiddenField Page_Mod_Id;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // Runs only on first load; on postback the label text and the hidden field come back
            // through view state instead.
            InitPage(Request.QueryString["Pg"].ToString());
        }
    }

    /// <summary>
    /// The PageParams result is read by position as comma-separated key=value pairs: 0 module id, 1
    /// title, 2 page name, 3 flag. For example, "a=12,b=News,c=Home,d=1" gives Page_Mod_Id "12;1",
    /// page Home and the recycle bin captions. An empty result leaves the form blank.
    /// </summary>
    private void InitPage(string URI)
    {
        string pItems = Util.PageParams(URI);
        if (string.Compare(pItems, string.Empty) != 0)
        {
            string[] arrKeys1 = pItems.Split(',');
            Mod_Title.Text = arrKeys1[1].Split('=')[1].ToString();
            Page_Mod_Id.Value = arrKeys1[0].Split('=')[1].ToString();
            Page_Mod_Id.Value = Page_Mod_Id.Value + ";" + arrKeys1[3].Split('=')[1].ToString();
            Page_Name.Text = string.Format("{0}", arrKeys1[2].Split('=')[1].ToString());
            if (arrKeys1[3].Split('=')[1].ToString() == "0")
            {
                LeftCaption.Text = string.Format("Recover Page Module to Page:");
                Caption.Text = string.Format("Recover Page Module: {0}", Mod_Title.Text);
            }
            else if (arrKeys1[3].Split('=')[1].ToString() == "1")
            {
                LeftCaption.Text = string.Format("Move module to recycle bin from page:");
                Caption.Text = string.Format("Move Page Module to recycle bin: {0}", Mod_Title.Text);
            }
            else
            {
                LeftCaption.Text = string.Format("Delete module from page:");
                Caption.Text = string.Format("Delete Page Module: {0}", Mod_Title.Text);
            }
        }
    }

    protected void Button1_Click(object sender, EventArgs e)
    {
        SqlServer db = new SqlServer(Util.SqlConnectionString());
        try
        {
            // Splits the id;flag pair that InitPage built back into its two parts.
            string[] arrKeys1 = Page_Mod_Id.Value.Split(';');
            db.ZALDANO_PAGE_MOD_DELETE(arrKeys1[0].ToString(), arrKeys1[1].ToString());
            // This line is reached only if the procedure raised no SqlException; on one, the user
            // stays on this form with the server message listed in ErrorMessage.
            Response.Redirect(string.Format("{0}.aspx", Page_Name.Text));
        }
        catch (System.Data.SqlClient.SqlException ex)
        {
            ErrorMessage.Text = "<ul class=\"TableFormErrorMessage\">";
            ErrorMessage.Text += string.Format("<li>{0}</li>", ex.Message);
            ErrorMessage.Text += "</ul>";
        }
        finally
        {
            db = null;
        }
    }
    protected void Button2_Click(object sender, EventArgs e)
    {
        Response.Redirect(string.Format("{0}.aspx", Page_Name.Text));
    }
    
}
