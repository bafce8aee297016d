<%@ Control Language="C#" AutoEventWireup="true" Inherits="Modules_Forms_NewForm" %>
<asp:HiddenField ID="ZALDANO_OBJ_ID" runat="server" />
<table>
  <tr><td>Form Name:</td><td><asp:TextBox ID="Obj_Name" runat="server" /></td></tr>
  <tr><td>Description:</td><td><asp:TextBox ID="Obj_Desc" runat="server" TextMode="MultiLine" Rows="3" /></td></tr>
  <tr><td></td><td><asp:Button ID="Button1" runat="server" Text="Save" OnClick="Button1_Click" />
    <asp:Button ID="Button2" runat="server" Text="Cancel" OnClick="Button2_Click" /></td></tr>
</table>
