<%@ Control Language="C#" AutoEventWireup="true" Inherits="Modules_Admin_DeletePageModule" %>
<h2><asp:Literal ID="Caption" runat="server" /></h2>
<asp:HiddenField ID="Page_Mod_Id" runat="server" />
<p>Module: <asp:TextBox ID="Mod_Title" runat="server" ReadOnly="true" /></p>
<p><asp:Label ID="LeftCaption" runat="server" /> <asp:Label ID="Page_Name" runat="server" /></p>
<p><asp:Button ID="Button1" runat="server" Text="OK" OnClick="Button1_Click" />
  <asp:Button ID="Button2" runat="server" Text="Cancel" OnClick="Button2_Click" /></p>
<asp:Literal ID="ErrorMessage" runat="server" />
