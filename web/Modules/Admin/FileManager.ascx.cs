/*
 * Uploads image and PDF files into the site's UserFiles/Images folder and lists the files there,
 * each with a ready-made img tag. Page_Load rebuilds the list on every request, including
 * postbacks. The upload and search buttons rebuild it again after their work, so the table shows
 * the new file or matches the current search text.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using LANREZO.Web.Lib;
using System.Text;

public partial class Modules_Admin_FileManager : System.Web.UI.UserControl
{
   protected void Page_Load(object sender, EventArgs e)
   {
      BrowseFiles();
   }
    /// <summary>
    /// An upload is accepted only when a file is posted and its lower-cased extension is one of the
    /// six listed. For example, "Photo.JPG" gives ".jpg" and passes, while "notes.txt" is refused.
    /// The file keeps its uploaded name, so SaveAs overwrites any file with the same name.
    /// </summary>
    protected void Button1_Click(object sender, EventArgs e)
    {
        //Check File Extension
        bool FileOK = false;

        string fileName = Server.MapPath("~/UserFiles/Images/");

        if (FileUpload1.HasFile)
        {
            String fileExtension = System.IO.Path.GetExtension(FileUpload1.FileName).ToLower();

            // Keep this list equal to the Filter in BrowseFiles, or uploaded files may not appear
            // in the list.
            String[] allowedExtensions = {".gif",".bmp",".png",".jpeg",".jpg",".pdf"};

            for (int i = 0; i < allowedExtensions.Length; i++)
            {
                if (fileExtension == allowedExtensions[i])
                {
                    FileOK = true;
                }
            }
        }

        if (FileOK)
        {
            try
            {
                FileUpload1.PostedFile.SaveAs(fileName + FileUpload1.FileName);

                lblPath.Text = string.Format("File {0} is uploaded!", FileUpload1.FileName);

                BrowseFiles();

            }
            catch (Exception ex)
            {
                // Any save failure is shown as its message instead of being thrown.
                lblPath.Text = ex.Message; 
            }
        }
        else
        {
            lblPath.Text = "Cannot accept files of this type.";
        }


  }

    private void BrowseFiles()
    {

        StringBuilder H = new StringBuilder();

        string Class="";

        string[] FilesList;

        string[] Filter = { ".gif",".bmp",".png",".jpeg",".jpg",".pdf" };

        // Util.GetFileNames is expected to return names joined by ';'. Empty pieces, such as the
        // one after a trailing ';', are skipped in the loop below.
        FilesList=Util.GetFileNames(Server.MapPath("~/UserFiles/Images/"),Filter,txtSearch.Text).Split(';');
        
        H.AppendFormat("<Table class=\"Browse\">").AppendLine();
        H.AppendFormat("<Tr>").AppendLine();
        H.AppendFormat("<Th>{0}", "File Name").AppendLine();
        H.AppendFormat("</Th>").AppendLine();
        H.AppendFormat("<Th>{0}", "HTML").AppendLine();
        H.AppendFormat("</Th>").AppendLine();
        H.AppendFormat("</Tr>").AppendLine();

        foreach (string F in FilesList)
        {
            if (F.Trim() != string.Empty)
            {
                // Class alternates, so the first row gets AltRow, the second none, and so on.
                if (Class == "") { Class = "AltRow"; } else { Class = ""; }

                //row
                H.AppendFormat("<Tr class=\"{0}\">", Class).AppendLine();
                H.AppendFormat("<Td><a href=\"UserFiles/Images/{0}\" target=\"_BLANK\">{0}</a></Td> ",F).AppendLine();
                // The tag is written with entities so the browser shows it as text to copy rather
                // than as an image.
                H.AppendFormat("<Td><pre>&lt;img src=&quot;UserFiles/Images/{0}&quot; alt=&quot;&quot;&gt;</pre></Td> ", F).AppendLine();
                H.AppendFormat("</Tr>").AppendLine();
            }
        }

        H.AppendFormat("</Table>").AppendLine();

        Literal1.Text = H.ToString();

   }

    protected void Button2_Click(object sender, EventArgs e)
    {
        BrowseFiles();
    }
}
