<%@ Control Language="C#" AutoEventWireup="true" Inherits="Modules_Core_BreadCrumbs" %>
<div class="BreadCrumbs"><asp:Literal ID="Literal1" runat="server" /></div>
