<%@ Control Language="C#" AutoEventWireup="true" Inherits="Modules_Admin_Modules" %>
<p>Modules</p>
