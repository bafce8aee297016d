<%@ Page Language="C#" AutoEventWireup="true" Inherits="_Default" %>
<%@ Register Src="~/Modules/Core/ModuleContainer.ascx" TagPrefix="uc" TagName="ModuleContainer" %>
<%@ Register Src="~/Modules/Core/copyright.ascx" TagPrefix="uc" TagName="copyright" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title><asp:Literal ID="Literal_Title" runat="server" /></title>
    <asp:Literal ID="Literal_Meta" runat="server" />
    <asp:Literal ID="Literal_Style" runat="server" />
</head>
<body>
    <form id="form1" runat="server">
        <uc:ModuleContainer ID="ModuleContainer1" runat="server" />
        <div class="Bottom"><uc:copyright ID="Copyright1" runat="server" /></div>
    </form>
</body>
</html>
