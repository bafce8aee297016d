<%@ Control Language="C#" AutoEventWireup="true" Inherits="Modules_Forms_BrowseRecords" %>
<asp:HiddenField ID="ZALDANO_OBJ_ID" runat="server" />
<p>Records</p>
