<%@ Control Language="C#" AutoEventWireup="true" Inherits="Modules_Core_ModuleFooter" %>
<div class="ModFooter"></div>
