<%@ Control Language="C#" AutoEventWireup="true" Inherits="Modules_Admin_Roles" %>
<asp:PlaceHolder ID="DynamicObjects" runat="server" />
