using System;
using System.Data;
using System.Security.Principal;
using System.Web;

namespace LANREZO.Web.Lib
{
    /// <summary>
    /// The current user's rights on one page, from the page's role lists (ZALDANO_PAGE_AUTH).
    /// View is granted by a held role, by Guests to everyone and by Registered to any signed-in
    /// user; the other rights by a held role only. Admin gets every right.
    /// </summary>
    public class ZALDANOSecurity
    {
        public bool PageView, PageAdd, PageEdit, PageDelete, PageMove, PageAddModules, IsAdmin;

        public void CheckPageAuth(string ConnectionString, string SiteURL, string PageName)
        {
            IPrincipal user = HttpContext.Current.User;
            DataTable dt = new SqlServer(ConnectionString).ZALDANO_PAGE_AUTH(SiteURL, PageName);

            IsAdmin = user.IsInRole("Admin");
            PageView = PageAdd = PageEdit = PageDelete = PageMove = PageAddModules = IsAdmin;

            if (dt.Rows.Count > 0)
            {
                DataRow dr = dt.Rows[0];
                foreach (string role in dr["VIEW_ROLES"].ToString().Split(';'))
                {
                    if (user.IsInRole(role) || string.Compare(role, "Guests", true) == 0
                        || (user.Identity.IsAuthenticated && string.Compare(role, "Registered", true) == 0))
                        PageView = true;
                }
                PageAdd |= HasRole(user, dr["ADD_ROLES"]);
                PageEdit |= HasRole(user, dr["EDIT_ROLES"]);
                PageDelete |= HasRole(user, dr["DELETE_ROLES"]);
                PageMove |= HasRole(user, dr["MOVE_ROLES"]);
                PageAddModules |= HasRole(user, dr["ADD_MODULE_ROLES"]);
            }
            dt.Dispose();
        }

        private static bool HasRole(IPrincipal user, object roles)
        {
            foreach (string role in roles.ToString().Split(';'))
            {
                if (user.IsInRole(role)) return true;
            }
            return false;
        }
    }
}
