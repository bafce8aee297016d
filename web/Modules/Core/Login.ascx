<%@ Control Language="C#" AutoEventWireup="true" Inherits="Modules_Core_Login" %>
<table>
  <tr><td>User ID:</td><td><asp:TextBox ID="User_Name" runat="server" /></td></tr>
  <tr><td>Password:</td><td><asp:TextBox ID="Password" runat="server" TextMode="Password" /></td></tr>
  <tr><td></td><td><asp:Button ID="Button1" runat="server" Text="Sign In" OnClick="Button1_Click1" /></td></tr>
</table>
<asp:Label ID="Label1" runat="server" CssClass="Error" />
