<%@ Control Language="C#" AutoEventWireup="true" Inherits="Modules_Research_DynamicForms" %>
<asp:Panel ID="Panel1" runat="server" />
<asp:Button ID="Button1" runat="server" Text="Change" OnClick="Button1_Click" />
<p><asp:DropDownList ID="DropDownList1" runat="server"><asp:ListItem Text="One" /><asp:ListItem Text="Two" /></asp:DropDownList>
  <asp:ListBox ID="ListBox1" runat="server"><asp:ListItem Text="One" /><asp:ListItem Text="Two" /></asp:ListBox>
  <asp:CheckBox ID="CheckBox1" runat="server" Text="Check" /> <asp:RadioButton ID="RadioButton1" runat="server" Text="Radio" /></p>
<asp:RadioButtonList ID="RadioButtonList1" runat="server"><asp:ListItem Text="One" /><asp:ListItem Text="Two" /></asp:RadioButtonList>
<asp:CheckBoxList ID="CheckBoxList1" runat="server"><asp:ListItem Text="One" /><asp:ListItem Text="Two" /></asp:CheckBoxList>
<asp:CheckBoxList ID="CheckBoxList2" runat="server"><asp:ListItem Text="Three" /></asp:CheckBoxList>
<asp:Calendar ID="Calendar1" runat="server" />
