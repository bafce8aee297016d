<%@ Control Language="C#" AutoEventWireup="true" Inherits="Modules_JMDHTML" %>
<asp:Literal ID="Literal1" runat="server" />
