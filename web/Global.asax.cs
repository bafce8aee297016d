using System;
using System.Security.Principal;
using System.Web;
using System.Web.Security;

namespace ASP
{
    /// <summary>
    /// The site's application class (Global.asax inherits it).
    /// </summary>
    public class global_asax : System.Web.HttpApplication
    {
        /// <summary>
        /// Every page link is "Name.aspx?k=v,k=v" and no such file exists: the request is served
        /// by Default.aspx with the whole address, query decoded, in Pg.
        /// </summary>
        protected void Application_BeginRequest(object sender, EventArgs e)
        {
            string path = Request.Path;
            if ((path.EndsWith(".aspx", StringComparison.OrdinalIgnoreCase) || path.EndsWith("/"))
                && Request.QueryString["Pg"] == null)
            {
                Uri url = Request.Url;
                string page = url.GetLeftPart(UriPartial.Path);
                if (page.EndsWith("/")) page += "Default.aspx";
                string pg = page + HttpUtility.UrlDecode(url.Query);
                Context.RewritePath("~/Default.aspx", string.Empty, "Pg=" + HttpUtility.UrlEncode(pg));
            }
        }

        /// <summary>
        /// The roles that Login writes into the Forms ticket become the principal's roles.
        /// </summary>
        protected void Application_AuthenticateRequest(object sender, EventArgs e)
        {
            if (Context.User != null && Context.User.Identity is FormsIdentity)
            {
                FormsIdentity identity = (FormsIdentity)Context.User.Identity;
                Context.User = new GenericPrincipal(identity,
                    identity.Ticket.UserData.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries));
            }
        }

        /// <summary>
        /// Mono's error page answers 500 for every error; an HttpException keeps its own status
        /// here (403 for a page the visitor may not view), with its message.
        /// </summary>
        protected void Application_Error(object sender, EventArgs e)
        {
            HttpException ex = Server.GetLastError().GetBaseException() as HttpException;
            if (ex == null || ex.GetHttpCode() == 500) return;
            Server.ClearError();
            Response.Clear();
            Response.StatusCode = ex.GetHttpCode();
            Response.ContentType = "text/html";
            Response.Write(string.Format("<html><body><h1>Error {0}</h1><p>{1}</p></body></html>",
                ex.GetHttpCode(), HttpUtility.HtmlEncode(ex.Message)));
        }
    }
}
