<%@ Control Language="C#" AutoEventWireup="true" Inherits="Modules_JMDHTML_JMDHTMLEditContents" %>
<%@ Register Assembly="FredCK.FCKeditorV2" Namespace="FredCK.FCKeditorV2" TagPrefix="FCKeditorV2" %>
<asp:RadioButtonList ID="rbEditorSelection" runat="server" AutoPostBack="true" RepeatDirection="Horizontal" OnSelectedIndexChanged="RadioButtonList1_SelectedIndexChanged">
  <asp:ListItem Value="HTML" Text="HTML Editor" Selected="True" />
  <asp:ListItem Value="TEXT" Text="Text" />
</asp:RadioButtonList>
<asp:MultiView ID="MultiView1" runat="server" ActiveViewIndex="0">
  <asp:View ID="View1" runat="server"><FCKeditorV2:FCKeditor ID="FCKeditor1" runat="server" /></asp:View>
  <asp:View ID="View2" runat="server"><asp:TextBox ID="Html_Text" runat="server" TextMode="MultiLine" Rows="15" Columns="80" /></asp:View>
</asp:MultiView>
<p><asp:Button ID="Button1" runat="server" Text="Save" OnClick="Button1_Click" />
  <asp:Button ID="Button2" runat="server" Text="Cancel" OnClick="Button2_Click" />
  <asp:Button ID="Button4" runat="server" Text="Close" OnClick="Button4_Click" /></p>
