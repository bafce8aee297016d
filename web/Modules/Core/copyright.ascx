<%@ Control Language="C#" AutoEventWireup="true" Inherits="copyright" %>
<div class="Copyright">Copyright &copy; LANREZO</div>
