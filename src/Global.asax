<%@ Application Codebehind="Global.asax.cs" Inherits="EAD_project_4.MvcApplication" Language="C#" %>
