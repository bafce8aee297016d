<%@ Control Language="C#" AutoEventWireup="true" Inherits="Modules_Core_Error" %>
<div class="Error">The page could not be shown.</div>
