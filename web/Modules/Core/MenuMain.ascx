<%@ Control Language="C#" AutoEventWireup="true" Inherits="Modules_Core_MenuMain" %>
<div class="MenuMain"><asp:Literal ID="LtMainMenu" runat="server" /></div>
