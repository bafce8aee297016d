<%@ Control Language="C#" AutoEventWireup="true" Inherits="Modules_Admin_AddModule" %>
<h2>Page Module</h2>
<asp:HiddenField ID="Page_Mod_Id" runat="server" />
<table>
  <tr><td>Page:</td><td><asp:TextBox ID="Page_Name" runat="server" ReadOnly="true" /></td></tr>
  <tr><td></td><td><asp:CheckBox ID="Show_Admin" runat="server" Text="Show admin modules" AutoPostBack="true" OnCheckedChanged="Show_Admin_CheckedChanged" /></td></tr>
  <tr><td>Module:</td><td><asp:DropDownList ID="Mod_Id" runat="server" /></td></tr>
  <tr><td>Title:</td><td><asp:TextBox ID="Mod_Title" runat="server" /></td></tr>
  <tr><td>Column:</td><td><asp:DropDownList ID="Div_Id" runat="server" /></td></tr>
  <tr><td>Display Order:</td><td><asp:TextBox ID="Mod_Sort" runat="server" />
    <asp:RangeValidator ID="Mod_Sort_Validator" runat="server" ControlToValidate="Mod_Sort" Type="Integer" MinimumValue="-100000" MaximumValue="100000" EnableClientScript="false" Display="None" /></td></tr>
  <tr><td></td><td><asp:CheckBox ID="Is_Published" runat="server" Text="Published" Checked="true" /></td></tr>
  <tr><td></td><td><asp:CheckBox ID="Show_On_All_Pages" runat="server" Text="Show on all pages" /></td></tr>
  <tr><td>View Roles:</td><td><asp:CheckBoxList ID="View_Role" runat="server" RepeatDirection="Horizontal" /></td></tr>
  <tr><td>Edit Roles:</td><td><asp:CheckBoxList ID="Edit_Role" runat="server" RepeatDirection="Horizontal" /></td></tr>
  <tr><td>Move Roles:</td><td><asp:CheckBoxList ID="Move_Role" runat="server" RepeatDirection="Horizontal" /></td></tr>
  <tr><td>Delete Roles:</td><td><asp:CheckBoxList ID="Delete_Role" runat="server" RepeatDirection="Horizontal" /></td></tr>
  <tr><td>Edit Contents Roles:</td><td><asp:CheckBoxList ID="Edit_Contents_Role" runat="server" RepeatDirection="Horizontal" /></td></tr>
  <tr><td></td><td><asp:Button ID="Button1" runat="server" Text="Save" OnClick="Button1_Click" />
    <asp:Button ID="Button2" runat="server" Text="Cancel" OnClick="Button2_Click" CausesValidation="false" /></td></tr>
</table>
<div class="Error"><asp:Literal ID="ErrMsg" runat="server" /></div>
