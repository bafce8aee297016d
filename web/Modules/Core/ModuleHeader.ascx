<%@ Control Language="C#" AutoEventWireup="true" Inherits="Modules_Core_ModuleHeader" %>
<div class="ModHeaderDiv"></div>
