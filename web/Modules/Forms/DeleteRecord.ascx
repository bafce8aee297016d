<%@ Control Language="C#" AutoEventWireup="true" Inherits="Modules_Forms_DeleteRecord" %>
<p>Delete Record</p>
