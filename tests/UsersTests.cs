/*
 * Tests accounts through the site's pages: registering, signing in and out, rejected input, and
 * the seeded Admin's handling of users and roles. Each Site instance is one browser session, so a
 * visitor's cookies never reach another session. Accounts a test creates are deleted in a finally
 * block. Direct SQL only looks up ids and counts rows.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace LANREZO.Tests
{
    public class UsersTests
    {
        /// <summary>
        /// The keys are the endings of the NewUser.aspx control names, which Submit resolves
        /// through Site.FieldName.
        /// </summary>
        private static Dictionary<string, string> NewUser(string name, string display, string password, string confirm, string email)
        {
            return new Dictionary<string, string> { { "User_Name", name }, { "User_Display_Name", display },
                { "Password", password }, { "PasswordConfirm", confirm }, { "Email", email } };
        }

        private static string UserId(string name)
        {
            // Whatever numeric type the driver returns, the id is turned into a string for query
            // strings and form fields.
            return Site.Scalar("SELECT ID FROM ZALDANO_USER WHERE USER_NAME = @p0", name).ToString();
        }

        [Fact]
        public void VisitorRegistersSignsInAndOut()
        {
            var site = new Site();
            try
            {
                // A successful registration answers with a redirect to /Default.aspx.
                site.PostBack("NewUser.aspx", NewUser("tuser", "T User", "pw1", "pw1", "t@example.org"), "Button1");
                Assert.Equal("/Default.aspx", site.Location);

                // A wrong password gives the same message as an unknown user; the next test checks
                // the unknown-user case.
                Assert.Contains("Invalid ID or Password. Please try again.", site.SignIn("tuser", "wrong"));
                site.SignIn("tuser", "pw1");
                // The right password answers 302 instead of showing a page, and leaves the sign-in
                // cookie in this Site's container.
                Assert.Equal(HttpStatusCode.Found, site.Last.StatusCode);

                string html = site.Get("Default.aspx");
                Assert.Contains("Sign out (tuser)", html);
                // A plain registered user sees no page-editing or admin links.
                Assert.DoesNotContain("Add Module", html);
                Assert.DoesNotContain("Admin.aspx", html);

                site.Get("Login.aspx");
                // Requesting Login.aspx while signed in redirects home, and the home page then
                // offers Sign In again.
                Assert.Equal("/Default.aspx", site.Location);
                Assert.Contains("Sign In", site.Get("Default.aspx"));
            }
            finally
            {
                Site.Scalar("DELETE FROM ZALDANO_USER WHERE USER_NAME = 'tuser'");
            }
        }

        [Fact]
        public void RegistrationAndSignInRefuseBadInput()
        {
            // Each case leaves one required field empty or makes the passwords differ, and gives
            // the message expected back.
            var cases = new[]
            {
                Tuple.Create(NewUser("tbad", "Bad", "", "", "b@x"), "Password is required."),
                Tuple.Create(NewUser("tbad", "Bad", "pw1", "pw2", "b@x"), "Password does not match with confirm password."),
                Tuple.Create(NewUser("", "Bad", "pw1", "pw1", "b@x"), "User Name is required."),
                Tuple.Create(NewUser("tbad", "", "pw1", "pw1", "b@x"), "User Display Name is required."),
                Tuple.Create(NewUser("tbad", "Bad", "pw1", "pw1", ""), "Email is required."),
            };
            foreach (var c in cases)
            {
                // A new Site for each case, so no cookie from an earlier post carries over.
                var site = new Site();
                Assert.Contains(c.Item2, site.PostBack("NewUser.aspx", c.Item1, "Button1"));
            }
            // None of the rejected posts may have created the account.
            Assert.Equal(0L, Convert.ToInt64(Site.Scalar("SELECT COUNT(*) FROM ZALDANO_USER WHERE USER_NAME = 'tbad'")));
            var taken = new Site();
            // Registering an existing name returns the form with a message and status 200. The
            // count check below shows that no second Admin row was added.
            Assert.Contains("This user name is already taken.", taken.PostBack("NewUser.aspx", NewUser("Admin", "Other", "pw1", "pw1", "o@x"), "Button1"));
            Assert.Equal(HttpStatusCode.OK, taken.Last.StatusCode);
            Assert.Equal(1L, Convert.ToInt64(Site.Scalar("SELECT COUNT(*) FROM ZALDANO_USER WHERE USER_NAME = 'Admin'")));
            Assert.Contains("Invalid ID or Password. Please try again.", new Site().SignIn("nobody", "pw1"));
        }

        [Fact]
        public void AdminManagesUsersAndTheirRoles()
        {
            var admin = new Site();
            try
            {
                // The account is registered from its own session, so the admin session stays
                // signed out until its SignIn below. The display name holds markup so the check on
                // Users.aspx can confirm it is encoded.
                new Site().PostBack("NewUser.aspx", NewUser("tmember", "T <b>Member</b>", "pw1", "pw1", "m@example.org"), "Button1");
                string id = UserId("tmember");
                // another visitor cannot save over the account
                var hijack = NewUser("tmember", "Taken", "pw9", "pw9", "h@x");
                // Setting User_Id makes the post an overwrite of the existing account; an
                // anonymous visitor gets 403 for it.
                hijack["User_Id"] = id;
                var visitor = new Site();
                visitor.PostBack("NewUser.aspx", hijack, "Button1");
                Assert.Equal(HttpStatusCode.Forbidden, visitor.Last.StatusCode);
                admin.SignIn("Admin", "admin123");

                string html = admin.Get("Default.aspx");
                // Each string is a piece of an admin-only link on the home page; the Edit link is
                // matched by the end of its query string.
                foreach (string link in new[] { "addPage.aspx?Parent_Page=Default\">Add", "Page_Edit=True\">Edit", "DeletePage.aspx?Page_Name=Default\">Delete", "AddModule.aspx?Page_Name=Default\">Add Module", "<a href=\"Admin.aspx\">Admin</a>", "Sign out (Admin)" })
                    Assert.Contains(link, html);
                Assert.Contains("Site administration", admin.Get("Admin.aspx"));
                Assert.Contains("<li><a href=\"Users.aspx\">Users</a></li>", admin.Get("Admin.aspx"));

                html = admin.Get("Users.aspx");
                Assert.Contains("<Td>tmember</Td>", html);
                Assert.Contains("<Td>T &lt;b&gt;Member&lt;/b&gt;</Td>", html);

                // the Admin user is neither re-roled nor deleted
                admin.Get("UserRoles.aspx?User_Id=1");
                // Both the role page and the delete page refuse user id 1, the seeded Admin, and
                // send the browser back to /Users.aspx.
                Assert.Equal("/Users.aspx", admin.Location);
                admin.Get("DeleteUser.aspx?User_Id=1");
                Assert.Equal("/Users.aspx", admin.Location);

                html = admin.Get("UserRoles.aspx?User_Id=" + id);
                // Finds the role checkbox with value 1 and keeps the end of its name,
                // "User_Roles$n", as the field key. A null value checks that box, and Submit posts
                // the page just read.
                string adminBox = Regex.Match(html, "name=\"[^\"]*\\$(User_Roles\\$\\d+)\" value=\"1\"").Groups[1].Value;
                admin.Submit(html, new Dictionary<string, string> { { adminBox, null } }, "Button1");
                Assert.Equal("/Users.aspx", admin.Location);

                // edited with blank passwords: the password stays
                admin.PostBack("NewUser.aspx?User_Id=" + id, new Dictionary<string, string> { { "User_Display_Name", "Renamed" } }, "Button1");
                // Only the display name is set, so the password boxes post empty. The sign-in with
                // pw1 below shows the old password was kept.
                Assert.Equal("/Users.aspx", admin.Location);
                Assert.Contains("value=\"Renamed\"", admin.Get("NewUser.aspx?User_Id=" + id));

                var member = new Site();
                member.SignIn("tmember", "pw1");
                // The member now holds the role just checked, and the home page shows it the Admin
                // link.
                Assert.Contains("<a href=\"Admin.aspx\">Admin</a>", member.Get("Default.aspx"));
                Assert.Equal(HttpStatusCode.OK, member.Last.StatusCode);

                // The delete page is posted with no fields, only its button.
                admin.PostBack("DeleteUser.aspx?User_Id=" + id, new Dictionary<string, string>(), "Button1");
                Assert.Equal("/Users.aspx", admin.Location);
                Assert.DoesNotContain("tmember", admin.Get("Users.aspx"));
                // After the delete, a single user-role row remains in the table, so the member's
                // role rows went with the account.
                Assert.Equal(1L, Convert.ToInt64(Site.Scalar("SELECT COUNT(*) FROM ZALDANO_USER_ROLE")));
            }
            finally
            {
                // Role rows of every user but id 1 go first, then the account, so a test stopped
                // midway leaves no rows behind.
                Site.Scalar("DELETE FROM ZALDANO_USER_ROLE WHERE USER_ID <> 1");
                Site.Scalar("DELETE FROM ZALDANO_USER WHERE USER_NAME = 'tmember'");
            }
        }

        [Fact]
        public void AdministrationPagesAreForAdminOnly()
        {
            var site = new Site();
            // An anonymous visitor gets 403 on the user list and no Admin link on the home page.
            site.Get("Users.aspx");
            Assert.Equal(HttpStatusCode.Forbidden, site.Last.StatusCode);
            Assert.DoesNotContain("Admin.aspx", site.Get("Default.aspx"));
        }
    }
}
