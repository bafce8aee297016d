<%@ Control Language="C#" AutoEventWireup="true" Inherits="Modules_Forms_NewRecord" %>
<asp:HiddenField ID="ZALDANO_OBJ_ID" runat="server" />
<asp:Panel ID="Panel1" runat="server">
  <asp:PlaceHolder ID="DynamicObjects" runat="server" />
</asp:Panel>
<p><asp:Button ID="Button1" runat="server" Text="Save" OnClick="Button1_Click" />
  <asp:Button ID="Button2" runat="server" Text="Clear" />
  <asp:Button ID="Button3" runat="server" Text="Check" OnClick="Button3_Click1" />
  <asp:Label ID="lblAJAX" runat="server" /></p>
<asp:Literal ID="Literal1" runat="server" />
