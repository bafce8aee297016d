/*
 * Drives the running site over HTTP through Site and checks the HTML that pages render: the home
 * page's modules, menus and breadcrumbs, access denial, redirects, menu filtering and column
 * layout. Several tests write rows straight into the database, request a page, and delete the rows
 * in a finally block so the seeded data is left as found. Tests cannot run in parallel (Site's
 * assembly attribute turns that off), which these shared rows need.
 */
using System;
using System.Net;
using Xunit;

namespace LANREZO.Tests
{
    public class PagesTests
    {
        [Fact]
        public void HomePageShowsItsRowModulesAndMenus()
        {
            var site = new Site();
            // The site root and Default.aspx must render the same page; the application class
            // serves an address ending in "/" as Default.aspx.
            foreach (string path in new[] { "", "Default.aspx" })
            {
                string html = site.Get(path);
                Assert.Equal(HttpStatusCode.OK, site.Last.StatusCode);
                Assert.Contains("LANREZO Home", html);
                Assert.Contains("<Meta Name=\"Description\" Content=\"The home page\"/>", html);
                Assert.Contains("<link href=\"Styles/Site.css\"", html);
                Assert.Contains("<div class=\"Middle-Full\">", html);
                Assert.Contains("<p>Welcome to the LANREZO site.</p>", html);
                Assert.Contains("<a class=\"activenavitab\" href=\"Default.aspx\"><span>Home</span></a>", html);
                Assert.Contains("<a href=\"Login.aspx\">Sign In</a>&nbsp;|&nbsp;<a href=\"NewUser.aspx\">Register</a>", html);
                // The page prints the client's address, and the tests connect from 127.0.0.1.
                Assert.Contains("IP:127.0.0.1", html);
                Assert.Contains("<div class=\"BreadCrumbs\"><a href=\"Default.aspx\">Home</a></div>", html);
                Assert.Contains("Copyright", html);
            }

            // after a postback the module's header is written once
            string posted = site.SignIn("nobody", "wrong");
            // The marker comment is written right after the module header. If the first and last
            // positions of this text are equal, it occurs once or not at all, and the Contains
            // check below rules out not at all.
            const string header = "Sign In</div> <!-- 11 -->";
            Assert.Equal(posted.IndexOf(header), posted.LastIndexOf(header));
            Assert.Contains(header, posted);
        }

        [Fact]
        public void ChildPageShowsBreadCrumbsAndSectionMenu()
        {
            string html = new Site().Get("About.aspx");
            Assert.Contains("<a href=\"Default.aspx\">Home</a>&nbsp;>&nbsp;<a href=\"About.aspx\">About Us</a>", html);
            Assert.Contains("<h1><a href=\"Default.aspx\" > Home</a></h1>", html);
            Assert.Contains("<li><a href=\"About.aspx\">About Us</a></li>", html);
            Assert.DoesNotContain("Moved.aspx", html); // not a menu item
            // A child page lays out a left column beside a middle one, whereas the home page shows
            // a single full-width middle.
            Assert.Contains("<div class=\"Left\">", html);
            Assert.Contains("<div class=\"Middle-Left\">", html);
        }

        [Fact]
        public void PagesTheVisitorMayNotViewAreForbidden()
        {
            var site = new Site();
            // A page the visitor's roles exclude and a page that does not exist both answer 403,
            // with the denial message written by the error handler.
            foreach (string page in new[] { "Members", "NoSuchPage" })
            {
                string html = site.Get(page + ".aspx");
                Assert.Equal(HttpStatusCode.Forbidden, site.Last.StatusCode);
                Assert.Contains("Page View access is denied", html);
            }
        }

