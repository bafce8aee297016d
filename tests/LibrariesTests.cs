/*
 * Calls two library classes directly, without HTTP. The user facade must return only the users of
 * the site id it is given, and the CJWS client must return fixed lists of products, categories and
 * paged links.
 */
using System.Linq;
using LANREZO.BusinessLayer.Facade;
using LANREZO.CJ.Lib;
using Xunit;

namespace LANREZO.Tests
{
    public class LibrariesTests
    {
        [Fact]
        public void FacadeListsTheUsersOfOneSite()
        {
            try
            {
                // A user is added to site 2 first, so GetUsers(1) is shown to filter by site. The
                // finally block removes it, so later tests see only the seeded rows.
                Site.Scalar("INSERT INTO ZALDANO_USER (SITE_ID, USER_NAME, USER_DISPLAY_NAME, PASSWORD_HASH, SALT, EMAIL) VALUES (2, 'tother', 'Other', 'h', 's', 'o@x')");
                var users = new ZaldanoUserFacade().GetUsers(1);
                // Assert.Single fails unless site 1 holds exactly one user, and that user must be
                // the seeded Admin.
                var admin = Assert.Single(users);
                Assert.Equal("Admin", admin.UserName);
                Assert.Equal("Administrator", admin.UserDisplayName);
                Assert.Equal(1, admin.SiteId);
                Assert.Equal(1, admin.IsInternal);
                Assert.Equal("Qk9xZw==", admin.Salt);
                Assert.Equal("tother", Assert.Single(new ZaldanoUserFacade().GetUsers(2)).UserName);
                Assert.Empty(new ZaldanoUserFacade().GetUsers(3));
            }
            finally
            {
                Site.Scalar("DELETE FROM ZALDANO_USER WHERE USER_NAME = 'tother'");
            }
        }

        [Fact]
        public void CjClientReturnsProductsCategoriesAndPagedLinks()
        {
            var cj = new CJWS();
            Assert.Equal(new[] { "Garden Hose", "Watering Can" }, cj.SearchProduct().Select(p => p.name));
            Assert.Equal(new[] { "Apparel", "Books", "Computers", "Travel" }, cj.GetCategories());
            Assert.Equal(new[] { "Summer Shirts", "Winter Coats" }, cj.GetLinks("Apparel", "0", "2").Select(l => l.linkName));
            // GetLinks takes a start offset and a count, both as strings. Offset 0 with count 2
            // gives the first two Apparel links, and offset 2 with count 2 gives the one left, so
            // Apparel has three links.
            Assert.Equal(new[] { "Running Shoes" }, cj.GetLinks("Apparel", "2", "2").Select(l => l.linkName));
            Assert.Equal(new[] { "New Novels" }, cj.GetLinks("Books", "0", "10").Select(l => l.linkName));
            // A category with no links gives an empty sequence rather than null.
            Assert.Empty(cj.GetLinks("Travel", "0", "10"));
        }
    }
}
