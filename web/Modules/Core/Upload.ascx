<%@ Control Language="C#" AutoEventWireup="true" Inherits="Modules_Core_Upload" %>
<div class="Upload"></div>
