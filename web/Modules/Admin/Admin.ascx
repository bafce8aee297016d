<%@ Control Language="C#" AutoEventWireup="true" Inherits="Modules_Admin_Admin" %>
<p><asp:Label ID="Label1" runat="server" Text="Site administration: choose a task from the section menu." /></p>
<p><asp:TextBox ID="TextBox1" runat="server" /> <asp:Button ID="Button1" runat="server" Text="OK" /></p>
