/*
 * Renders the modules assigned to the page in the Pg query string into PlaceHolder1 as column
 * divs, each holding headers and dynamically loaded user controls. ZALDANO_LOAD_MODS returns two
 * tables: the first holds page modules with role lists and layout data, and the second holds
 * PAGE_MOD_ID values to skip. For each row, LoadModules computes view, edit, delete and
 * edit-contents rights and opens or closes column divs as DIV_NAME changes. It also takes header
 * markup from ModHeader. Rows must arrive grouped by column, since any change of DIV_NAME closes
 * one div and opens another.
 */
using System;
using System.Data;
using System.Data.Odbc;
using System.Data.SqlClient;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using LANREZO.Web.Lib;

public partial class Modules_Core_ModuleContainer : System.Web.UI.UserControl
{
    protected void Page_Load(object sender, EventArgs e)
    {
        //Load Modules assigned to this Page
        LoadModules(Request.QueryString["Pg"].ToString());
    }

    /// <summary>
    /// Util.SiteURL and Util.PageName turn URI into the site and page used for the query. Page_Load
    /// passes the Pg value, which must be present because ToString is called on it.
    /// </summary>
    public void LoadModules(string URI)
    {
        LANREZO.Web.Lib.SqlServer objSqlServer = new SqlServer(Util.SqlConnectionString());
        DataSet ds;
        System.Web.UI.Control ctl;
        string strModulePathWithName;

        System.Security.Principal.IPrincipal user = System.Web.HttpContext.Current.User;
        string[] aView, aEdit, aDelete, aEditContents;

        bool CanView = false, CanEdit = false, CanDelete = false, CanEditContents = false;

        strModulePathWithName = "{0}{1}{2}";
        // This is set when the row's PAGE_MOD_ID appears in the second table. Such a row draws
        // nothing, not even its column div.
        bool bDoNotLoad;

        //Fetch Modules for this page and Authorizations
        ds = objSqlServer.ZALDANO_LOAD_MODS(Util.SiteURL(URI), Util.PageName(URI));

        // Holds the DIV_NAME of the column div currently open; it stays empty until the first
        // drawn row.
        string _divName = string.Empty;

        // These count the Left and Right modules drawn so far. When a Center div opens they pick
        // its class, so only columns that come before Center count.
        int countModPage_Left = 0;
        int countModPage_Right = 0;

        // Used as a flag: it is 0 until the first row reaches the drawing step, then 1. It tells
        // whether a column div is open and must be closed.
        int Count_Pages = 0;

        //DIV names
        string sModNameDiv;
        string sModCtlDiv;

        // An empty first table adds nothing to PlaceHolder1, not even a closing div.
        if (ds.Tables[0].Rows.Count > 0)
        {
            // These are the classes for a column other than Left, Right or Center. They persist
            // across rows until a later row changes them.
            sModNameDiv = "ModHeaderDiv";
            sModCtlDiv = "ModContainerDiv";

            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                //Arrays to check for Roles (Deny or Grants)
                aView = dr["MOD_VIEW_ROLE"].ToString().Split(';');
                // Each role list is split on ';' with no trimming; an empty column yields one
                // empty entry.
                aEdit = dr["MOD_EDIT_ROLE"].ToString().Split(';');
                aDelete = dr["MOD_DELETE_ROLE"].ToString().Split(';');
                aEditContents = dr["MOD_EDIT_CONTENTS_ROLE"].ToString().Split(';');

                //initialize
                CanView = false;
                // The flags are declared outside the loop, so they are reset here; otherwise one
                // module's rights would carry into the next.
                CanEdit = false;
                CanDelete = false;
                CanEditContents = false;

                //Get Administrators Role
                if (user.IsInRole("Admin"))
                {
                    // Admin gets all four rights, and the role lists are not read.
                    CanView = true;
                    CanEdit = true;
                    CanDelete = true;
                    CanEditContents = true;
                }
                else
                {
                    // View is granted by a non-blank role the user is in, by Guests for an
                    // anonymous user only when IS_MOD_DELETED is "0", or by Registered for any
                    // signed-in user. The first match stops the scan.
                    foreach (string _Role in aView)
                    {
                        if (user.IsInRole(_Role) && string.Compare(_Role.Trim(), string.Empty) != 0)
                        {
                            CanView = true;
                            break;
                        }

                        if (!user.Identity.IsAuthenticated && string.Compare(_Role,"Guests", true) == 0 && dr["IS_MOD_DELETED"].ToString() == "0")
                        {
                            //Is Guests
                            CanView = true;
                            break;
                        }

                        if (user.Identity.IsAuthenticated && string.Compare(_Role, "Registered", true) == 0)
                        {
                            //Is User
                            CanView = true;
                            break;
                        }
                    }

                    // Edit, delete and edit-contents use the same three tests without the deleted
                    // check. For example, MOD_EDIT_ROLE "Editors;Registered" grants edit to a
                    // signed-in user outside Editors at the second entry.
                    foreach (string _Role in aEdit)
                    {
                        if (user.IsInRole(_Role) && string.Compare(_Role.Trim(), string.Empty) != 0)
                        {
                            CanEdit = true;
                            break;
                        }

                        if (!user.Identity.IsAuthenticated && string.Compare(_Role, "Guests", true) == 0)
                        {
                            //Is Guests
                            CanEdit = true;
                            break;
                        }

                        if (user.Identity.IsAuthenticated && string.Compare(_Role, "Registered", true) == 0)
                        {
                            //Is User
                            CanEdit = true;
                            break;
                        }
                    }

                    foreach (string _Role in aDelete)
                    {
                        if (user.IsInRole(_Role) && string.Compare(_Role.Trim(), string.Empty) != 0)
                        {
                            CanDelete = true;
                            break;
                        }

                        if (!user.Identity.IsAuthenticated && string.Compare(_Role, "Guests", true) == 0)
                        {
                            //Is Guests
                            CanDelete = true;
                            break;
                        }

                        if (user.Identity.IsAuthenticated && string.Compare(_Role, "Registered", true) == 0)
                        {
                            //Is User
                            CanDelete = true;
                            break;
                        }
                    }

                    foreach (string _Role in aEditContents)
                    {
                        if (user.IsInRole(_Role) && string.Compare(_Role.Trim(), string.Empty) != 0)
                        {
                            CanEditContents = true;
                            break;
                        }

                        if (!user.Identity.IsAuthenticated && string.Compare(_Role, "Guests", true) == 0)
                        {
                            //Is Guests
                            CanEditContents = true;
                            break;
                        }

                        if (user.Identity.IsAuthenticated && string.Compare(_Role, "Registered", true) == 0)
                        {
                            //Is User
                            CanEditContents = true;
                            break;
                        }
                    }
                }

                //Module can be displayed / not deleted
                if (CanView && dr["MOD_NAME"].ToString() != string.Empty)
                {
                    // Reached only when the user can view the module and MOD_NAME is non-empty;
                    // otherwise the row leaves no markup.
                    bDoNotLoad = false;

                    // The scan does not stop at a match, so every row of the second table is
                    // compared as a string against this PAGE_MOD_ID.
                    if (ds.Tables[1].Rows.Count > 0)
                    {
                        foreach (DataRow drMod in ds.Tables[1].Rows)
                        {
                            if (dr["PAGE_MOD_ID"].ToString() == drMod["PAGE_MOD_ID"].ToString())
                            {
                                //Donot Load because the succeeding DataStamp is older
                                bDoNotLoad = true;
                            }
                        }
                    }
                    if (!bDoNotLoad)
                    {
                        //Start Drawing
                        if (Count_Pages == 0)
                        {
                            // The first drawn row has no open div to close. From the second row
                            // on, a change of DIV_NAME closes the previous column first.
                            Count_Pages = 1;
                        }
                        else
                        {
                            if (dr["DIV_NAME"].ToString() != _divName)
                            {
                                //1
                                Literal lt1 = new Literal();
                                // Closing the previous column before the next one opens keeps
                                // column divs from nesting.
                                lt1.Text = string.Format("</div> <!-- 1 -->");
                                PlaceHolder1.Controls.Add(lt1);
                            }
                        }
                        
                        // Counters and classes for Left and Right are set before the div check, so
                        // the first Left row already counts itself.
                        if (dr["DIV_NAME"].ToString() == "Left") { countModPage_Left = countModPage_Left + 1;sModNameDiv = "ModHeaderLeft"; sModCtlDiv = "ModContainerLeft"; }

                        if (dr["DIV_NAME"].ToString() == "Right") { countModPage_Right = countModPage_Right + 1;sModNameDiv = "ModHeaderRight"; sModCtlDiv = "ModContainerRight"; }

                        Literal lt2 = new Literal();
                        lt2.Text = string.Empty;
                        
                        // A div opens only when the column changes. Consecutive rows in the same
                        // column share one div and keep the header and container classes last set.
                        if (dr["DIV_NAME"].ToString() != _divName)
                        {
                            _divName = dr["DIV_NAME"].ToString();
                            
                            #region Count how many  <div>

                            if (dr["DIV_NAME"].ToString() == "Center")
                            {
                                // Center's class depends on the Left and Right rows already drawn.
                                // For Left, Center, Right in that order, left is 1 and right is 0
                                // at Center, so Center gets Middle-Left.
                                if (countModPage_Left > 0 && countModPage_Right > 0)
                                {
                                    lt2.Text += string.Format("<div class=\"{0}\">", "Middle");
                                    sModNameDiv = "ModHeaderMiddle";
                                    sModCtlDiv = "ModContainerMiddle";
                                    
                                }
                                else if (countModPage_Left > 0 && countModPage_Right == 0)
                                {
                                    lt2.Text += string.Format("<div class=\"{0}\">", "Middle-Left");
                                    sModNameDiv = "ModHeaderMiddle-Left";
                                    sModCtlDiv = "ModContainerMiddle-Left";
                                    
                                }

                                if (countModPage_Left == 0 && countModPage_Right > 0)
                                {
                                    lt2.Text += string.Format("<div class=\"{0}\">", "Middle-Right");
                                    sModNameDiv = "ModHeaderMiddle-Right";
                                    sModCtlDiv = "ModContainerMiddle-Right";
                                    
                                }

                                // With neither side drawn yet, Center spans the full width.
                                if (countModPage_Left == 0 && countModPage_Right == 0)
                                {
                                    lt2.Text += string.Format("<div class=\"{0}\">", "Middle-Full");                                   
                                    sModNameDiv = "ModHeaderMiddle-Full";
                                    sModCtlDiv = "ModContainerMiddle-Full";                                    
                                }

                            }
                            else
                            {
                                // Any column name other than Center is used as the div class as it
                                // stands.
                                lt2.Text += string.Format("<div class=\"{0}\">", dr["DIV_NAME"].ToString());
                                if (dr["DIV_NAME"].ToString() == "Left")
                                {
                                    sModNameDiv = "ModHeaderLeft";
                                    sModCtlDiv = "ModContainerLeft";
                                }
                                else if (dr["DIV_NAME"].ToString() == "Right")
                                {
                                    sModNameDiv = "ModHeaderRight";
                                    sModCtlDiv = "ModContainerRight";
                                }
                                else 
                                {
                                    sModNameDiv = "ModHeaderDiv";
                                    sModCtlDiv = "ModContainerDiv";
                                }
                            }
                            #endregion
                        }

                        // Unpublished modules are drawn only for Admin. lt2 is added even when the
                        // module is skipped, so a column div opened above is still written. It gets
                        // all its text before it is added, or view state would restore it on a
                        // postback and the header would be written twice.
                        if (dr["IS_MOD_PUBLISHED"].ToString() == "1" || user.IsInRole("Admin"))
                        {
                            // Signed-in users get the editable header only when
                            // CAN_SHOW_MOD_HEADER is "1". Otherwise, as for anonymous users, only
                            // Left, Right and Center rows get a plain header, and other columns
                            // get none.
                            if (user.Identity.IsAuthenticated)
                            {
                                if (dr["CAN_SHOW_MOD_HEADER"].ToString() == "1")
                                {
                                    //2 - add module header
                                    lt2.Text += ModHeader(dr["PAGE_MOD_ID"].ToString(), dr["MOD_TITLE"].ToString(), true, sModNameDiv,
                                        CanEdit, CanDelete, CanEditContents, dr["IS_MOD_PUBLISHED"].ToString(), user.IsInRole("Admin"), dr["MOD_SORT"].ToString(), dr["IS_ADMIN"].ToString(), dr["IS_MOD_DELETED"].ToString());
                                }
                                else
                                {
                                    if (dr["DIV_NAME"].ToString() == "Left" || dr["DIV_NAME"].ToString() == "Right" || dr["DIV_NAME"].ToString() == "Center")
                                    {
                                        //Do not hide, May appear empty
                                        lt2.Text += ModHeader(dr["PAGE_MOD_ID"].ToString(), dr["MOD_TITLE"].ToString(), false, sModNameDiv,
                                            CanEdit, CanDelete, CanEditContents, dr["IS_MOD_PUBLISHED"].ToString(), user.IsInRole("Admin"), dr["MOD_SORT"].ToString(), dr["IS_ADMIN"].ToString(), dr["IS_MOD_DELETED"].ToString());
                                    }
                                }

                            }
                            else
                            {
                                //Non-Authenticated
                                if (dr["DIV_NAME"].ToString() == "Left" || dr["DIV_NAME"].ToString() == "Right" || dr["DIV_NAME"].ToString() == "Center")
                                {
                                    //Do not hide, May appear empty
                                    lt2.Text += ModHeader(dr["PAGE_MOD_ID"].ToString(), dr["MOD_TITLE"].ToString(), false, sModNameDiv,
                                        CanEdit, CanDelete, CanEditContents, dr["IS_MOD_PUBLISHED"].ToString(), user.IsInRole("Admin"), dr["MOD_SORT"].ToString(), dr["IS_ADMIN"].ToString(), dr["IS_MOD_DELETED"].ToString());
                                }
                                
                            }

                            //3
                            PlaceHolder1.Controls.Add(lt2);

                            // Each drawn module is wrapped in a container div whose class was
                            // chosen above, followed by the loaded control and its closing div.
                            Literal lt3 = new Literal();
                            lt3.Text = string.Format("<div class={0}>", sModCtlDiv);
                            PlaceHolder1.Controls.Add(lt3);

                            // The path joins ApplicationPath, MOD_PATH and MOD_NAME with no
                            // separator, so MOD_PATH must carry its own slashes. For example,
                            // "/app", "/Modules/News/" and "News.ascx" give
                            // "/app/Modules/News/News.ascx".
                            ctl = LoadControl(string.Format(strModulePathWithName, Request.ApplicationPath, dr["MOD_PATH"], dr["MOD_NAME"]));
                            // The control ID joins DIV_NAME, PAGE_MOD_ID and MOD_TITLE with
                            // underscores, for example "Left_12_News".
                            ctl.ID = string.Format("{0}_{1}_{2}", dr["DIV_NAME"].ToString(), dr["PAGE_MOD_ID"].ToString(), dr["MOD_TITLE"].ToString());

                            // Only the exact string "0" turns view state off; any other value,
                            // including empty, leaves it on.
                            if (dr["MOD_IS_VIEWSTATE_ENABLED"].ToString() == "0")
                            {
                                ctl.EnableViewState = false;
                            }
                            else
                            {
                                ctl.EnableViewState = true;
                            }

                            PlaceHolder1.Controls.Add(ctl);

                            Literal lt4 = new Literal();
                            lt4.Text = string.Format("</div> <!-- 2 -->");
                            PlaceHolder1.Controls.Add(lt4);
                        }
                        else
                        {
                            PlaceHolder1.Controls.Add(lt2);
                        }

                    }

                }
            }//end foreach (DataRow mod...)

            //WRAP UP All
            Literal lt99 = new Literal();
            // Closes the last column div that is still open, when a row was drawn.
            lt99.Text = "</div> <!-- 3 -->";
            // Count_Pages stays 0 when every row was filtered out, so no unmatched closing tag is
            // written.
            if (Count_Pages > 0)
            {
                PlaceHolder1.Controls.Add(lt99);
            }

        }

