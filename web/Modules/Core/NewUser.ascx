<%@ Control Language="C#" AutoEventWireup="true" Inherits="Modules_Core_NewUser" %>
<h2><asp:Literal ID="Caption" runat="server" /></h2>
<asp:HiddenField ID="User_Id" runat="server" />
<table>
  <tr><td>User Name:</td><td><asp:TextBox ID="User_Name" runat="server" /></td></tr>
  <tr><td>Display Name:</td><td><asp:TextBox ID="User_Display_Name" runat="server" /></td></tr>
  <tr><td colspan="2"><asp:Literal ID="Literal1" runat="server" /></td></tr>
  <tr><td>Password:</td><td><asp:TextBox ID="Password" runat="server" TextMode="Password" /></td></tr>
  <tr><td>Confirm Password:</td><td><asp:TextBox ID="PasswordConfirm" runat="server" TextMode="Password" /></td></tr>
  <tr><td>Email:</td><td><asp:TextBox ID="Email" runat="server" /></td></tr>
  <tr><td></td><td><asp:Button ID="Button1" runat="server" Text="Save" OnClick="Button1_Click" />
    <asp:Button ID="Button2" runat="server" Text="Cancel" OnClick="Button2_Click" /></td></tr>
</table>
<div class="Error"><asp:Literal ID="ErrMsg" runat="server" /></div>
