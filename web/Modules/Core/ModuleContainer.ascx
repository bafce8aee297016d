<%@ Control Language="C#" AutoEventWireup="true" Inherits="Modules_Core_ModuleContainer" %>
<asp:PlaceHolder ID="PlaceHolder1" runat="server" />
