<%@ Control Language="C#" AutoEventWireup="true" Inherits="Modules_Admin_Pages" %>
<p><asp:DropDownList ID="DropDownList1" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropDownList1_SelectedIndexChanged">
    <asp:ListItem Value="A" Text="All pages" />
    <asp:ListItem Value="P" Text="Published" />
    <asp:ListItem Value="U" Text="Unpublished" />
    <asp:ListItem Value="D" Text="Deleted" />
  </asp:DropDownList>
  <asp:TextBox ID="txtSearch" runat="server" /> <asp:Button ID="Button2" runat="server" Text="Search" OnClick="Button2_Click" /></p>
<asp:Literal ID="Literal1" runat="server" />
