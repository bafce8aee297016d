<%@ Control Language="C#" AutoEventWireup="true" Inherits="Modules_Forms_BrowseForms" %>
<asp:Literal ID="Literal1" runat="server" />
