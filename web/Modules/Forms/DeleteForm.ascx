<%@ Control Language="C#" AutoEventWireup="true" Inherits="Modules_Forms_DeleteForm" %>
<p>Delete Form</p>
