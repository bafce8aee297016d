/*
 * Checks, through the running site as Admin, that forms can be designed and filled in. A form is a
 * ZALDANO_OBJ row, its columns are ZALDANO_COL rows, and its records sit in a table named
 * ZALDANO_DATA_ followed by the form's id. The second test places several built-in form modules on
 * a temporary page and renders it anonymously. Both tests undo their rows in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

namespace LANREZO.Tests
{
    public class FormsTests
    {
        /// <summary>
        /// Throws NullReferenceException when no form has that name, since ToString then runs on a
        /// null result.
        /// </summary>
        private static string FormId(string name)
        {
            return Site.Scalar("SELECT ID FROM ZALDANO_OBJ WHERE OBJ_NAME = @p0", name).ToString();
        }

        /// <summary>
        /// Drops each test form's data table, then its column rows, then its object row. A name
        /// with no object row is skipped, so this can run after a test that stopped before creating
        /// both forms.
        /// </summary>
        private static void DropForms()
        {
            foreach (string table in new[] { "TColors", "TOrders" })
            {
                object id = Site.Scalar("SELECT ID FROM ZALDANO_OBJ WHERE OBJ_NAME = @p0", table);
                if (id == null) continue;
                Site.Scalar("DROP TABLE IF EXISTS ZALDANO_DATA_" + id);
                Site.Scalar("DELETE FROM ZALDANO_COL WHERE OBJ_ID = @p0", id);
                Site.Scalar("DELETE FROM ZALDANO_OBJ WHERE ID = @p0", id);
            }
        }

        [Fact]
        public void AdminDesignsFormsAndEntersRecords()
        {
            var admin = new Site();
            admin.SignIn("Admin", "admin123");
            try
            {
                admin.PostBack("NewForm.aspx", Site.Fields("Obj_Name", "TColors", "Obj_Desc", "Colors we sell"), "Button1");
                Assert.Equal("/BrowseForms.aspx", admin.Location);
                admin.PostBack("NewForm.aspx", Site.Fields("Obj_Name", "TOrders", "Obj_Desc", "Customer's orders"), "Button1");
                string colors = FormId("TColors"), orders = FormId("TOrders");
                Assert.Contains("BrowseCols.aspx?Obj_Id=" + colors + ",Obj_Name=TColors", admin.Get("BrowseForms.aspx"));
                // The Action parameter names the edited form after a pipe; only the description
                // changes.
                admin.PostBack("NewForm.aspx?Obj_Id=" + orders + ",Action=Edit|TOrders", Site.Fields("Obj_Desc", "Orders of customers"), "Button1");
                Assert.Contains("Orders of customers", admin.Get("NewForm.aspx?Obj_Id=" + orders + ",Action=Edit|TOrders"));

                string newCol = "NewCol.aspx?Obj_Id=" + colors + ",Obj_Name=TColors,Col_Id=0";
                // Adds the column ColorName, captioned Color, with SLRequired set and SLMaxLength
                // 30; the redirect goes back to the column list of TColors.
                admin.PostBack(newCol, Site.Fields("ZALDANO_COL_NAME", "ColorName", "ZALDANO_COL_CAPTION", "Color", "SLRequired", null, "SLMaxLength", "30"), "Button1");
                Assert.Equal("/BrowseCols.aspx?Obj_Id=" + colors + ",Obj_Name=TColors", admin.Location);
                // Record fields are named by the column name, an underscore and the column id;
                // MAX(ID) is the column just added.
                admin.PostBack("NewRecord.aspx?Obj_Id=" + colors, Site.Fields("ColorName_" + Site.Scalar("SELECT MAX(ID) FROM ZALDANO_COL"), "Red"), "Button1");
                Assert.Equal("Red", Site.Scalar("SELECT ColorName FROM ZALDANO_DATA_" + colors));
                // An apostrophe and backslashes must be stored unchanged. This second record, ID
                // 2, is then removed so TColors holds only Red.
                admin.PostBack("NewRecord.aspx?Obj_Id=" + colors, Site.Fields("ColorName_" + Site.Scalar("SELECT MAX(ID) FROM ZALDANO_COL"), "it's C:\\temp\\"), "Button1");
                Assert.Equal("it's C:\\temp\\", Site.Scalar("SELECT ColorName FROM ZALDANO_DATA_" + colors + " WHERE ID = 2"));
                Site.Scalar("DELETE FROM ZALDANO_DATA_" + colors + " WHERE ID = 2");

                // each type shows its own options panel
                newCol = "NewCol.aspx?Obj_Id=" + orders + ",Obj_Name=TOrders,Col_Id=0";
                string html = admin.Get(newCol);
                Assert.Contains("SLMaxLength", html);
                // Changing the type to 8 posts back without a button and swaps the text options
                // for the list options panel.
                html = admin.Submit(html, Site.Fields("ZALDANO_COL_TYPE_ID", "8"), null);
                Assert.Contains("ListOptions", html);
                Assert.DoesNotContain("SLMaxLength", html);
                admin.Submit(html, Site.Fields("ZALDANO_COL_NAME", "Size", "ZALDANO_COL_CAPTION", "Shirt Size", "ListOptions", "S;M;L", "ListDefault", "M"), "Button1");
                html = admin.Submit(admin.Get(newCol), Site.Fields("ZALDANO_COL_TYPE_ID", "6"), null);
                admin.Submit(html, Site.Fields("ZALDANO_COL_NAME", "Gift", "ZALDANO_COL_CAPTION", "Gift wrap", "chkDefault", "True"), "Button1");
                // Type 11 lists the forms as lookup tables; picking TColors fills LookupField with
                // its columns, shown by caption.
                html = admin.Submit(admin.Get(newCol), Site.Fields("ZALDANO_COL_TYPE_ID", "11"), null);
                Assert.Contains(">TColors</option>", html);
                html = admin.Submit(html, Site.Fields("LookupTable", colors), null);
                Assert.Matches("<option (selected=\"selected\" )?value=\"ColorName\">Color</option>", html);
                admin.Submit(html, Site.Fields("ZALDANO_COL_NAME", "Color", "ZALDANO_COL_CAPTION", "Shade", "LookupField", "ColorName"), "Button1");

                // a name with a comma keeps its place in the parameters
                html = admin.Get("BrowseCols.aspx?Obj_Id=" + orders + ",Obj_Name=Orders, 2024");
                Assert.Contains("Form - Orders, 2024", html);
                Assert.Contains("Orders, 2024", admin.Get("NewCol.aspx?Obj_Id=" + orders + ",Obj_Name=Orders, 2024,Col_Id=0"));

                html = admin.Get("BrowseCols.aspx?Obj_Id=" + orders + ",Obj_Name=TOrders");
                // The column list shows the three new columns in the order they were added, so the
                // captured ids are taken as Size, Gift and Color.
                var ids = Regex.Matches(html, "Col_Id=(\\d+) \">(Size|Gift|Color)</a>");
                Assert.Equal(3, ids.Count);
                string size = ids[0].Groups[1].Value, gift = ids[1].Groups[1].Value, color = ids[2].Groups[1].Value;
                html = admin.Get("NewCol.aspx?Obj_Id=" + orders + ",Obj_Name=TOrders,Col_Id=" + size);
                Assert.Contains("value=\"S;M;L\"", html);
                Assert.Contains("value=\"M\"", html);
                html = admin.Get("NewCol.aspx?Obj_Id=" + orders + ",Obj_Name=TOrders,Col_Id=" + color);
                Assert.Contains("<option selected=\"selected\" value=\"ColorName\">Color</option>", html);

                html = admin.Get("NewRecord.aspx?Obj_Id=" + orders);
                Assert.Contains("TOrders", html);
                Assert.Contains("Orders of customers", html);
                Assert.Contains("<option value=\"L\">L</option>", html);
                Assert.Matches("<option value=\"\\d+\">Red</option>", html);
                // The Gift checkbox renders checked because its default was set to True above.
                Assert.Matches("type=\"checkbox\"[^>]*checked=\"checked\"", html);
                // Color is not posted and keeps its rendered choice, Red. The row therefore reads
                // L|False|1, where 1 is the ID of the Red record.
                admin.Submit(html, Site.Fields("Size_" + size, "L", "Gift_" + gift, Site.Off), "Button1");
                Assert.Equal("L|False|1", Site.Scalar("SELECT CONCAT(Size, '|', Gift, '|', Color) FROM ZALDANO_DATA_" + orders));
            }
            finally
            {
                DropForms();
            }
        }

        [Fact]
        public void OtherFormControlsRenderOnAPage()
        {
            try
            {
                // Page 96 is open to Guests. Five module ids are placed in Div_Id 4, each titled M
                // plus its id, for an anonymous Site to render.
                Site.Scalar("INSERT INTO ZALDANO_PAGE (ID, SITE_ID, PAGE_NAME, PAGE_CAPTION, VIEW_ROLES) VALUES (96, 1, 'TControls', 'Controls', 'Guests')");
                foreach (int mod in new[] { 50, 46, 47, 48, 45 })
                    Site.Scalar("INSERT INTO ZALDANO_PAGE_MOD (PAGE_ID, MOD_ID, DIV_ID, MOD_TITLE, MOD_VIEW_ROLE) VALUES (96, @p0, 4, @p1, 'Guests')", mod, "M" + mod);
                var site = new Site();
                string html = site.Get("TControls.aspx");
                Assert.Contains("value=\"This is a text box\"", html);
                Assert.Contains("id=\"TextBox1\"", html);
                Assert.Contains("Delete Form", html);
                Assert.Contains("Delete Record", html);
                Assert.Contains("Records", html);
                // Pressing Button1 posts back, and the text box returns with its changed value.
                Assert.Contains("value=\"Text is changed, Have Fun\"", site.Submit(html, Site.Fields(), "Button1"));
            }
            finally
            {
                Site.Scalar("DELETE FROM ZALDANO_PAGE_MOD WHERE PAGE_ID = 96");
                Site.Scalar("DELETE FROM ZALDANO_PAGE WHERE ID = 96");
            }
        }
    }
}
