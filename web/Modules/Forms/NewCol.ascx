<%@ Control Language="C#" AutoEventWireup="true" Inherits="Modules_Forms_NewCol" %>
<asp:HiddenField ID="ZALDANO_OBJ_ID" runat="server" />
<asp:HiddenField ID="ZALDANO_COL_ID" runat="server" />
<h2>Form: <asp:Label ID="lblZALDANO_OBJ_NAME" runat="server" /></h2>
<table>
  <tr><td>Column Name:</td><td><asp:TextBox ID="ZALDANO_COL_NAME" runat="server" /></td></tr>
  <tr><td>Caption:</td><td><asp:TextBox ID="ZALDANO_COL_CAPTION" runat="server" /></td></tr>
  <tr><td>Description:</td><td><asp:TextBox ID="ZALDANO_COL_DESC" runat="server" /></td></tr>
  <tr><td>Type:</td><td><asp:DropDownList ID="ZALDANO_COL_TYPE_ID" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ZALDANO_COL_TYPE_ID_SelectedIndexChanged" /></td></tr>
</table>
<asp:Panel ID="PnlSingleLine" runat="server">
  <asp:CheckBox ID="SLRequired" runat="server" Text="Required" /> Maximum length: <asp:TextBox ID="SLMaxLength" runat="server" />
</asp:Panel>
<asp:Panel ID="PnlMultiLine" runat="server">
  <asp:CheckBox ID="MLRequired" runat="server" Text="Required" /> Lines: <asp:TextBox ID="MLTotalLines" runat="server" />
</asp:Panel>
<asp:Panel ID="PnlCheckBox" runat="server">
  Default: <asp:RadioButtonList ID="chkDefault" runat="server" RepeatDirection="Horizontal">
    <asp:ListItem Value="True" Text="Checked" /><asp:ListItem Value="False" Text="Unchecked" Selected="True" />
  </asp:RadioButtonList>
</asp:Panel>
<asp:Panel ID="PnlList" runat="server">
  <asp:CheckBox ID="ListRequired" runat="server" Text="Required" /> Items (separated by ;): <asp:TextBox ID="ListOptions" runat="server" />
  Default: <asp:TextBox ID="ListDefault" runat="server" />
</asp:Panel>
<asp:Panel ID="PnlLookup" runat="server">
  <asp:CheckBox ID="LookupRequired" runat="server" Text="Required" />
  Form: <asp:DropDownList ID="LookupTable" runat="server" AutoPostBack="true" OnSelectedIndexChanged="LookupTable_SelectedIndexChanged" />
  Field: <asp:DropDownList ID="LookupField" runat="server" />
</asp:Panel>
<p><asp:Button ID="Button1" runat="server" Text="Save" OnClick="Button1_Click" />
  <asp:Button ID="Button2" runat="server" Text="Cancel" OnClick="Button2_Click" /></p>
