<%@ Control Language="C#" AutoEventWireup="true" Inherits="Modules_Admin_AddPage" %>
<h2><asp:Literal ID="Caption" runat="server" /></h2>
<asp:HiddenField ID="Page_Id" runat="server" />
<asp:Literal ID="ErrorMessage" runat="server" />
<table>
  <tr><td>Parent Page:</td><td><asp:TextBox ID="Parent_Page_Name" runat="server" /> <asp:CheckBox ID="Is_Root" runat="server" Text="Top-level page" /></td></tr>
  <tr><td>Page Name:</td><td><asp:TextBox ID="Page_Name" runat="server" /></td></tr>
  <tr><td>Caption:</td><td><asp:TextBox ID="Page_Caption" runat="server" /></td></tr>
  <tr><td>Page Order:</td><td><asp:TextBox ID="Page_Sort" runat="server" />
    <asp:RangeValidator ID="Page_Sort_Validator" runat="server" ControlToValidate="Page_Sort" Type="Integer" MinimumValue="-100000" MaximumValue="100000" EnableClientScript="false" Display="None" /></td></tr>
  <tr><td>Meta Title:</td><td><asp:TextBox ID="Meta_Title" runat="server" /></td></tr>
  <tr><td>Meta Description:</td><td><asp:TextBox ID="Meta_Desc" runat="server" /></td></tr>
  <tr><td>Meta Keywords:</td><td><asp:TextBox ID="Meta_Keywords" runat="server" /></td></tr>
  <tr><td></td><td><asp:CheckBox ID="Is_Published" runat="server" Text="Published" Checked="true" />
    <asp:CheckBox ID="Is_Menu_Item" runat="server" Text="Menu item" Checked="true" />
    <asp:CheckBox ID="Load_Shared_Modules" runat="server" Text="Load shared modules" Checked="true" />
    <asp:CheckBox ID="Is_ViewState_Enabled" runat="server" Text="View state" Checked="true" /></td></tr>
  <tr><td>View Roles:</td><td><asp:CheckBoxList ID="View_Roles" runat="server" RepeatDirection="Horizontal" /></td></tr>
  <tr><td>Add Roles:</td><td><asp:CheckBoxList ID="Add_Roles" runat="server" RepeatDirection="Horizontal" /></td></tr>
  <tr><td>Edit Roles:</td><td><asp:CheckBoxList ID="Edit_Roles" runat="server" RepeatDirection="Horizontal" /></td></tr>
  <tr><td>Delete Roles:</td><td><asp:CheckBoxList ID="Delete_Roles" runat="server" RepeatDirection="Horizontal" /></td></tr>
  <tr><td>Move Roles:</td><td><asp:CheckBoxList ID="Move_Roles" runat="server" RepeatDirection="Horizontal" /></td></tr>
  <tr><td>Add Module Roles:</td><td><asp:CheckBoxList ID="Add_Module_Roles" runat="server" RepeatDirection="Horizontal" /></td></tr>
  <tr><td></td><td><asp:Button ID="Button1" runat="server" Text="Save" OnClick="Button1_Click" />
    <asp:Button ID="Button2" runat="server" Text="Cancel" OnClick="Button2_Click" CausesValidation="false" />
    <asp:Button ID="Button3" runat="server" Text="Save" Visible="false" /><asp:Button ID="Button4" runat="server" Text="Cancel" Visible="false" /></td></tr>
</table>
