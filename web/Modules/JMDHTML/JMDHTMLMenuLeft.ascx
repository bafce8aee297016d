<%@ Control Language="C#" AutoEventWireup="true" Inherits="Modules_JMDHTML_JMDHTMLMenuLeft" %>
<asp:Literal ID="Literal1" runat="server" />
