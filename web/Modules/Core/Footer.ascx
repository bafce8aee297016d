<%@ Control Language="C#" AutoEventWireup="true" Inherits="Modules_Core_Footer" %>
<div class="Footer"></div>
