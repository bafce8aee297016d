/*
 * Signs a user in with forms authentication. A visit while already signed in signs the user out
 * and redirects to Default.aspx. Button1_Click1 passes the typed name and password to
 * VerifyPassword, which fetches the user's salt and stored hash for the site, hashes the password
 * plus salt with SHA1 and compares the two. On a match, CreateAuthCookie writes an encrypted
 * ticket carrying the roles string and redirects.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using LANREZO.Web.Lib;
using System.Security.Principal;
using System.Web.Security;
using System.Text;

public partial class Modules_Core_Login : System.Web.UI.UserControl
{
   protected void Page_Load(object sender, EventArgs e)
    {
        IPrincipal User = System.Web.HttpContext.Current.User;

        // Any authenticated visit ends the sign-in here, so reaching this control also works as a
        // sign-out. Redirect ends the response.
        if (User.Identity.IsAuthenticated)
        {
                FormsAuthentication.SignOut();
                Response.Redirect("Default.aspx");
             
        }
    }


    protected void Button1_Click(object sender, EventArgs e)
     {

    }

    /// <summary>
    /// ZALDANO_USER_AUTH is expected to return the user row (SALT, PASSWORD_HASH) in its first
    /// table and a ROLES value in its second. For example, password "pw" with salt "x1" hashes
    /// "pwx1", and the resulting upper-case hex must equal the stored hash exactly. An unknown user
    /// and a wrong password show the same message.
    /// </summary>
    public void VerifyPassword(string UserName, string Password)
    {
        SqlServer data = new SqlServer(Util.SqlConnectionString());
        
        DataSet ds;

        string URL = Util.SiteURL(Request.QueryString["Pg"].ToString());

        bool Match = false;

        ds = data.ZALDANO_USER_AUTH(URL, UserName);

        if (ds.Tables.Count > 0)
        {
            if (ds.Tables[0].Rows.Count > 0)
            {
                string PasswordWithSalt = Password + ds.Tables[0].Rows[0]["SALT"].ToString();

                string HashPassword = FormsAuthentication.HashPasswordForStoringInConfigFile(PasswordWithSalt, "SHA1");

                Match = HashPassword.Equals(ds.Tables[0].Rows[0]["PASSWORD_HASH"].ToString());

                if (Match)
                {
                    // A cookie is written only when a second table is present; a user with no
                    // roles row gets an empty roles string.
                    if (ds.Tables.Count > 1)
                    {
                        if (ds.Tables[1].Rows.Count > 0)
                        {
                            CreateAuthCookie(ds.Tables[1].Rows[0]["ROLES"].ToString(), UserName);
                        }
                        else
                        {
                            CreateAuthCookie(String.Empty, UserName);
                        }
                    }
                }
                else
                {
                    Label1.Text = "Invalid ID or Password. Please try again.";
                }
            }
            else
            {
                Label1.Text = "Invalid ID or Password. Please try again.";
            }
        }
    }

    public void CreateAuthCookie(string roles, string UserName)
    {
        // Builds a version 1 ticket, valid for 60 minutes from now and not persistent, with the
        // roles string as its user data. The cookie itself sets no expiry, so it lasts only for
        // the browser session.
        FormsAuthenticationTicket authTicket = new
               FormsAuthenticationTicket(1, UserName,
                              DateTime.Now, DateTime.Now.AddMinutes(60),
                              false,roles);
        string encryptedTicket = FormsAuthentication.Encrypt(authTicket);

        HttpCookie authCookie;

        authCookie = new HttpCookie(FormsAuthentication.FormsCookieName, encryptedTicket);
        Response.Cookies.Add(authCookie);

        // GetRedirectUrl uses the ReturnUrl query value when present, and otherwise the default
        // URL from configuration.
        Response.Redirect(FormsAuthentication.GetRedirectUrl(UserName, false));
    }

    public void LoginForm()
    {
        StringBuilder H = new StringBuilder();
        //Table

        H.Append("<Table>").AppendLine();
        
        
        //Tr

        //Td

        //User Id:
        H.Append("<Tr>").AppendLine();
        H.Append("<Td>").AppendLine();
        H.Append("User ID:").AppendLine();
        H.Append("</Td>").AppendLine();

        //Td

        H.Append("<Td>").AppendLine();
        H.Append("Text Box").AppendLine();
        H.Append("</Td>").AppendLine();
        H.Append("</Tr>").AppendLine();


        //Password:
        H.Append("<Tr>").AppendLine();
        H.Append("<Td>").AppendLine();
        H.Append("Password:").AppendLine();
        H.Append("</Td>").AppendLine();

        //Td

        H.Append("<Td>").AppendLine();
        H.Append("Text Box").AppendLine();
        H.Append("</Td>").AppendLine();
        H.Append("</Tr>").AppendLine();

        H.Append("</Table>").AppendLine();


    }



  
    /// <summary>
    /// The sign-in handler, passing the typed name and password to VerifyPassword.
    /// </summary>
    protected void Button1_Click1(object sender, EventArgs e)
    {

        VerifyPassword(User_Name.Text, Password.Text);


    }
}
