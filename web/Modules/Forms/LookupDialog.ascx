<%@ Control Language="C#" AutoEventWireup="true" Inherits="Modules_Forms_LookupDialog" %>
<p>Value: <input type="text" id="TextBox1" /></p>
<p><asp:Button ID="btnOK" runat="server" Text="OK" OnClick="btnOK_Click" /> <asp:LinkButton ID="LinkButton1" runat="server" Text="Close" /></p>
