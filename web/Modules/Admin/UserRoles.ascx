<%@ Control Language="C#" AutoEventWireup="true" Inherits="Modules_Admin_UserRoles" %>
<h2><asp:Literal ID="Caption" runat="server" Text="User Roles" /></h2>
<asp:HiddenField ID="User_Id" runat="server" />
<table>
  <tr><td>User Name:</td><td><asp:TextBox ID="User_Name" runat="server" ReadOnly="true" /></td></tr>
  <tr><td>Roles:</td><td><asp:CheckBoxList ID="User_Roles" runat="server" /></td></tr>
  <tr><td></td><td><asp:Button ID="Button1" runat="server" Text="Save" OnClick="Button1_Click" />
    <asp:Button ID="Button2" runat="server" Text="Cancel" OnClick="Button2_Click" /></td></tr>
</table>
<div class="Error"><asp:Literal ID="ErrorMessage" runat="server" /></div>
