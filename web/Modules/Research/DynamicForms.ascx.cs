/*
 * Adds a code-built text box to Panel1 on each load; a button click then rewrites the text of each
 * text box directly in that panel.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;


public class Modules_Research_DynamicForms : System.Web.UI.UserControl
{
    protected Panel Panel1;
    protected Button Button1;
    protected DropDownList DropDownList1;
    protected ListBox ListBox1;
    protected CheckBox CheckBox1;
    protected RadioButton RadioButton1;
    protected RadioButtonList RadioButtonList1;
    protected CheckBoxList CheckBoxList1;
    protected Calendar Calendar1;
    protected CheckBoxList CheckBoxList2;

    /// <summary>
    /// Runs on every request, postbacks included, before the click handler, so Button1_Click finds
    /// the text box.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        TextBox tb = new TextBox();
        tb.Width = 200;
        tb.Text = "This is a text box";
        tb.ID = "this is ID";
        Panel1.Controls.Add(tb);

    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        foreach (Control c in Panel1.Controls)
        {
            // Matches only classes named exactly TextBox.
            if (c.GetType().Name == "TextBox")
                (c as TextBox).Text = "Text is changed, Have Fun";
        }


    }
}
