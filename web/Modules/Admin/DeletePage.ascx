<%@ Control Language="C#" AutoEventWireup="true" Inherits="Modules_Admin_DeletePage" %>
<h2><asp:Literal ID="Caption" runat="server" /></h2>
<p>Page: <asp:Label ID="Page_Name" runat="server" /></p>
<p><asp:Button ID="Button1" runat="server" Text="Delete/UnDelete" OnClick="Button1_Click" />
  <asp:Button ID="Button2" runat="server" Text="Cancel" OnClick="Button2_Click" /></p>
<asp:Literal ID="ErrorMessage" runat="server" />
