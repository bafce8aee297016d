<%@ Control Language="C#" AutoEventWireup="true" Inherits="Modules_Forms_BrowseCols" %>
<asp:HiddenField ID="ZALDANO_OBJ_ID" runat="server" />
<asp:Literal ID="Literal1" runat="server" />