        [Fact]
        public void RedirectTextSendsVisitorsOnExceptOnDefault()
        {
            var site = new Site();
            // Moved.aspx answers 302 to About.aspx. Redirects are not followed, so the 302 itself
            // is what Last holds.
            site.Get("Moved.aspx");
            Assert.Equal(HttpStatusCode.Found, site.Last.StatusCode);
            Assert.EndsWith("About.aspx", site.Location);

            // Module 4 of the home page gets redirect text, yet Default.aspx must still answer
            // 200. The finally block restores the seeded text, which is stored HTML-encoded.
            Site.Scalar("UPDATE ZALDANO_MOD_HTML SET HTML_TEXT = '[redirect]About.aspx[/redirect]' WHERE PAGE_MOD_ID = 4");
            try
            {
                site.Get("Default.aspx");
                Assert.Equal(HttpStatusCode.OK, site.Last.StatusCode);
            }
            finally
            {
                Site.Scalar("UPDATE ZALDANO_MOD_HTML SET HTML_TEXT = '&lt;p&gt;Welcome to the LANREZO site.&lt;/p&gt;' WHERE PAGE_MOD_ID = 4");
            }
        }

        [Fact]
        public void ClickRedirectsToItsLink()
        {
            var site = new Site();
            // A link on this site's own address is followed with a 302. A link to another host, as
            // in the second request, sends the visitor to /Default.aspx instead.
            site.Get("Click.aspx?Link=http://127.0.0.1:8080/About.aspx");
            Assert.Equal(HttpStatusCode.Found, site.Last.StatusCode);
            Assert.Equal("http://127.0.0.1:8080/About.aspx", site.Location);
            site.Get("Click.aspx?Link=http://example.org/");
            Assert.Equal("/Default.aspx", site.Location);
        }

        [Fact]
        public void MenusSkipUnpublishedDeletedAndNonMenuPages()
        {
            // The parameters in order are the name (used as the caption too), the parent page
            // name, IS_ROOT, IS_PUBLISHED, IS_DELETED, IS_MENU_ITEM and VIEW_ROLES.
            const string insert = "INSERT INTO ZALDANO_PAGE (SITE_ID, PAGE_NAME, PARENT_PAGE_NAME, PAGE_CAPTION, IS_ROOT, IS_PUBLISHED, IS_DELETED, IS_MENU_ITEM, VIEW_ROLES) VALUES (1, @p0, @p1, @p0, @p2, @p3, @p4, @p5, @p6)";
            try
            {
                // Each of these four root tabs differs from a visible one in a single way:
                // unpublished, deleted, not a menu item, or viewable only by Registered.
                Site.Scalar(insert, "TUnpublished", "", 1, 0, 0, 1, "Guests");
                Site.Scalar(insert, "TDeleted", "", 1, 1, 1, 1, "Guests");
                Site.Scalar(insert, "THidden", "", 1, 1, 0, 0, "Guests");
                Site.Scalar(insert, "TMembersOnly", "", 1, 1, 0, 1, "Registered");
                // A VIEW_ROLES list of several roles separated by ";" shows the tab to a guest
                // when Guests is one of them.
                Site.Scalar(insert, "TGuestsTab", "", 1, 1, 0, 1, "Admin;Guests");
                // These two children of Default, one unpublished and one published, appear in
                // About.aspx's section menu, which lists Default's children.
                Site.Scalar(insert, "TChildHidden", "Default", 0, 0, 0, 1, "Guests");
                Site.Scalar(insert, "TChildShown", "Default", 0, 1, 0, 1, "Guests");
                // The caption is given markup so the check below sees the menu HTML-encode it.
                Site.Scalar("UPDATE ZALDANO_PAGE SET PAGE_CAPTION = '<i>Shown</i>' WHERE PAGE_NAME = 'TChildShown'");
                string html = new Site().Get("About.aspx");
                Assert.Contains("<span>TGuestsTab</span>", html);
                Assert.Contains("<a href=\"TChildShown.aspx\">&lt;i&gt;Shown&lt;/i&gt;</a>", html);
                foreach (string name in new[] { "TUnpublished", "TDeleted", "THidden", "TMembersOnly", "TChildHidden" })
                    Assert.DoesNotContain(name + ".aspx", html);
            }
            finally
            {
                // Removes every page whose name starts with T, the prefix this test gives its
                // rows.
                Site.Scalar("DELETE FROM ZALDANO_PAGE WHERE PAGE_NAME LIKE 'T%'");
            }
        }

