<%@ Control Language="C#" AutoEventWireup="true" Inherits="Modules_Core_MenuLeft" %>
<div class="MenuLeft"></div>
