/*
 * Drives the running site over HTTP, as the seeded Admin account and as a newly registered member.
 * It checks page, module, HTML text, role and file administration against the returned markup and
 * against rows read back with Site.Scalar. Tests act through Get, PostBack and Submit, then look
 * at the HTML, the Location answered, the status code of Last or the cookies. Rows and files a
 * test creates have names starting with T and are removed in finally blocks, so a failed assertion
 * still leaves the seed data for later tests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace LANREZO.Tests
{
    public class AdminTests
    {
        /// <summary>
        /// Gives a new Site signed in as the seeded Admin account; a test calls it again when it
        /// needs a second admin client.
        /// </summary>
        private static Site Admin()
        {
            var site = new Site();
            site.SignIn("Admin", "admin123");
            return site;
        }

        /// <summary>
        /// Removes pages matching the LIKE pattern, child rows first: the HTML text of their
        /// modules, then the module placements, then the pages, so no row is left pointing at a
        /// removed page. Callers pass exact names such as TNews, which LIKE matches only to itself.
        /// </summary>
        private static void DeletePages(string pattern)
        {
            Site.Scalar("DELETE FROM ZALDANO_MOD_HTML WHERE PAGE_MOD_ID IN (SELECT M.ID FROM ZALDANO_PAGE_MOD M JOIN ZALDANO_PAGE P ON P.ID = M.PAGE_ID WHERE P.PAGE_NAME LIKE @p0)", pattern);
            Site.Scalar("DELETE M FROM ZALDANO_PAGE_MOD M JOIN ZALDANO_PAGE P ON P.ID = M.PAGE_ID WHERE P.PAGE_NAME LIKE @p0", pattern);
            Site.Scalar("DELETE FROM ZALDANO_PAGE WHERE PAGE_NAME LIKE @p0", pattern);
        }

        [Fact]
        public void AdminAddsEditsAndDeletesAPage()
        {
            var admin = Admin();
            try
            {
                // All five fields are posted empty, and all five required-field messages must come
                // back in the same response.
                string html = admin.PostBack("addPage.aspx?Parent_Page=Default", Site.Fields("Page_Name", "", "Page_Caption", "", "Meta_Title", "", "Meta_Desc", "", "Meta_Keywords", ""), "Button1");
                foreach (string message in new[] { "Page Name is required.", "Page Caption is required.", "Meta Title is required.", "Meta Description is required.", "Meta Keywords is required." })
                    Assert.Contains(message, html);
                // About already exists, so the form answers 200 with the uniqueness message. The
                // caption-and-count check must read About Us|1: the seeded row was neither
                // duplicated nor recaptioned Other.
                html = admin.PostBack("addPage.aspx?Parent_Page=Default", Site.Fields("Page_Name", "About", "Page_Caption", "Other", "Meta_Title", "t", "Meta_Desc", "d", "Meta_Keywords", "k"), "Button1");
                Assert.Equal(HttpStatusCode.OK, admin.Last.StatusCode);
                Assert.Contains("Page with the given name already exists. Page name must be unique.", html);
                Assert.Equal("About Us|1", Site.Scalar("SELECT CONCAT(PAGE_CAPTION, '|', COUNT(*)) FROM ZALDANO_PAGE WHERE PAGE_NAME = 'About'"));

                admin.PostBack("addPage.aspx?Parent_Page=Default", Site.Fields("Page_Name", "TNews", "Page_Caption", "Latest News", "Meta_Title", "News Title", "Meta_Desc", "d", "Meta_Keywords", "k", "Is_Root", null), "Button1");
                Assert.Equal("/TNews.aspx", admin.Location);
                html = admin.Get("TNews.aspx");
                Assert.Contains("News Title", html);
                Assert.Contains("<a class=\"activenavitab\" href=\"TNews.aspx\"><span>Latest News</span></a>", html);
                Assert.Contains("<span>Latest News</span>", new Site().Get("Default.aspx"));

                // Query parameters on this site are separated by commas, not ampersands.
                html = admin.Get("addPage.aspx?Parent_Page=TNews,Page_Edit=True");
                Assert.Contains("Edit Page: Latest News", html);
                Assert.Contains("value=\"News Title\"", html);
                Assert.Contains("Page Order must be a numeric value.", admin.Submit(html, Site.Fields("Page_Sort", "abc"), "Button1"));
                // The form is fetched again so the post carries its current state. Clearing
                // Is_Menu_Item takes the page out of the navigation, as the next check on
                // Default.aspx shows.
                admin.Submit(admin.Get("addPage.aspx?Parent_Page=TNews,Page_Edit=True"), Site.Fields("Page_Caption", "Old News", "Is_Menu_Item", Site.Off), "Button1");
                Assert.Equal("/TNews.aspx", admin.Location);
                html = admin.Get("Default.aspx");
                Assert.DoesNotContain("TNews.aspx", html);

                // The menu flag is set back before the page is deleted through DeletePage.aspx,
                // which answers with Default.aspx as Location.
                admin.Submit(admin.Get("addPage.aspx?Parent_Page=TNews,Page_Edit=True"), Site.Fields("Is_Menu_Item", null), "Button1");
                admin.PostBack("DeletePage.aspx?Page_Name=TNews", Site.Fields(), "Button1");
                Assert.Equal("/Default.aspx", admin.Location);
                Assert.DoesNotContain("TNews.aspx", admin.Get("Default.aspx"));
            }
            finally
            {
                DeletePages("TNews");
            }
        }

        [Fact]
        public void PageRightsAreRefusedToOthers()
        {
            var member = new Site();
            try
            {
                // Registers the plain account tplain, which the checks below show holds none of
                // the page rights, then signs in with it.
                member.PostBack("NewUser.aspx", Site.Fields("User_Name", "tplain", "User_Display_Name", "Plain", "Password", "pw1", "PasswordConfirm", "pw1", "Email", "p@x"), "Button1");
                member.SignIn("tplain", "pw1");
                Assert.DoesNotContain("addPage.aspx", member.Get("Default.aspx"));
                // Maps each admin address to the status code the site must answer this member
                // with; the three form addresses each have their own code.
                var expected = new Dictionary<string, HttpStatusCode>
                {
                    { "addPage.aspx?Parent_Page=Default", (HttpStatusCode)414 },
                    { "addPage.aspx?Parent_Page=Default,Page_Edit=True", (HttpStatusCode)415 },
                    { "DeletePage.aspx?Page_Name=Default", (HttpStatusCode)416 },
                    { "Pages.aspx", HttpStatusCode.Forbidden },
                };
                foreach (var e in expected)
                {
                    member.Get(e.Key);
                    Assert.Equal(e.Value, member.Last.StatusCode);
                }

                // saving and deleting ask for the same rights as the forms do
                string form = member.Get("addPage.aspx");
                // Without Page_Id the post counts as a new page and is refused with the add code.
                var page = Site.Fields("Page_Name", "TSneaky", "Page_Caption", "Sneaky", "Page_Sort", "0", "Meta_Title", "t", "Meta_Desc", "d", "Meta_Keywords", "k");
                member.Submit(form, page, "Button1");
                Assert.Equal((HttpStatusCode)414, member.Last.StatusCode);
                // Adding the id of the About row turns the same post into an edit, which is
                // refused with the edit code.
                page["Page_Id"] = Site.Scalar("SELECT ID FROM ZALDANO_PAGE WHERE PAGE_NAME = 'About'").ToString();
                member.Submit(form, page, "Button1");
                Assert.Equal((HttpStatusCode)415, member.Last.StatusCode);
                // The delete form comes from an admin session but is posted by the member, so the
                // refusal happens on the post itself, not only on loading the page.
                member.Submit(Admin().Get("DeletePage.aspx?Page_Name=About"), Site.Fields(), "Button1");
                Assert.Equal((HttpStatusCode)416, member.Last.StatusCode);
                // About Us|0|0 means About kept its caption, stayed undeleted, and no TSneaky page
                // was made.
                Assert.Equal("About Us|0|0", Site.Scalar("SELECT CONCAT(PAGE_CAPTION, '|', IS_DELETED, '|', (SELECT COUNT(*) FROM ZALDANO_PAGE WHERE PAGE_NAME = 'TSneaky')) FROM ZALDANO_PAGE WHERE PAGE_NAME = 'About'"));
            }
            finally
            {
                Site.Scalar("DELETE FROM ZALDANO_USER WHERE USER_NAME = 'tplain'");
                // Puts row 2 back to the seeded About name, caption and undeleted state, in case a
                // refused post had changed it.
                Site.Scalar("UPDATE ZALDANO_PAGE SET PAGE_NAME = 'About', PAGE_CAPTION = 'About Us', IS_DELETED = 0 WHERE ID = 2");
                DeletePages("TSneaky");
            }
        }

        [Fact]
        public void PagesListFiltersAndSearches()
        {
            var admin = Admin();
            // @p0 fills both name and caption, and @p1 and @p2 set IS_PUBLISHED and IS_DELETED.
            // TDraft is therefore unpublished, and TGone is published but deleted.
            const string insert = "INSERT INTO ZALDANO_PAGE (SITE_ID, PAGE_NAME, PAGE_CAPTION, IS_PUBLISHED, IS_DELETED, VIEW_ROLES) VALUES (1, @p0, @p0, @p1, @p2, 'Admin')";
            try
            {
                Site.Scalar(insert, "TDraft", 0, 0);
                Site.Scalar(insert, "TGone", 1, 1);
                // Collects, in list order and joined by commas, the page names the list shows as
                // links to their own page; a page shown as plain text is not collected.
                Func<string, string> rows = h => string.Join(",", Regex.Matches(h, "<Td><a href=\"(\\w+)\\.aspx\" target").Cast<Match>().Select(m => m.Groups[1].Value));
                string html = admin.Get("Pages.aspx");
                Assert.Contains("TDraft", rows(html));
                Assert.Matches("<Td>TGone</Td>\\s*<Td>Yes</Td>\\s*<Td>Yes</Td>", html);
                // The filter list posts with no button. P leaves out the unpublished TDraft, U
                // lists only TDraft, and D lists only the deleted TGone.
                Assert.DoesNotContain("TDraft", rows(admin.Submit(html, Site.Fields("DropDownList1", "P"), null)));
                Assert.Equal("TDraft", rows(admin.Submit(html, Site.Fields("DropDownList1", "U"), null)));
                Assert.Equal("TGone", rows(admin.Submit(html, Site.Fields("DropDownList1", "D"), null)));
                // A search text holding an apostrophe must still answer, with exactly these four
                // page names in this order.
                Assert.Equal("DeleteUser,NewUser,UserRoles,Users", rows(admin.Submit(html, Site.Fields("txtSearch", "us'er"), "Button2")));
            }
            finally
            {
                DeletePages("TDraft");
                DeletePages("TGone");
            }
        }
    
        [Fact]
        public void AdminPlacesEditsAndRemovesModules()
        {
            var admin = Admin();
            try
            {
                // Page 95 is viewable by Guests and Registered, so an anonymous Site can see the
                // modules placed on it.
                Site.Scalar("INSERT INTO ZALDANO_PAGE (ID, SITE_ID, PAGE_NAME, PAGE_CAPTION, VIEW_ROLES) VALUES (95, 1, 'TMods', 'Mods', 'Guests;Registered')");
                string html = admin.Get("AddModule.aspx?Page_Name=TMods");
                Assert.Contains(">HTML Text</option>", html);
                Assert.DoesNotContain(">Add Page</option>", html);
                // Checking Show_Admin swaps the module list from content modules such as HTML Text
                // to admin modules such as Add Page.
                string adminList = admin.Submit(html, Site.Fields("Show_Admin", null), null);
                Assert.Contains(">Add Page</option>", adminList);
                Assert.DoesNotContain(">HTML Text</option>", adminList);

                Assert.Contains("Display order must be a numeric value.", admin.Submit(html, Site.Fields("Mod_Id", "4", "Mod_Title", "Story", "Mod_Sort", "x"), "Button1"));
                // Module 4 goes into Div_Id 4 with sort 3. The checks below find it under the
                // full-width header in both the admin and the anonymous views.
                admin.Submit(html, Site.Fields("Mod_Id", "4", "Mod_Title", "Story", "Div_Id", "4", "Mod_Sort", "3"), "Button1");
                Assert.Equal("/TMods.aspx", admin.Location);
                string id = Site.Scalar("SELECT ID FROM ZALDANO_PAGE_MOD WHERE PAGE_ID = 95").ToString();
                html = admin.Get("TMods.aspx");
                Assert.Contains("Story <a href=\"AddModule.aspx?Page_Name=TMods,PageModId=" + id + "\">", html);
                Assert.Contains("JMDHTMLEdit.aspx?PageModId=" + id + ",Page_Name=TMods", html);
                // The arrow markup is cut out first, so the title sits right after the header div
                // in the string being matched.
                Assert.Contains("<div class=ModHeaderMiddle-Full>Story", new Site().Get("TMods.aspx").Replace("<div class=\"ModHeaderArrow\"></div> <!-- 10 -->", ""));

                html = admin.Get("AddModule.aspx?Page_Name=TMods,PageModId=" + id);
                Assert.Contains("value=\"Story\"", html);
                // Moving the module to Div_Id 3 renders it in the Right column under the
                // right-hand header.
                admin.Submit(html, Site.Fields("Mod_Title", "Feature", "Div_Id", "3"), "Button1");
                Assert.Contains("<div class=\"Right\"><div class=ModHeaderRight>Feature", admin.Get("TMods.aspx"));

                // The Action suffix picks the operation. 1 hides the module from others and makes
                // the admin view offer the Action=0 link; 0 shows it again; 5 deletes the
                // placement row.
                string link = "DeletePageModule.aspx?PageModId=" + id + ",Mod_Title=Feature,Page_Name=TMods,Action=";
                admin.PostBack(link + "1", Site.Fields(), "Button1");
                Assert.Equal("/TMods.aspx", admin.Location);
                Assert.Contains(link + "0 ", admin.Get("TMods.aspx"));
                Assert.DoesNotContain("Feature", new Site().Get("TMods.aspx"));
                admin.PostBack(link + "0", Site.Fields(), "Button1");
                Assert.Contains("Feature", new Site().Get("TMods.aspx"));
                admin.PostBack(link + "5", Site.Fields(), "Button1");
                Assert.Equal(0L, Convert.ToInt64(Site.Scalar("SELECT COUNT(*) FROM ZALDANO_PAGE_MOD WHERE PAGE_ID = 95")));
            }
            finally
            {
                DeletePages("TMods");
            }
        }

        [Fact]
        public void AdminEditsHtmlTextInEitherEditor()
        {
            var admin = Admin();
            const string edit = "JMDHTMLEdit.aspx?PageModId=6,Page_Name=About";
            try
            {
                string html = admin.Get(edit);
                // Opening the editor page sets the HTMLEditor cookie to HTML, and the page then
                // takes its text from the FCKeditor1 field.
                Assert.Equal("HTML", admin.Cookies.GetCookies(new Uri(Site.Url))["HTMLEditor"].Value);
                Assert.Contains("LANREZO builds sites", html);
                admin.Submit(html, Site.Fields("FCKeditor1", "<p>Edited in the editor.</p>"), "Button1");
                Assert.Equal("/About.aspx", admin.Location);
                Assert.Contains("<p>Edited in the editor.</p>", new Site().Get("About.aspx"));

                // Choosing TEXT posts back with no button, stores TEXT in the cookie and renders
                // the plain Html_Text box, which later loads keep.
                html = admin.Submit(admin.Get(edit), Site.Fields("rbEditorSelection", "TEXT"), null);
                Assert.Equal("TEXT", admin.Cookies.GetCookies(new Uri(Site.Url))["HTMLEditor"].Value);
                Assert.Contains("Html_Text", html);
                html = admin.Get(edit);
                Assert.DoesNotContain("FCKeditor1", html);
                // Button2 and Button4 are only checked to return to About.aspx; Button1 is the one
                // checked to save what was typed.
                admin.Submit(html, Site.Fields("Html_Text", "<p>Not kept.</p>"), "Button2");
                Assert.Equal("/About.aspx", admin.Location);
                admin.Submit(html, Site.Fields("Html_Text", "<p>Not kept.</p>"), "Button4");
                Assert.Equal("/About.aspx", admin.Location);
                admin.Submit(html, Site.Fields("Html_Text", "<p>Typed as text.</p>"), "Button1");
                Assert.Contains("<p>Typed as text.</p>", new Site().Get("About.aspx"));
            }
            finally
            {
                Site.Scalar("UPDATE ZALDANO_MOD_HTML SET HTML_TEXT = '&lt;p&gt;LANREZO builds sites from pages and modules.&lt;/p&gt;' WHERE PAGE_MOD_ID = 6");
            }
        }

        [Fact]
        public void AdminManagesRoles()
        {
            var admin = Admin();
            try
            {
                string html = admin.Get("Roles.aspx");
                Assert.Matches("<Td>Guests</Td>\\s*<Td>\\s*Internal", html);
                Assert.Contains("Role Name is required.", admin.PostBack("AddRole.aspx", Site.Fields("Role_Name", ""), "Button1"));
                admin.PostBack("AddRole.aspx", Site.Fields("Role_Name", "TEditors"), "Button1");
                Assert.Equal("/Roles.aspx", admin.Location);
                string id = Site.Scalar("SELECT ID FROM ZALDANO_ROLE WHERE ROLE_NAME = 'TEditors'").ToString();
                Assert.Contains("AddRole.aspx?Role_Id=" + id, admin.Get("Roles.aspx"));
                Assert.Contains("value=\"TEditors\"", admin.Get("AddRole.aspx?Role_Id=" + id));
                admin.PostBack("AddRole.aspx?Role_Id=" + id, Site.Fields("Role_Name", "TWriters"), "Button1");
                Assert.Contains("<Td>TWriters</Td>", admin.Get("Roles.aspx"));
                admin.PostBack("DeleteRole.aspx?Role_Id=" + id, Site.Fields(), "Button1");
                Assert.Equal("/Roles.aspx", admin.Location);
                Assert.DoesNotContain("TWriters", admin.Get("Roles.aspx"));
            }
            finally
            {
                // Removes every role whose name starts with T, which covers both names the role
                // had during the test.
                Site.Scalar("DELETE FROM ZALDANO_ROLE WHERE ROLE_NAME LIKE 'T%'");
            }
        }

        [Fact]
        public void FileManagerUploadsAllowedFilesAndSearches()
        {
            var admin = Admin();
            // Four levels up from the test binaries lies the web project's image folder, which the
            // file manager writes uploads to.
            string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../web/UserFiles/Images/");
            try
            {
                string html = admin.Get("FileManager.aspx");
                // Posts a few bytes as the file tlogo.png in the FileUpload1 field; the page
                // reports the upload and lists a link to the file.
                html = admin.Submit(html, Site.Fields(), "Button1", "FileUpload1", "tlogo.png", new byte[] { 137, 80, 78, 71 });
                Assert.Contains("File tlogo.png is uploaded!", html);
                Assert.Contains("<a href=\"UserFiles/Images/tlogo.png\"", html);
                Assert.True(File.Exists(folder + "tlogo.png"));

                // A name ending in .exe is refused, and nothing is written to the folder.
                Assert.Contains("Cannot accept files of this type.", admin.Submit(html, Site.Fields(), "Button1", "FileUpload1", "tscript.exe", new byte[] { 77, 90 }));
                Assert.False(File.Exists(folder + "tscript.exe"));

                string listed = "<a href=\"UserFiles/Images/tlogo.png\"";
                // The search LOGO finds tlogo.png, so matching ignores case; a term that matches
                // nothing hides the link.
                Assert.Contains(listed, admin.Submit(html, Site.Fields("txtSearch", "LOGO"), "Button2"));
                Assert.DoesNotContain(listed, admin.Submit(html, Site.Fields("txtSearch", "nothing"), "Button2"));
            }
            finally
            {
                File.Delete(folder + "tlogo.png");
            }
        }
    }
}
