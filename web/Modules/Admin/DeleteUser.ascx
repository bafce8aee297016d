<%@ Control Language="C#" AutoEventWireup="true" Inherits="Modules_Admin_DeleteUser" %>
<h2><asp:Literal ID="Caption" runat="server" /></h2>
<asp:HiddenField ID="User_Id" runat="server" />
<p>User Name: <asp:TextBox ID="User_Name" runat="server" ReadOnly="true" /></p>
<p><asp:Button ID="Button1" runat="server" Text="Delete" OnClick="Button1_Click" />
  <asp:Button ID="Button2" runat="server" Text="Cancel" OnClick="Button2_Click" /></p>
<div class="Error"><asp:Literal ID="ErrMsg" runat="server" /></div>
