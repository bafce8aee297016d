// Stand-in for the FCKeditor rich-text web control (not on any package registry): a plain
// textarea named by the control's UniqueID whose posted text comes back in Value. It takes the
// settings the site gives the real editor and renders no editor toolbar.
using System.Collections.Specialized;
using System.Web;
using System.Web.UI;

namespace FredCK.FCKeditorV2
{
    public class FCKeditor : Control, IPostBackDataHandler
    {
        public string Value
        {
            get { return (string)ViewState["Value"] ?? string.Empty; }
            set { ViewState["Value"] = value; }
        }

        public bool UseBROnCarriageReturn { get; set; }
        public bool FormatSource { get; set; }
        public bool Debug { get; set; }
        public string BasePath { get; set; }
        public string Height { get; set; }
        public string Width { get; set; }

        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            if (Page != null) Page.RegisterRequiresPostBack(this);
        }

        protected override void Render(HtmlTextWriter writer)
        {
            writer.Write("<textarea id=\"{0}\" name=\"{1}\" rows=\"15\" style=\"width:{2};height:{3}\">{4}</textarea>",
                ClientID, UniqueID, Width ?? "100%", Height ?? "300px", HttpUtility.HtmlEncode(Value));
        }

        public bool LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            string posted = postCollection[postDataKey];
            if (posted == null || posted == Value) return false;
            Value = posted;
            return true;
        }

        public void RaisePostDataChangedEvent()
        {
        }
    }
}
