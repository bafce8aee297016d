<%@ Control Language="C#" AutoEventWireup="true" Inherits="Modules_Admin_DeleteRole" %>
<h2><asp:Literal ID="Caption" runat="server" /></h2>
<asp:HiddenField ID="Role_Id" runat="server" />
<p>Role Name: <asp:TextBox ID="Role_Name" runat="server" ReadOnly="true" /></p>
<p><asp:Button ID="Button1" runat="server" Text="Delete" OnClick="Button1_Click" />
  <asp:Button ID="Button2" runat="server" Text="Cancel" OnClick="Button2_Click" /></p>
<div class="Error"><asp:Literal ID="ErrMsg" runat="server" /></div>
