<%@ Control Language="C#" AutoEventWireup="true" Inherits="Modules_Admin_Users" %>
<asp:Literal ID="Literal1" runat="server" />
