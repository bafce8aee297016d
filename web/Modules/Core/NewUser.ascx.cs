/*
 * Creates or edits a user account for the site named in the Pg query value. On first load,
 * InitPage sets User_Id to "0" and, when Pg carries parameters, loads that user's row into the
 * form and keeps the id in the hidden field. Saving runs IsValid and then SaveUser, which calls
 * ZALDANO_USER_INSERT for both new and existing ids. Only after a successful save does it
 * redirect: to Users.aspx for signed-in visitors and to Default.aspx otherwise.
 */
using System;
using System.Data;
using System.Security.Principal;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using LANREZO.Web.Lib;


public class Modules_Core_NewUser : System.Web.UI.UserControl
{
    protected Literal Caption;
    protected TextBox User_Name;
    protected TextBox User_Display_Name;
    protected Literal Literal1;
    protected TextBox Password;
    protected TextBox PasswordConfirm;
    protected TextBox Email;
    protected Literal ErrMsg;
    protected Button Button1;
    protected Button Button2;
    protected HiddenField User_Id;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // When the query has an Activate value, InitPage is skipped, so neither the form nor
            // User_Id is filled here.
            if (Request.QueryString["Activate"] != null)
            {
                return;
            }
            else
            {
                InitPage();
            }
        }
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        IPrincipal user = HttpContext.Current.User;
        // A failed validation or a failed save leaves the visitor on the form with ErrMsg set, and
        // no redirect happens.
        if (IsValid())
        {
            if (SaveUser())
            {
                if (user.Identity.IsAuthenticated)
                {
                    Response.Redirect("Users.aspx");
                }
                else
                {
                    Response.Redirect("Default.aspx");
                }
            }

        }
    }

    public void InitPage()
    {
        User_Id.Value = "0";
        IPrincipal user = HttpContext.Current.User;
        string pItems = Util.PageParams(Request.QueryString["Pg"].ToString());
        Caption.Text = string.Format("New User");
        if (string.Compare(pItems, string.Empty) != 0)
        {
            SqlServer db = new SqlServer(Util.SqlConnectionString());
            // Only the first key=value pair is read; its value is the user id, which replaces the
            // "0" default set above.
            string[] arrKeys1 = pItems.Split(',');
            User_Id.Value = arrKeys1[0].Split('=')[1].ToString();
            DataTable dt = db.ZALDANO_USER_SELECT(Util.SiteURL(Request.QueryString["Pg"].ToString()), User_Id.Value);
            if (dt.Rows.Count > 0)
            {
                Caption.Text = string.Format("Edit User: {0}", dt.Rows[0]["USER_NAME"].ToString());
                User_Name.Text = dt.Rows[0]["USER_NAME"].ToString();
                // The name field is locked for the account named Admin.
                if (User_Name.Text == "Admin")
                {
                    User_Name.ReadOnly = true;
                    User_Name.Enabled = false;
                }
                User_Display_Name.Text = dt.Rows[0]["USER_DISPLAY_NAME"].ToString();
                Email.Text = dt.Rows[0]["EMAIL"].ToString();
                // The blank-password hint is shown only to signed-in visitors, to match IsValid,
                // which lets only them leave the password empty.
                if (user.Identity.IsAuthenticated)
                {
                    Literal1.Text = "Leave password fields as blank, if you do not wish to change the password";
                }
                else
                {
                    Literal1.Text = string.Empty;
                }
            }
            else
            {
                Caption.Text = string.Format("New User");
            }
        }
    }

    public bool SaveUser()
    {
        SqlServer db = new SqlServer(Util.SqlConnectionString());
        string passwordHash = string.Empty;
        string passwordSalt = string.Empty;
        bool ret = false;

            // an existing account is saved by Admin or by its own user only
            IPrincipal user = HttpContext.Current.User;
            // The ownership check is skipped for a new account (id "0") and for members of the
            // Admin role; otherwise the stored USER_NAME must equal the signed-in name. The
            // HttpException is thrown outside the try block, so it is not turned into ErrMsg text
            // and passes up out of the click handler.
            if (User_Id.Value != "0" && !user.IsInRole("Admin"))
            {
                DataTable owner = db.ZALDANO_USER_SELECT(Util.SiteURL(Request.QueryString["Pg"].ToString()), User_Id.Value);
                if (owner.Rows.Count == 0 || owner.Rows[0]["USER_NAME"].ToString() != user.Identity.Name)
                {
                    throw new HttpException((int)System.Net.HttpStatusCode.Forbidden, "User Edit Not Allowed", 3);
                }
            }

            // A non-blank password gets a new salt from CreateSalt(5) and a hash of the untrimmed
            // text. A blank one sends "0" as both hash and salt in place of a computed pair.
            if (Password.Text.Trim() != string.Empty)
            {
                passwordSalt = Util.CreateSalt(5);
                passwordHash = Util.CreatePasswordHash(Password.Text, passwordSalt);
            }
            else
            {
                passwordSalt = "0";
                passwordHash = "0";
            }

            try
            {
                db.ZALDANO_USER_INSERT(User_Id.Value, Util.SiteURL(Request.QueryString["Pg"].ToString()), User_Name.Text, User_Display_Name.Text, passwordHash, passwordSalt, Email.Text);
                ret = true;
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                if (ex.Number.ToString() == "2627") //Duplicate User
                {
                    ErrMsg.Text = string.Format("{0}: This user name is already taken. <br /> Server Message: {1}", ex.Number, ex.Message);
                }
                else
                {
                    ErrMsg.Text = string.Format("{0}: {1}", ex.Number, ex.Message);
                }
                ret = false;
            }
            finally
            {
                db = null;
            }
        return ret;
    }

    private bool IsValid()
    {
        IPrincipal user = HttpContext.Current.User;
        bool result = true;
        // Signed-in visitors may leave the password blank, while anonymous visitors must enter
        // one. Whenever a password is given, it must match the confirmation after both are
        // trimmed.
        if (user.Identity.IsAuthenticated)
        {
            if (Password.Text.Trim() != string.Empty)
            {
                if (Password.Text.Trim() != PasswordConfirm.Text.Trim())
                {
                    ErrMsg.Text = "Password does not match with confirm password.";
                    result = false;
                }
            }            
        }
        else
        {
            if (Password.Text.Trim() == string.Empty)
            {
                ErrMsg.Text = "Password is required.";
                result = false;                
            }
            else
            {
                if (Password.Text.Trim() != PasswordConfirm.Text.Trim())
                {
                    ErrMsg.Text = "Password does not match with confirm password.";
                    result = false;
                }
            }
        }
        // Every check runs and each failure overwrites ErrMsg, so with several problems only the
        // last failing check's message shows, while result stays false.
        if (User_Name.Text.Trim() == string.Empty)
        {
            ErrMsg.Text = "User Name is required.";
            result = false;
        }
        if (User_Display_Name.Text.Trim() == string.Empty)
        {
            ErrMsg.Text = "User Display Name is required.";
            result = false;
        }
        if (Email.Text.Trim() == string.Empty)
        {
            ErrMsg.Text = "Email is required.";
            result = false;
        }
        return result;
    }

    protected void Button2_Click(object sender, EventArgs e)
    {
        // Cancel sends the visitor to the same places as a successful save.
        IPrincipal user = HttpContext.Current.User;
        if (user.Identity.IsAuthenticated)
        {
            Response.Redirect("Users.aspx");
        }
        else
        {
            Response.Redirect("Default.aspx");
        }
    }
}
