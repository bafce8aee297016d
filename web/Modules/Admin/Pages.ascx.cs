/*
 * Lists the site's pages in an HTML table with edit and delete links, filtered by a status
 * drop-down and a search box. BrowsePages passes the filter string built by GetFilter to
 * ZALDANO_PAGE_SELECT and writes the whole table into Literal1. The first load shows every page.
 * Changing the drop-down clears the search text before filtering, while the search button keeps
 * both.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using LANREZO.Web.Lib;
using System.Text;

public partial class Modules_Admin_Pages : System.Web.UI.UserControl
{
    protected void Page_Load(object sender, EventArgs e)
    {

        if (!IsPostBack)
        {
           BrowsePages("");
        }
    }

    /// <summary>
    /// Builds a header row, then one row per returned page with alternating AltRow classes. The
    /// Published and Deleted cells show the column values as returned.
    /// </summary>
    public void BrowsePages(string Filter)
    {
        SqlServer data = new SqlServer(Util.SqlConnectionString());

        DataTable dt;

        StringBuilder H = new StringBuilder();

        string Class = "";

        dt = data.ZALDANO_PAGE_SELECT(Util.SiteURL(Request.QueryString["Pg"].ToString()), " ", Filter);

        H.AppendFormat("<Table class=\"Browse\">").AppendLine();
        H.AppendFormat("<Tr>").AppendLine();
        H.AppendFormat("<Th>{0}", "Page Name").AppendLine();
        H.AppendFormat("</Th>").AppendLine();
        H.AppendFormat("<Th>{0}", "Caption").AppendLine();
        H.AppendFormat("</Th>").AppendLine();
        H.AppendFormat("<Th>{0}", "Published").AppendLine();
        H.AppendFormat("</Th>").AppendLine();
        H.AppendFormat("<Th>{0}", "Deleted").AppendLine();
        H.AppendFormat("</Th>").AppendLine();
        H.AppendFormat("<Th>{0}", "Actions").AppendLine();
        H.AppendFormat("</Th>").AppendLine();
        H.AppendFormat("</Tr>").AppendLine();

        foreach (DataRow dr in dt.Rows)
        {

            if (Class == "") { Class = "AltRow"; } else { Class = ""; }


            //row
            H.AppendFormat("<Tr class=\"{0}\">", Class).AppendLine();
            H.AppendFormat("<Td><a href=\"{0}.aspx\" target=\"_BLANK\">{0}</a></Td> ", dr["PAGE_NAME"].ToString()).AppendLine();
            H.AppendFormat("<Td>{0}</Td> ", HttpUtility.HtmlEncode(dr["PAGE_CAPTION"].ToString())).AppendLine();
            H.AppendFormat("<Td>{0}</Td> ", dr["PUBLISHED"].ToString()).AppendLine();
            H.AppendFormat("<Td>{0}</Td> ", dr["DELETED"].ToString()).AppendLine();

            // Both action links open in a new window. The edit link carries the page name in
            // Parent_Page along with Page_Edit=True, and the delete link passes Page_Name to
            // DeletePage.aspx.
            H.AppendFormat("<Td>{0}{1}</Td> ",
              string.Format(@"<a href=""addPage.aspx?Parent_Page={0},Page_Edit=True"" Target=""_Blank"" ><img src=""Images/LANREZO/pencil-wi0062-16.png"" alt=""Edit Page"" /></a>", dr["PAGE_NAME"].ToString()),
              string.Format(@"<a href=""DeletePage.aspx?Page_Name={0}"" Target=""_Blank""><img src=""Images/LANREZO/del-16.png"" alt=""Delete/UnDelete Page"" /></a>", dr["PAGE_NAME"].ToString())
              );


            H.AppendFormat("</Tr>").AppendLine();
        }

        H.AppendFormat("</Table>").AppendLine();

        Literal1.Text = H.ToString();


        dt.Dispose();

        data = null;

    }

    /// <summary>
    /// Changing the status resets the search, so only the status clause applies.
    /// </summary>
    protected void DropDownList1_SelectedIndexChanged(object sender, EventArgs e)
    {
        txtSearch.Text = "";
        BrowsePages(GetFilter());
    }


    /// <summary>
    /// Each clause begins with " and " so it can follow an existing condition. "P" gives published
    /// pages, "U" unpublished, "D" deleted, and any other value adds no status clause. For example,
    /// "P" with search text "news" gives " and IS_PUBLISHED = 1 " followed by the
    /// PAGE_NAME/PAGE_CAPTION LIKE clause on "news". Single quotes typed in the search box are
    /// removed before the text is placed inside the LIKE patterns.
    /// </summary>
    private string GetFilter()
    {
        string Filter = "";
        if (DropDownList1.SelectedValue == "P")
        {
            Filter = " and IS_PUBLISHED = 1 ";
        }
        else if (DropDownList1.SelectedValue == "U")
        {
            Filter = " and IS_PUBLISHED = 0 ";
        }
        else if (DropDownList1.SelectedValue == "D")
        {
            Filter = " and IS_DELETED =  1 ";
        }

        if (txtSearch.Text != "")
        {
            Filter += string.Format(" and  ( PAGE_NAME LIKE ''%{0}%'' OR PAGE_CAPTION LIKE ''%{0}%'' ) ", txtSearch.Text.Replace("'", ""));
        }

        return Filter;
    }

    protected void Button2_Click(object sender, EventArgs e)
    {
        BrowsePages(GetFilter());
    }
}
