<%@ Control Language="C#" AutoEventWireup="true" Inherits="Modules_Admin_FileManager" %>
<p><asp:FileUpload ID="FileUpload1" runat="server" /> <asp:Button ID="Button1" runat="server" Text="Upload" OnClick="Button1_Click" />
  <asp:Label ID="lblPath" runat="server" /></p>
<p><asp:TextBox ID="txtSearch" runat="server" /> <asp:Button ID="Button2" runat="server" Text="Search" OnClick="Button2_Click" /></p>
<asp:Literal ID="Literal1" runat="server" />
