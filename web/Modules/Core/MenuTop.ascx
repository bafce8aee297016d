<%@ Control Language="C#" AutoEventWireup="true" Inherits="Modules_Core_MenuTop" %>
<div class="MenuTop"><asp:Literal ID="Literal1" runat="server" /></div>