        [Fact]
        public void ColumnsAndSharedModulesFollowThePageRows()
        {
            // Adds a module with MOD_ID 4 to page @p0 in column DIV_ID @p1, titled @p2, viewable
            // by role @p3 and published when @p4 is 1.
            const string addModule = "INSERT INTO ZALDANO_PAGE_MOD (PAGE_ID, MOD_ID, DIV_ID, MOD_TITLE, MOD_VIEW_ROLE, IS_MOD_PUBLISHED) VALUES (@p0, 4, @p1, @p2, @p3, @p4)";
            try
            {
                // The pages get fixed ids 90 to 92 so modules can point at them and the cleanup
                // can find them. Only TColumns loads shared modules.
                Site.Scalar("INSERT INTO ZALDANO_PAGE (ID, SITE_ID, PAGE_NAME, PAGE_CAPTION, VIEW_ROLES, LOAD_SHARED_MODULES) VALUES (90, 1, 'TColumns', 'Columns', 'Guests', 1), (91, 1, 'TAlone', 'Alone', 'Guests', 0), (92, 1, 'TNone', 'None', 'Guests', 0)");
                Site.Scalar(addModule, 91, 4, "Draft Alone", "Guests", 0);
                Site.Scalar(addModule, 92, 4, "Members Only", "Registered", 1);
                // Published guest modules sit in div 3 and div 4. Registered-only and unpublished
                // ones are mixed in, and a guest must not see them.
                Site.Scalar(addModule, 90, 3, "Right Box", "Guests", 1);
                Site.Scalar(addModule, 90, 4, "Center Box", "Guests", 1);
                Site.Scalar(addModule, 90, 4, "Members Box", "Registered", 1);
                Site.Scalar(addModule, 90, 4, "Draft Box", "Guests", 0);
                Site.Scalar(addModule, 91, 4, "Alone Box", "Guests", 1);
                var site = new Site();
                string html = site.Get("TColumns.aspx");
                // With modules in div 3 and div 4 but none in div 2, the centre column gets the
                // Middle-Right class and the other gets Right. Each module header's class repeats
                // its column's name.
                Assert.Contains("<div class=\"Right\"><div class=ModHeaderRight>", html);
                Assert.Contains("<div class=\"Middle-Right\"><div class=ModHeaderMiddle-Right>", html);
                Assert.DoesNotContain("Members Box", html);
                Assert.DoesNotContain("Draft Box", html);
                // MenuTop is expected only on TColumns, the one page here that loads shared
                // modules.
                Assert.Contains("MenuTop", html);

                // A module in div 2 gives the page a left column as well, and the centre becomes
                // plain Middle.
                Site.Scalar(addModule, 90, 2, "Left Box", "Guests", 1);
                Assert.Contains("<div class=\"Middle\">", site.Get("TColumns.aspx"));

                html = site.Get("TAlone.aspx");
                Assert.Contains("Alone Box", html);
                // TAlone does not load shared modules, so MenuTop is missing there.
                Assert.DoesNotContain("MenuTop", html);
                // a column opened by an unpublished module stays open; nothing drawn, nothing closed
                Assert.Contains("<div class=\"Middle-Full\">", html);
                Assert.DoesNotContain("<!-- 3 -->", site.Get("TNone.aspx"));
            }
            finally
            {
                // Module rows are removed first, then the pages they point to.
                Site.Scalar("DELETE FROM ZALDANO_PAGE_MOD WHERE PAGE_ID IN (90, 91, 92)");
                Site.Scalar("DELETE FROM ZALDANO_PAGE WHERE ID IN (90, 91, 92)");
            }
        }
    }
}