        // The DataSet is disposed only after all controls have been added, since the loop reads
        // its rows up to that point.
        ds.Dispose();
        objSqlServer = null;
    }


    public void _LoadModules(string ModulePathWithName)
    {

    }

    /// <summary>
    /// Returns the header div as a string. With IsEdit true, it adds edit, delete and edit-contents
    /// links as the Can flags allow; for Admin it also adds the sort value, plus "[NP]" when
    /// IsPublished is "0". With IsEdit false, it shows an arrow div and the title. Admin also gets
    /// the sort value and a permanent delete link when IsAdminModule is "0".
    /// </summary>
    public string ModHeader(string Page_Mod_Id, string Mod_Title, bool IsEdit, string ModDivName,
        bool CanModEdit, bool CanModDelete, bool CanModEditContents, string IsPublished, bool IsAdmin, string ModSort, string IsAdminModule, string IsDeleted)
    {
        StringBuilder sb = new StringBuilder();
        string _btnUpdateModule = string.Empty;
        string _btnDeleteModule = string.Empty;
        string _btnEditContent = string.Empty;
        string _strNotPublished = string.Empty;

        // The title is encoded once here and reused as it is in link query strings and text, so it
        // must not be encoded again.
        Mod_Title = HttpUtility.HtmlEncode(Mod_Title);

        if (IsEdit == true)
        {
           //EDIT MODULE
            if (CanModEdit == true)
            {
                // Links carry the page name from Pg and the module id, both HTML-encoded before
                // insertion.
                _btnUpdateModule = string.Format("<a href=\"AddModule.aspx?Page_Name={0},PageModId={1}\"><img src=\"Images/LANREZO/pencil-wi0062-16.png\" alt=\"Edit\" /></a>", HttpUtility.HtmlEncode(Util.PageName(Request.QueryString["Pg"].ToString())), HttpUtility.HtmlEncode(Page_Mod_Id));
            }

            if (CanModDelete == true)
            {
                //Delete Module
                if (IsDeleted == "1")
                {
                    // A module already marked deleted (IsDeleted "1") gets a restore link with
                    // Action=0; otherwise it gets a recycle link with Action=1. Both cases also
                    // get a permanent delete link with Action=5.
                    _btnDeleteModule = string.Format("<a href=\"DeletePageModule.aspx?PageModId={0},Mod_Title={1},Page_Name={2},Action=0 \"><img src=\"Images/LANREZO/recycle-bin-full.png\" alt=\"Undo Recycle Bin\" /></a>", HttpUtility.HtmlEncode(Page_Mod_Id), Mod_Title, HttpUtility.HtmlEncode(Util.PageName(Request.QueryString["Pg"].ToString())));

                    //Delete Permanently
                    _btnDeleteModule += string.Format("<a href=\"DeletePageModule.aspx?PageModId={0},Mod_Title={1},Page_Name={2},Action=5 \"><img src=\"Images/LANREZO/Del-16.png\" alt=\"Delete\" /></a>", HttpUtility.HtmlEncode(Page_Mod_Id), Mod_Title, HttpUtility.HtmlEncode(Util.PageName(Request.QueryString["Pg"].ToString())));
                }
                else
                {
                    _btnDeleteModule = string.Format("<a href=\"DeletePageModule.aspx?PageModId={0},Mod_Title={1},Page_Name={2},Action=1 \"><img src=\"Images/LANREZO/recycle-bin-empty.png\" alt=\"Recycle Bin\" /></a>", HttpUtility.HtmlEncode(Page_Mod_Id), Mod_Title, HttpUtility.HtmlEncode(Util.PageName(Request.QueryString["Pg"].ToString())));

                    //Delete Permanently
                    _btnDeleteModule += string.Format("<a href=\"DeletePageModule.aspx?PageModId={0},Mod_Title={1},Page_Name={2},Action=5 \"><img src=\"Images/LANREZO/Del-16.png\" alt=\"Delete\" /></a>", HttpUtility.HtmlEncode(Page_Mod_Id), Mod_Title, HttpUtility.HtmlEncode(Util.PageName(Request.QueryString["Pg"].ToString())));
                }
            
            }

            if (CanModEditContents == true)
            {
                _btnEditContent = string.Format("<a href=\"JMDHTMLEdit.aspx?PageModId={0},Page_Name={1}\"><img src=\"Images/LANREZO/Content-16.png\" alt=\"Contents\" /></a>", HttpUtility.HtmlEncode(Page_Mod_Id), HttpUtility.HtmlEncode(Util.PageName(Request.QueryString["Pg"].ToString())));
            }

            // Only the string "0" marks a module unpublished, and the "[NP]" tag appears only in
            // the Admin layout below.
            if (IsPublished == "0")
            {
                _strNotPublished = "[NP]";
            }

            if (IsAdmin == true)
            {               
                //Administrator
                sb.AppendFormat("<div class={0}>", ModDivName);
                // Example: title News with edit and delete allowed, not deleted, sort 3 and
                // unpublished gives "News ", then the edit, recycle and delete links, then " (3)
                // [NP]".
                sb.AppendFormat("{0} {1}{2}{3} ({4}) {5}", Mod_Title, _btnUpdateModule, _btnDeleteModule, _btnEditContent, ModSort, _strNotPublished);
                sb.AppendFormat("</div> <!-- 4 -->");
               
            }
            else
            {
                //Normal DIV
                sb.AppendFormat("<div class={0}>", ModDivName);
                sb.AppendFormat("{0} {1}{2}{3}", Mod_Title, _btnUpdateModule, _btnDeleteModule, _btnEditContent);
                sb.AppendFormat("</div> <!-- 5 -->");
            }

        }
        else
        {
            if (IsAdmin == true)
            {
                // This delete link depends only on IsAdmin and on IsAdminModule being "0"; the Can
                // flags passed in are not consulted here.
                if (IsAdminModule == "0")
                {
                    //only show if module is not be Super  and Core Administrator

                    _btnDeleteModule = string.Format("<a href=\"DeletePageModule.aspx?PageModId={0},Mod_Title={1},Page_Name={2},Action=5 \"><img src=\"Images/LANREZO/del-16.png\" alt=\"Delete\" /></a>", HttpUtility.HtmlEncode(Page_Mod_Id), Mod_Title, HttpUtility.HtmlEncode(Util.PageName(Request.QueryString["Pg"].ToString())));

                    //Administrator
                    sb.AppendFormat("<div class={0}>", ModDivName);
                    sb.AppendFormat("<div class=\"ModHeaderArrow\"></div> <!-- 6 --> {0} {1} ({2})", Mod_Title, _btnDeleteModule, ModSort);
                    sb.AppendFormat("</div> <!-- 7 -->");
                }
                else
                {
                    //Super Administrator
                    sb.AppendFormat("<div class={0}>", ModDivName);
                    sb.AppendFormat("<div class=\"ModHeaderArrow\"></div>  <!-- 8 -->{0}", Mod_Title);
                    sb.AppendFormat("</div> <!-- 9 -->");
                }

            }
            else
            {
                //Normal DIV
                sb.AppendFormat("<div class={0}>", ModDivName);
                // In this mode a non-admin user gets only the arrow and the title.
                sb.AppendFormat("<div class=\"ModHeaderArrow\"></div> <!-- 10 -->{0}", Mod_Title);
                sb.AppendFormat("</div> <!-- 11 -->");
            }
        }
                

        return sb.ToString();
    }

}
